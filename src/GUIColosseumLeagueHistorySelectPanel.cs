using UnityEngine;

public class GUIColosseumLeagueHistorySelectPanel : GUISelectPanelParts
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

	/// <summary>
	/// Rows are stacked top to bottom at a pitch of collider height plus margin. Example: 3 items,
	/// height 100, margin 10, border 20 give pitch 110 and total 370. Rows sit at 110, 0 and -110.
	/// </summary>
	public void AllBuild(ColosseumLeagueHistory data)
	{
		InitBuid();
		partsCount = data.Items.Length;
		if (selectCollider != null)
		{
			BoxCollider component = selectCollider.GetComponent<BoxCollider>();
			float num = component.size.y + verticalMargin;
			float num2 = (float)partsCount * num + verticalBorder * 2f;
			float num3 = num2 / 2f - verticalBorder - num / 2f;
			// This works out to half the total height, the top edge of the list (185 in the
			// example).
			startPosY = num3 + num / 2f + verticalBorder;
			int num4 = 0;
			ColosseumLeagueHistoryItem[] items = data.Items;
			foreach (ColosseumLeagueHistoryItem data2 in items)
			{
				GameObject gameObject = AddBuidPart(false);
				GUIColosseumLeagueHistoryUserInfo component2 = gameObject.GetComponent<GUIColosseumLeagueHistoryUserInfo>();
				if (component2 != null)
				{
					component2.Data = data2;
					component2.ShowGUI();
				}
				gameObject.name = "data_ (" + num4 + ")";
				num4++;
				gameObject.transform.localPosition = new Vector3(0f, num3, -20f);
				num3 -= num;
			}
			height = num2;
			listViewRect = boundingRect;
			_ListHalfSize = num2 / 2f;
			// Order matters here. The limits need height and _ListHalfSize set first, and the
			// start position reads the limits.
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
			float num = selectCollider.height + verticalMargin;
			float num2 = (float)partsCount * num + verticalBorder * 2f;
			float num3 = num2 / 2f - verticalBorder - num / 2f;
			startPosY = num3 + num / 2f + verticalBorder;
			int num4 = 0;
			for (int i = 0; i < partsCount; i++)
			{
				GameObject gameObject = AddBuidPart(false);
				GUIColosseumLeagueHistoryUserInfo component = gameObject.GetComponent<GUIColosseumLeagueHistoryUserInfo>();
				if (gameObject != null)
				{
					component.ShowGUI();
				}
				gameObject.name = "data_ (" + num4 + ")";
				num4++;
				gameObject.transform.localPosition = new Vector3(0f, num3, -5f);
				num3 -= num;
			}
			height = num2;
			listViewRect = boundingRect;
			_ListHalfSize = num2 / 2f;
			InitMinMaxLocation();
			SetupPanelStartPosition();
			UpdateColliderArea();
		}
	}

	private void UpdateColliderArea()
	{
		// The touch area is resized to the full list height plus a fixed 1000.
		BoxCollider component = GetComponent<BoxCollider>();
		if (component != null)
		{
			Vector3 size = component.size;
			size.y = _ListHalfSize * 2f + 1000f;
			component.size = size;
		}
	}

	/// <summary>
	/// Center, or any other value, leaves SelectLoc at 0.
	/// </summary>
	private void SetupPanelStartPosition()
	{
		float num = 0f;
		if (_StartPoint == StartType.Bottom)
		{
			num = maxLocate;
		}
		if (_StartPoint == StartType.Top)
		{
			num = minLocate;
		}
		SelectLoc = num;
	}

	/// <summary>
	/// Scroll limits come from the inner edges of the borders. If a border or its BoxCollider is
	/// missing, the matching screen half-height is used instead.
	/// </summary>
	private void InitMinMaxLocation()
	{
		float num = 0f;
		float num2 = 0f;
		float num3 = 0f;
		BoxCollider boxCollider = null;
		if (_BottomBorder != null)
		{
			boxCollider = (_BottomBorder.collider as BoxCollider);
		}
		if (boxCollider != null)
		{
			num2 = _BottomBorder.transform.position.y + boxCollider.extents.y;
		}
		else
		{
			num2 = (float)Screen.height / 2f * -1f;
		}
		boxCollider = null;
		if (_TopBorder != null)
		{
			boxCollider = (_TopBorder.collider as BoxCollider);
		}
		if (boxCollider != null)
		{
			num3 = _TopBorder.transform.position.y - boxCollider.extents.y;
		}
		else
		{
			num3 = (float)Screen.height / 2f;
		}
		num = num3 - num2;
		// If the list fits between the borders, the limits sit 0.01 apart and it cannot scroll.
		// With Center start, minLocate keeps its earlier value.
		if (height < num)
		{
			if (_StartPoint == StartType.Top)
			{
				minLocate = num2 - _ListHalfSize + num;
			}
			if (_StartPoint == StartType.Bottom)
			{
				minLocate = num3 + _ListHalfSize - num;
			}
			maxLocate = minLocate + 0.01f;
		}
		else
		{
			// Example: borders at 400 and -400 (gap 800) and list height 1200 give min -200 and
			// max 200. That is a range of 400, the part that overflows.
			minLocate = num2 - _ListHalfSize + num;
			maxLocate = num3 + _ListHalfSize - num;
		}
	}
}
