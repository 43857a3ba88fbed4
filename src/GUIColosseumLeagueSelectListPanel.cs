using System;
using System.Collections.Generic;
using UnityEngine;

public class GUIColosseumLeagueSelectListPanel : GUISelectPanelParts
{
	private float startPosY;

	private float lastHeight;

	public bool initLocation { get; set; }

	protected override void Awake()
	{
		base.Awake();
	}

	public void AllBuild(List<ColosseumLeagueUserHeader> datas)
	{
		AllBuild((Action<GameObject, int>)null, datas);
	}

	/// <summary>
	/// Rows use the same pitch layout as the other panels. FinishBuild receives the total height.
	/// </summary>
	public void AllBuild(Action<GameObject, int> act, List<ColosseumLeagueUserHeader> datas)
	{
		Debug.Log((object)("## AllBuild :" + datas.Count + " items!"));
		InitBuid();
		partsCount = datas.Count;
		if (selectCollider != null)
		{
			float num = selectCollider.height + verticalMargin;
			float num2 = (float)partsCount * num + verticalBorder * 2f;
			float num3 = num2 / 2f - verticalBorder - num / 2f;
			startPosY = num3 + num / 2f + verticalBorder;
			int num4 = 0;
			foreach (ColosseumLeagueUserHeader data in datas)
			{
				GameObject gameObject = AddBuidPart(false);
				gameObject.name = data.UserName + " (" + num4 + ")";
				num4++;
				gameObject.transform.localPosition = new Vector3(0f, num3, -5f);
				if (act != null)
				{
					// num4 is already incremented here, so act gets a 1-based index.
					act(gameObject, num4);
				}
				num3 -= num;
			}
			height = num2;
			listViewRect = boundingRect;
			FinishBuild(num2);
		}
	}
}
