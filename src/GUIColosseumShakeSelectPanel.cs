/*
 * Builds a scrolling list of friend rows, one per entry, placed downward around the panel's
 * origin. An optional callback fills in each row. Scroll limits come from the optional top and
 * bottom border colliders, or from half the screen height when a border is missing. The start
 * location follows the serialized start point, and the panel's collider is then stretched over the
 * list. Assign the borders before calling AllBuild.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GUIColosseumShakeSelectPanel : GUISelectPanelParts
{
	public enum StartType
	{
		Top = 0,
		Center = 1,
		Bottom = 2
	}

	private float startPosY;

	private float lastHeight;

	private GameObject _TopBorder;

	private GameObject _BottomBorder;

	private float _ListHalfSize;

	[SerializeField]
	private StartType _StartPoint;

	public bool initLocation { get; set; }

	public GameObject TopBorder
	{
		set
		{
			_TopBorder = value;
		}
	}

	public GameObject BottomBorder
	{
		set
		{
			_BottomBorder = value;
		}
	}

	protected override void Awake()
	{
		base.Awake();
	}

	public void AllBuild(List<userFriendData> datas)
	{
		AllBuild(null, datas);
	}

	/// <summary>
	/// An empty list still sets the height to twice verticalBorder, and the limits are then
	/// computed as for a short list.
	/// </summary>
	public void AllBuild(Action<GameObject, int> act, List<userFriendData> datas)
	{
		InitBuid();
		partsCount = datas.Count;
		if (selectCollider != null)
		{
			// Example: pitch 100 and border 10 with two friends give listHeight 220, rows at 50
			// and -50, and startPosY 110.
			float pitch = selectCollider.height + verticalMargin;
			float listHeight = partsCount * pitch + verticalBorder * 2f;
			float rowY = listHeight / 2f - verticalBorder - pitch / 2f;
			startPosY = rowY + pitch / 2f + verticalBorder;
			int partIndex = 0;
			foreach (userFriendData data in datas)
			{
				GameObject partObject = AddBuidPart(false);
				partObject.name = data.UserName + " (" + partIndex + ")";
				partIndex++;
				partObject.transform.localPosition = new Vector3(0f, rowY, -5f);
				if (act != null)
				{
					// The index passed to act is 1-based, because partIndex was incremented first.
					act(partObject, partIndex);
				}
				rowY -= pitch;
			}
			height = listHeight;
			listViewRect = boundingRect;
			// Half size is stored before InitMinMaxLocation, which reads it together with the
			// height.
			_ListHalfSize = listHeight / 2f;
			InitMinMaxLocation();
			SetupPanelStartPosition();
			UpdateColliderArea();
		}
	}

	private void UpdateColliderArea()
	{
		BoxCollider boxCollider = GetComponent<BoxCollider>();
		if (boxCollider != null)
		{
			Vector3 size = boxCollider.size;
			// Extra height of 1000 beyond the list itself.
			size.y = _ListHalfSize * 2f + 1000f;
			boxCollider.size = size;
		}
	}

	private void SetupPanelStartPosition()
	{
		float startLocation = 0f;
		// Bottom start uses maxLocate, Top start uses minLocate, and Center stays at 0.
		if (_StartPoint == StartType.Bottom)
		{
			startLocation = maxLocate;
		}
		if (_StartPoint == StartType.Top)
		{
			startLocation = minLocate;
		}
		SelectLoc = startLocation;
	}

	private void InitMinMaxLocation()
	{
		float borderGap = 0f;
		float bottomY = 0f;
		float topY = 0f;
		BoxCollider boxCollider = null;
		if (_BottomBorder != null)
		{
			boxCollider = (_BottomBorder.collider as BoxCollider);
		}
		if (boxCollider != null)
		{
			bottomY = _BottomBorder.transform.position.y + boxCollider.extents.y;
		}
		else
		{
			bottomY = Screen.height / 2f * -1f;
		}
		boxCollider = null;
		if (_TopBorder != null)
		{
			boxCollider = (_TopBorder.collider as BoxCollider);
		}
		if (boxCollider != null)
		{
			topY = _TopBorder.transform.position.y - boxCollider.extents.y;
		}
		else
		{
			topY = Screen.height / 2f;
		}
		borderGap = topY - bottomY;
		// When the list fits between the borders, the range collapses to 0.01 so the list
		// effectively does not scroll; otherwise minLocate is topY minus the half size and
		// maxLocate is bottomY plus it.
		if (height < borderGap)
		{
			if (_StartPoint == StartType.Top)
			{
				minLocate = bottomY - _ListHalfSize + borderGap;
			}
			if (_StartPoint == StartType.Bottom)
			{
				minLocate = topY + _ListHalfSize - borderGap;
			}
			maxLocate = minLocate + 0.01f;
		}
		else
		{
			minLocate = bottomY - _ListHalfSize + borderGap;
			maxLocate = topY + _ListHalfSize - borderGap;
		}
	}
}
