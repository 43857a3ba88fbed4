/*
 * Lays out result material entries in a centred grid of five columns, skipping entries whose
 * Status is below 3 unless isSkillUI is set. It shows NONE_TEXT when nothing was placed, and hides
 * the title and get list when the parent CMDResultEvolveMaterial is flagged as a tribe evolve.
 * Update pins the frame and places top and bottom clips each frame, and dragging past the scroll
 * speed plays a scroll sound.
 */
using UnityEngine;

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
		foreach (Transform child in base.transform)
		{
			if (child.name == "ListPanelFrameS")
			{
				this.goListPanelFrameS = child.gameObject;
				if (this.goListPanelFrameS != null)
				{
					this.sprListPanelFrameS = this.goListPanelFrameS.GetComponent<exSprite>();
				}
				foreach (Transform frameChild in child)
				{
					if (frameChild.name == "Title")
					{
						this.goTitle = frameChild.gameObject;
					}
					if (frameChild.name == "winGetList")
					{
						this.goWinGetList = frameChild.gameObject;
					}
					if (frameChild.name == "NONE_TEXT")
					{
						this.goNoneText = frameChild.gameObject;
					}
				}
			}
		}
		this.goUPClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", base.gameObject);
		this.csUPClip = this.goUPClip.GetComponent<DrawClip>();
		// Both clips are created with their collider active.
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
		// With no parts the clip depth falls back to 1000; otherwise it is the first part's world
		// Z plus 1.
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
			// Row count rounds up, taken over every entry, including those skipped below. For
			// example, 12 entries give (11)/5 + 1 = 3 rows. With 0 entries integer division
			// truncates −1/5 to 0, which still gives 1 row.
			int rowCount = (this.partsCount - 1) / this.rowNum + 1;
			float pitch = this.selectCollider.height + this.verticalMargin;
			float listHeight = rowCount * pitch + this.verticalBorder * 2f;
			float rowY = listHeight / 2f - this.verticalBorder - pitch / 2f;
			float columnPitch = this.selectCollider.width + this.horizontalMargin;
			// Total row width is centred on zero. firstColumnX is the X of the first column.
			float rowWidth = this.rowNum * this.selectCollider.width + (this.rowNum - 1) * this.horizontalMargin;
			// Example: width 80 and horizontal margin 10 give rowWidth 5·80 + 4·10 = 440.
			// firstColumnX is then −220 + 40 = −180, so the columns are at −180, −90, 0, 90 and
			// 180.
			float firstColumnX = -rowWidth / 2f + this.selectCollider.width / 2f;
			float columnX = firstColumnX;
			int partIndex = 0;
			bool anyPlaced = false;
			foreach (CEFM_MonsterListItem data in dtl)
			{
				if ((int)data.Status < 3 && !this.isSkillUI)
				{
					continue;
				}
				anyPlaced = true;
				GameObject partObject = this.AddBuidPart();
				partObject.name = partIndex.ToString();
				partObject.transform.localPosition = new Vector3(columnX, rowY, -5f);
				GUIListPartsResultEvolveMaterial listPart = partObject.GetComponent<GUIListPartsResultEvolveMaterial>();
				if (listPart != null)
				{
					listPart.Data = data;
				}
				// partIndex counts only placed entries, so the wrap to a new row follows placed
				// parts rather than positions in dtl.
				partIndex++;
				columnX += columnPitch;
				if (partIndex % this.rowNum == 0)
				{
					rowY -= pitch;
					columnX = firstColumnX;
				}
			}
			this.height = listHeight;
			this.InitMinMaxLocation();
			if (this.goNoneText != null)
			{
				if (anyPlaced)
				{
					this.goNoneText.SetActive(false);
				}
				else
				{
					this.goNoneText.SetActive(true);
				}
			}
		}
		// This reads the component from the parent transform, so the panel has to sit under a
		// parent object.
		CMDResultEvolveMaterial parentDialog = base.transform.parent.gameObject.GetComponent<CMDResultEvolveMaterial>();
		if (parentDialog != null && parentDialog.isTribeEvolveMaterial)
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
		// Once the touch has moved vertically from startLoc by more than the absolute scroll
		// speed, the sound plays on every move event.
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
