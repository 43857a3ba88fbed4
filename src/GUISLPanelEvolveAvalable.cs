/*
 * Vertical scroll panel listing monsters available for evolution. AllBuild creates one
 * GUIListPartsEvolveAvalable part per item, stacked top to bottom, and sets the panel height and
 * scroll limits. Each frame Update pins the frame sprite at y = 0 and places two DrawClip objects
 * 4 units outside the top and bottom of the visible window, at a z 1 greater than the first
 * part's.
 */
using UnityEngine;

public class GUISLPanelEvolveAvalable : GUISelectPanelBSPartsUD
{
	// リストフレーム
	private GameObject goListPanelFrameS;
	private exSprite sprListPanelFrameS;

	// クリップ
	private GameObject goUPClip;
	private DrawClip csUPClip;
	private GameObject goDWClip;
	private DrawClip csDWClip;

	//===========================================================================================
	// メソッド

	protected override void Awake ()
	{
		// An 8-unit border above and below the list and an 8-unit gap between parts, assigned
		// before base.Awake runs.
		this.verticalBorder = 8f;
		this.verticalMargin = 8f;
		base.Awake();

		foreach (Transform tran in base.transform) {
			if (tran.name == "ListPanelFrameS") {
				goListPanelFrameS = tran.gameObject;
				if (goListPanelFrameS != null) {
					sprListPanelFrameS = goListPanelFrameS.GetComponent <exSprite> ();
				}
			}
		}

		// フレームエリア
		this.goUPClip = GUIManager.LoadCommonGUI ("ClipParts/DrawClip", base.gameObject);
		this.csUPClip = goUPClip.GetComponent<DrawClip> ();
		this.goDWClip = GUIManager.LoadCommonGUI ("ClipParts/DrawClip", base.gameObject);
		this.csDWClip = goDWClip.GetComponent<DrawClip> ();
	}

	protected override void Update()
	{
		base.Update();
		Util.SetY(this.goListPanelFrameS.transform, 0f);
		float baseZ;
		// With no parts the clips use z = 1001.
		if (this.partObjs.Count >= 1) {
			baseZ = this.GetOnePart (0).transform.position.z;
		} else {
			baseZ = 1000f;
		}
		this.csUPClip.SetUpUDRLParam (
			DrawClip.STATE.CLIP_UP,
			this.ListWindowViewRect.yMax + 4f,
			baseZ + 1f,
			40f
			);
		this.csDWClip.SetUpUDRLParam (
			DrawClip.STATE.CLIP_DW,
			this.ListWindowViewRect.yMin - 4f,
			baseZ + 1f,
			40f
			);
	}

	public void AllBuild(CheckEvolutionMonsterListItem[] dtl)
	{
		InitBuid();
		partsCount = dtl.Length;
		if (selectCollider != null) {
			// Worked layout: part height 100 and 3 items give step v = 108, total t = 3 × 108 + 16
			// = 340 and first y l = 170 - 8 - 54 = 108, then 0 and -108, centring the column on
			// the panel origin.
			float v = selectCollider.height + verticalMargin;
			float t = partsCount * v + verticalBorder * 2f; //BGの高さ用
			float l = t/2f - verticalBorder - v/2f;
			float i = 0;
			int cnt = 0;
			foreach(CheckEvolutionMonsterListItem d in dtl) {
				GameObject go = AddBuidPart();
				go.name = cnt.ToString();
				go.transform.localPosition = new Vector3(0, l, -5f); //Z=-5
		
				GUIListPartsEvolveAvalable csPart = go.GetComponent<GUIListPartsEvolveAvalable>();
				if (csPart != null) {
					csPart.Data = d;
				}
		
				l-=v; // 次の配置座標
				cnt++;
			}
			// Height and scroll limits are updated only when selectCollider exists; without it,
			// InitBuid has run but no parts are built.
			height = t;
			InitMinMaxLocation();
		}
	}

	private void OnClickedClose()
	{
		// 進化可能モンスター表示を閉じる
		CMDEvolveAvalable.Close();
	}
}
