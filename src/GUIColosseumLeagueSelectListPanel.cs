/*
 * Builds a scrolling list with one row per league user header. Rows are placed top to bottom
 * around the panel's origin and named after the user. An optional callback receives each row for
 * further setup. Finishing the layout is left to the base FinishBuild.
 */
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
		AllBuild(null, datas);
	}

	public void AllBuild(Action<GameObject, int> act, List<ColosseumLeagueUserHeader> datas)
	{
		Debug.Log("## AllBuild :" + datas.Count + " items!");
		InitBuid();
		partsCount = datas.Count;
		if (selectCollider != null)
		{
			// Each row takes the collider's height plus the margin, and the list adds a border
			// above and below.
			float pitch = selectCollider.height + verticalMargin;
			float listHeight = partsCount * pitch + verticalBorder * 2f;
			float rowY = listHeight / 2f - verticalBorder - pitch / 2f;
			startPosY = rowY + pitch / 2f + verticalBorder;
			int partIndex = 0;
			foreach (ColosseumLeagueUserHeader data in datas)
			{
				GameObject partObject = AddBuidPart(false);
				// The name uses the 0-based index before it is incremented.
				partObject.name = data.UserName + " (" + partIndex + ")";
				partIndex++;
				partObject.transform.localPosition = new Vector3(0f, rowY, -5f);
				if (act != null)
				{
					// partIndex is already incremented here, so act gets a 1-based index.
					act(partObject, partIndex);
				}
				rowY -= pitch;
			}
			height = listHeight;
			listViewRect = boundingRect;
			FinishBuild(listHeight);
		}
	}
}
