/*
 * Builds a vertical scrolling list of league-history rows, stacked downward and centred on the
 * panel's origin. After placing the rows, AllBuild stores the list height, derives the scroll
 * limits from the optional top and bottom border objects, sets the starting scroll location, then
 * stretches the panel's own box collider. Borders must be assigned before AllBuild for their
 * colliders to count; otherwise half the screen height is used as each limit.
 */
using UnityEngine;

public class GUIColosseumLeagueHistorySelectPanel : GUISelectPanelParts
{
	public enum StartType
	{
		Top = 0,
		Center = 1,
		Bottom = 2
	}

	/// <summary>
	/// Top edge of the list, equal to half its height; AllBuild writes it but nothing here reads
	/// it.
	/// </summary>
	private float startPosY;

	private float lastHeight;

	private GameObject _TopBorder;

	private GameObject _BottomBorder;

	/// <summary>
	/// Half of the built list height; feeds both the scroll limits and the collider height.
	/// </summary>
	private float _ListHalfSize;

	[SerializeField]
	private StartType _StartPoint;

	private GUIViewColosseumLeagueHistorySelect view_colosseum_history;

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

	public GUIViewColosseumLeagueHistorySelect GUIViewColosseumHistory
	{
		get
		{
			return view_colosseum_history;
		}
		set
		{
			view_colosseum_history = value;
		}
	}

	protected override void Awake()
	{
		base.Awake();
	}

	public void AllBuild(ColosseumLeagueHistory data)
	{
		InitBuid();
		partsCount = data.Items.Length;
		if (selectCollider != null)
		{
			BoxCollider boxCollider = selectCollider.GetComponent<BoxCollider>();
			// Example: row height 90, verticalMargin 10, verticalBorder 10 and three items give
			// pitch 100, listHeight 320, rows at 100, 0 and -100, and startPosY 160.
			float pitch = boxCollider.size.y + verticalMargin;
			float listHeight = partsCount * pitch + verticalBorder * 2f;
			float rowY = listHeight / 2f - verticalBorder - pitch / 2f;
			startPosY = rowY + pitch / 2f + verticalBorder;
			int partIndex = 0;
			foreach (ColosseumLeagueHistoryItem item in data.Items)
			{
				GameObject partObject = AddBuidPart(false);
				GUIColosseumLeagueHistoryUserInfo userInfo = partObject.GetComponent<GUIColosseumLeagueHistoryUserInfo>();
				if (userInfo != null)
				{
					userInfo.Data = item;
					userInfo.ShowGUI();
				}
				partObject.name = "data_ (" + partIndex + ")";
				partIndex++;
				partObject.transform.localPosition = new Vector3(0f, rowY, -20f);
				rowY -= pitch;
			}
			height = listHeight;
			listViewRect = boundingRect;
			_ListHalfSize = listHeight / 2f;
			InitMinMaxLocation();
			SetupPanelStartPosition();
			UpdateColliderArea();
		}
	}

	public void AllBuild(ColosseumPvpHistoryPlayer data)
	{
		InitBuid();
		partsCount = data.Items.Length;
		partsCount = 8;
		if (selectCollider != null)
		{
			float pitch = selectCollider.height + verticalMargin;
			float listHeight = partsCount * pitch + verticalBorder * 2f;
			float rowY = listHeight / 2f - verticalBorder - pitch / 2f;
			startPosY = rowY + pitch / 2f + verticalBorder;
			int partIndex = 0;
			for (int i = 0; i < partsCount; i++)
			{
				GameObject partObject = AddBuidPart(false);
				GUIColosseumLeagueHistoryUserInfo userInfo = partObject.GetComponent<GUIColosseumLeagueHistoryUserInfo>();
				if (partObject != null)
				{
					userInfo.ShowGUI();
				}
				partObject.name = "data_ (" + partIndex + ")";
				partIndex++;
				partObject.transform.localPosition = new Vector3(0f, rowY, -5f);
				rowY -= pitch;
			}
			height = listHeight;
			listViewRect = boundingRect;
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
			// The collider covers the whole list plus 1000 units of extra height.
			size.y = _ListHalfSize * 2f + 1000f;
			boxCollider.size = size;
		}
	}

	private void SetupPanelStartPosition()
	{
		// Center keeps the location at 0.
		float startLocation = 0f;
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
			// The bottom limit is the top face of the bottom border's collider, using the
			// half-height in extents.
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
		// A list shorter than the gap between the borders cannot scroll, so maxLocate sits just
		// 0.01 above minLocate. Example: bottom -300, top 300, list 320: Top start gives 140,
		// Bottom start gives -140; Center leaves minLocate unchanged.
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
			// Taller list: minLocate equals topY minus the half size and maxLocate equals bottomY
			// plus it; with top 300, bottom -300 and a list of 1000, these are -200 and 200.
			minLocate = bottomY - _ListHalfSize + borderGap;
			maxLocate = topY + _ListHalfSize - borderGap;
		}
	}
}
