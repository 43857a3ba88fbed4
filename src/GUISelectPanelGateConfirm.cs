using UnityEngine;

/// <summary>
/// Horizontal list of friend-rank parts, whose width is also written back to its own BoxCollider.
/// </summary>
public class GUISelectPanelGateConfirm : GUISelectPanelPartsLR
{
	private float lastWidth;

	public float partW = 1f;

	public bool initLocation
	{
		get;
		set;
	}

	public GUISelectPanelGateConfirm()
	{
	}

	protected override void Awake()
	{
		base.Awake();
		this.FreeScrollMode = false;
		// This moves the arrows 300 units horizontally away from centre.
		this.arrowOffestX = 300f;
	}

	public void AllBuild(DummyGateFriendRankData[] frankList)
	{
		this.InitBuid();
		this.partsCount = frankList.Length;
		if (this.selectCollider != null)
		{
			// The part width is fixed at 130 plus the margin, not read from the collider. E.g. 4
			// parts with margin 10 and border 5 give width 570 and a first X of 285 - 5 - 70 =
			// 210.
			this.partW = 130f + this.horizontalMargin;
			float num = (float)this.partsCount * this.partW + this.horizontalBorder * 2f;
			float num2 = num / 2f - this.horizontalBorder - this.partW / 2f;
			float y = 0f;
			int num3 = 0;
            for (int i = 0; i < this.partsCount; i++)
            {
                GameObject gameObject = AddBuidPart();
                gameObject.name = num3.ToString();
                // Part 0 is placed at the most positive X, and each later part steps by -partW.
                gameObject.transform.localPosition = new Vector3(num2, y, -10f);
                GUIListPartsGateConfirm gUIListPartsGateConfirm = gameObject.GetComponent<GUIListPartsGateConfirm>();
                gUIListPartsGateConfirm.rankData = frankList[i];
                gUIListPartsGateConfirm.ShowGUI();
                num2 -= this.partW;
				num3++;
			}
			// The collider is resized so touches cover the whole strip.
			this.width = num;
			BoxCollider component = base.gameObject.GetComponent<BoxCollider>();
			Vector3 size = component.size;
			size.x = num;
			component.size = size;
			this.lastWidth = this.width;
			this.listViewRect = this.boundingRect;
			// Without a parent, the limits span the list's own width from xMin, since there is no
			// view to subtract.
			if (this.parent != null)
			{
				this.minLocate = this.listViewRect.xMin - this.parent.listViewRect.xMin;
				this.maxLocate = this.minLocate + num - this.parent.listViewRect.width;
			}
			else
			{
				this.minLocate = this.listViewRect.xMin;
				this.maxLocate = this.minLocate + num;
			}
			if (this.maxLocate < this.minLocate)
			{
				this.maxLocate = this.minLocate;
			}
			if (this.minLocate > this.selectLoc || this.initLocation)
			{
				this.selectLoc = this.minLocate;
				this.initLocation = false;
			}
			if (this.maxLocate < this.selectLoc)
			{
				this.selectLoc = this.maxLocate;
			}
			// This recomputes the same limits from the stored width, which equals num here.
			this.InitMinMaxLocation();
		}
	}

	private void InitMinMaxLocation()
	{
		this.listViewRect = this.boundingRect;
		if (this.parent != null)
		{
			this.minLocate = this.listViewRect.xMin - this.parent.listViewRect.xMin;
			this.maxLocate = this.minLocate + this.width - this.parent.listViewRect.width;
		}
		else
		{
			this.minLocate = this.listViewRect.xMin;
			this.maxLocate = this.minLocate + this.width;
		}
		if (this.maxLocate < this.minLocate)
		{
			this.maxLocate = this.minLocate;
		}
		if (this.minLocate > this.selectLoc || this.initLocation)
		{
			this.selectLoc = this.minLocate;
			this.initLocation = false;
		}
		if (this.maxLocate < this.selectLoc)
		{
			this.selectLoc = this.maxLocate;
		}
		Debug.Log("############_MIN_LOCATE = " + this.minLocate);
		Debug.Log("############_MAX_LOCATE = " + this.maxLocate);
	}

	/// <summary>
	/// Unlike layout, this uses selectCollider.width, so drop slots match only if that width is
	/// 130. Larger screen x gives a smaller index, matching the layout order.
	/// </summary>
	public int GetInsertLoactionOfScreenPoint(Vector2 pos)
	{
		Camera camera = GUIManager.Instance.camera;
		Vector3 vector = camera.ScreenToWorldPoint(pos) - base.transform.position;
		float width = this.selectCollider.width;
		float num = (float)this.partsCount * (this.selectCollider.width + this.horizontalMargin) + this.horizontalBorder * 2f;
		float num2 = -vector.x + num / 2f + (this.selectCollider.width + this.horizontalMargin) / 2f;
		return (int)(num2 / (this.selectCollider.width + this.horizontalMargin));
	}

	/// <summary>
	/// Returns the world X of the slot boundary, at the panel's own Y and 2 units nearer the camera
	/// in z.
	/// </summary>
	public Vector3 GetInsertLoactionOfPanelPoint(Vector2 pos)
	{
		int num = this.GetInsertLoactionOfScreenPoint(pos);
		float num2 = (this.selectCollider.width + this.horizontalMargin) * (float)num + this.horizontalBorder;
		float num3 = (float)this.partsCount * (this.selectCollider.width + this.horizontalMargin) + this.horizontalBorder * 2f;
		float num4 = num3 / 2f - num2;
		return new Vector3(base.transform.position.x + num4, base.transform.position.y, base.transform.position.z - 2f);
	}
}
