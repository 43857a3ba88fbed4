/*
 * Lays out gate friend-rank entries as a horizontal list, one part per array element, and sizes
 * the panel's own BoxCollider to the list width. AllBuild places the parts from right to left and
 * stores width. It then sets minLocate/maxLocate along x against parent's view, or the panel's own
 * rect when there is no parent, and clamps selectLoc before recomputing the same limits through
 * InitMinMaxLocation. The GetInsertLoaction methods map a screen x to a slot index and its world
 * position.
 */
using UnityEngine;

public class GUISelectPanelGateConfirm : GUISelectPanelPartsLR
{
	private float lastWidth;

	/// <summary>
	/// Slot pitch used by AllBuild; each build overwrites it with 130 plus horizontalMargin, so a
	/// value set beforehand is replaced.
	/// </summary>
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
		this.arrowOffestX = 300f;
	}

	public void AllBuild(DummyGateFriendRankData[] frankList)
	{
		this.InitBuid();
		this.partsCount = frankList.Length;
		if (this.selectCollider != null)
		{
			// Width is count * pitch + 2 * border, the first part sits at the right-hand slot
			// centre and each next one a pitch to the left; with margin 10 (pitch 140), border 20
			// and 3 entries, width is 460 and x runs 140, 0, -140.
			this.partW = 130f + this.horizontalMargin;
			float listWidth = this.partsCount * this.partW + this.horizontalBorder * 2f;
			float partX = listWidth / 2f - this.horizontalBorder - this.partW / 2f;
			float y = 0f;
			int partIndex = 0;
            for (int i = 0; i < this.partsCount; i++)
            {
                GameObject partObject = AddBuidPart();
                partObject.name = partIndex.ToString();
                partObject.transform.localPosition = new Vector3(partX, y, -10f);
                GUIListPartsGateConfirm part = partObject.GetComponent<GUIListPartsGateConfirm>();
                // Each part needs a GUIListPartsGateConfirm component, as it is used without a
                // null check.
                part.rankData = frankList[i];
                part.ShowGUI();
                partX -= this.partW;
				partIndex++;
			}
			this.width = listWidth;
			// The panel's BoxCollider is resized along x to the full list width, keeping its other
			// dimensions; the object must have one.
			BoxCollider boxCollider = base.gameObject.GetComponent<BoxCollider>();
			Vector3 size = boxCollider.size;
			size.x = listWidth;
			boxCollider.size = size;
			this.lastWidth = this.width;
			this.listViewRect = this.boundingRect;
			if (this.parent != null)
			{
				this.minLocate = this.listViewRect.xMin - this.parent.listViewRect.xMin;
				this.maxLocate = this.minLocate + listWidth - this.parent.listViewRect.width;
			}
			else
			{
				// Without a parent, the limits are the panel's own xMin and xMin plus the list
				// width.
				this.minLocate = this.listViewRect.xMin;
				this.maxLocate = this.minLocate + listWidth;
			}
			// A list narrower than the parent view collapses maxLocate onto minLocate, so there is
			// no scrolling.
			if (this.maxLocate < this.minLocate)
			{
				this.maxLocate = this.minLocate;
			}
			// initLocation snaps selectLoc to minLocate once; then it is capped at maxLocate.
			if (this.minLocate > this.selectLoc || this.initLocation)
			{
				this.selectLoc = this.minLocate;
				this.initLocation = false;
			}
			if (this.maxLocate < this.selectLoc)
			{
				this.selectLoc = this.maxLocate;
			}
			// This recomputes the same limits from the stored width, which equals listWidth here.
			this.InitMinMaxLocation();
		}
	}

	/// <summary>
	/// Uses the stored width, so it must run after AllBuild has set it; it also logs the resulting
	/// limits.
	/// </summary>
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
	/// The pitch here is selectCollider.width + horizontalMargin rather than partW; the index is
	/// the offset from the list's right edge plus half a pitch, divided by the pitch and truncated.
	/// </summary>
	public int GetInsertLoactionOfScreenPoint(Vector2 pos)
	{
		Camera camera = GUIManager.Instance.camera;
		Vector3 relativePoint = camera.ScreenToWorldPoint(pos) - base.transform.position;
		float listWidth = this.partsCount * (this.selectCollider.width + this.horizontalMargin) + this.horizontalBorder * 2f;
		float slotPos = -relativePoint.x + listWidth / 2f + (this.selectCollider.width + this.horizontalMargin) / 2f;
		return (int)(slotPos / (this.selectCollider.width + this.horizontalMargin));
	}

	/// <summary>
	/// Converts the index back to an x offset from the panel centre and returns it at the panel's
	/// y, 2 units lower on z.
	/// </summary>
	public Vector3 GetInsertLoactionOfPanelPoint(Vector2 pos)
	{
		int slotIndex = this.GetInsertLoactionOfScreenPoint(pos);
		float slotOffset = (this.selectCollider.width + this.horizontalMargin) * slotIndex + this.horizontalBorder;
		float listWidth = this.partsCount * (this.selectCollider.width + this.horizontalMargin) + this.horizontalBorder * 2f;
		float slotX = listWidth / 2f - slotOffset;
		return new Vector3(base.transform.position.x + slotX, base.transform.position.y, base.transform.position.z - 2f);
	}
}
