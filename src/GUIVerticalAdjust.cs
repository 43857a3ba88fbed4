using UnityEngine;

/**
 * Classname : GUIVerticalAdjust
 * Description : 上下スクロールのスクロールバーのアジャスト用
 * Date : 2017/12/21
 **/
public class GUIVerticalAdjust : MonoBehaviour
{
	/// <summary>
	/// Awake does nothing, so adding this component alone changes no position or scrollbar.
	/// </summary>
	void Awake ()
	{
	}
}
