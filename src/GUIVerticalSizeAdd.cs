/*
 * Shifts this object's local y once in Start by GUIMain.VerticalSpaceSize. A header moves up by
 * that amount and a footer moves down by it.
 */
using System;
using UnityEngine;

/**
 * Classname : GUIVerticalSizeAdd
 * Description : スクロールビューの上下の隙間の調整用
 * Date : 2017/03/01
 **/
public class GUIVerticalSizeAdd : MonoBehaviour
{
	[SerializeField]
	private TYPE Type;

	private enum TYPE:int{
		HEADER,
		FOOTER,
	}

	void Start ()
	{
		float add = 0.0f;
		// Any other value of Type leaves add at 0, so the position stays the same.
		switch(Type)
		{
		case TYPE.HEADER:
			add = GUIMain.VerticalSpaceSize;
			break;
		case TYPE.FOOTER:
			add = -GUIMain.VerticalSpaceSize;
			break;
		}

		Debug.Log("fAdd :" + add);
		var vPos = transform.localPosition;
		vPos.y += add;
		transform.localPosition = vPos;
	}
}
