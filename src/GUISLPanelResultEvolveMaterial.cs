using UnityEngine;

/// <summary>
/// Grid of evolution materials, five per row, with a text shown when nothing qualifies.
/// </summary>
public class GUISLPanelResultEvolveMaterial : GUISelectPanelBSPartsUD
{

	public GUISLPanelResultEvolveMaterial()
	{
	}

	protected override void Awake()
	{
		this.verticalBorder = 8f;
		this.verticalMargin = 8f;
		base.Awake();
		foreach (Transform transform in base.transform)
		{
			if (transform.name == "ListPanelFrameS")
			{
				this.goListPanelFrameS = transform.gameObject;
				if (this.goListPanelFrameS != null)
				{
					this.sprListPanelFrameS = this.goListPanelFrameS.GetComponent<exSprite>();
				}
				foreach (Transform transform2 in transform)
				{
					if (transform2.name == "Title")
					{
						this.goTitle = transform2.gameObject;
					}
					if (transform2.name == "winGetList")
					{
						this.goWinGetList = transform2.gameObject;
					}
					if (transform2.name == "NONE_TEXT")
					{
						this.goNoneText = transform2.gameObject;
					}
				}
			}
		}
		this.goUPClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", base.gameObject);
		this.csUPClip = this.goUPClip.GetComponent<DrawClip>();
		this.csUPClip.ActiveCollider = true;
		this.goDWClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", base.gameObject);
		this.csDWClip = this.goDWClip.GetComponent<DrawClip>();
		this.csDWClip.ActiveCollider = true;
	}

	protected override void Update()
	{
		base.Update();
		Util.SetY(this.goListPanelFrameS.transform, -160f);
		float z;
		if (this.partObjs.Count >= 1)
		{
			z = this.GetOnePart(0).transform.position.z;
		}
		else
		{
			z = 1000f;
		}
		this.csUPClip.SetUpUDRLParam(DrawClip.STATE.CLIP_UP, this.ListWindowViewRect.yMax + 4f, z + 1f, 40f);
		this.csDWClip.SetUpUDRLParam(DrawClip.STATE.CLIP_DW, this.ListWindowViewRect.yMin - 4f, z + 1f, 40f);
	}

	public void AllBuild(CEFM_MonsterListItem[] dtl)
	{
		this.InitBuid();
		this.partsCount = dtl.Length;
		if (this.selectCollider != null)
		{
			// Rows are counted from partsCount, which includes items skipped below, so height may
			// exceed the rows actually filled. For 7 items: (7-1)/5+1 = 2 rows.
			int num = (this.partsCount - 1) / this.rowNum + 1;
			float num2 = this.selectCollider.height + this.verticalMargin;
			float num3 = num * num2 + this.verticalBorder * 2f;
			float num4 = num3 / 2f - this.verticalBorder - num2 / 2f;
			float num5 = this.selectCollider.width + this.horizontalMargin;
			// Total row width is centred on zero. num7 is the X of the first column.
			float num6 = this.rowNum * this.selectCollider.width + (this.rowNum - 1) * this.horizontalMargin;
			float num7 = -num6 / 2f + this.selectCollider.width / 2f;
			float z = num7;
			int num8 = 0;
			bool flag = false;
			foreach (CEFM_MonsterListItem data in dtl)
			{
				// Outside the skill UI, items with Status below 3 are skipped and take no grid
				// slot.
				if ((int)data.Status < 3 && !this.isSkillUI)
				{
					continue;
				}
				flag = true;
				GameObject gameObject = this.AddBuidPart();
				gameObject.name = num8.ToString();
				gameObject.transform.localPosition = new Vector3(z, num4, -5f);
				GUIListPartsResultEvolveMaterial component = gameObject.GetComponent<GUIListPartsResultEvolveMaterial>();
				if (component != null)
				{
					component.Data = data;
				}
				num8++;
				z += num5;
				// After every fifth placed item, the next one starts a new row at the first
				// column.
				if (num8 % this.rowNum == 0)
				{
					num4 -= num2;
					z = num7;
				}
			}
			this.height = num3;
			this.InitMinMaxLocation();
			// The none text shows only when no item was placed.
			if (this.goNoneText != null)
			{
				if (flag)
				{
					this.goNoneText.SetActive(false);
				}
				else
				{
					this.goNoneText.SetActive(true);
				}
			}
		}
		// For tribe evolve material, title and get-list are hidden. This needs a parent transform.
		CMDResultEvolveMaterial component2 = base.transform.parent.gameObject.GetComponent<CMDResultEvolveMaterial>();
		if (component2 != null && component2.isTribeEvolveMaterial)
		{
			if (this.goTitle != null)
			{
				this.goTitle.SetActive(false);
			}
			if (this.goWinGetList != null)
			{
				this.goWinGetList.SetActive(false);
			}
		}
	}

	private void OnClickedClose()
	{
		CMDResultEvolveMaterial.Close();
	}

	public override void OnTouchMoved(Touch touch, Vector2 pos)
	{
		// Scroll sound plays once the drag distance from the start passes the scroll speed.
		if (Mathf.Abs(this.startLoc.y - pos.y) > Mathf.Abs(this.scrollSpeed))
		{
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_SCROLL, false, false, 3);
		}
		base.OnTouchMoved(touch, pos);
	}

	private readonly int rowNum = 5;

	private GameObject goListPanelFrameS;

	private exSprite sprListPanelFrameS;

	private GameObject goUPClip;

	private DrawClip csUPClip;

	private GameObject goDWClip;

	private DrawClip csDWClip;

	private GameObject goTitle;

	private GameObject goWinGetList;

	private GameObject goNoneText;

	public bool isSkillUI;
}
