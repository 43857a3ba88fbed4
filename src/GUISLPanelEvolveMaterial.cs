/*
 * Horizontal scroll panel of evolution material dungeons, with clip masks at x = ±320 and an
 * oscillating arrow cursor. AllBuild lays out one GUIListPartsEvolveMaterial per item in reverse
 * input order, sets the width and selects the location returned by GetLocationByIdxRev(0). Update
 * refreshes the clips at the panel's current z and swings the arrow offset on a sine of
 * accumulated time.
 */
using UnityEngine;

public class GUISLPanelEvolveMaterial : GUISelectPanelBSPartsLR
{
	// クリップ
	private GameObject goRIClip;
	private DrawClip csRIClip;
	private GameObject goLEClip;
	private DrawClip csLEClip;
	// カーソル
	public float arrowDist = 5.0f;
	public float arrowSpeed = 5.0f;
	private float elap;

	//===========================================================================================
	// メソッド

	protected override void Awake ()
	{
		base.Awake();
		// A border of -8 shrinks the total width by 16, and a margin of 32 spaces neighbouring
		// parts.
		this.horizontalBorder = -8f;
		this.horizontalMargin = 32f;
		
		// フレームエリア
		this.goRIClip = GUIManager.LoadCommonGUI ("ClipParts/DrawClip", base.gameObject);
		this.csRIClip = goRIClip.GetComponent<DrawClip> ();
		this.goLEClip = GUIManager.LoadCommonGUI ("ClipParts/DrawClip", base.gameObject);
		this.csLEClip = goLEClip.GetComponent<DrawClip> ();

		UpdateClip ();
	}
	protected override void Update()
	{
		base.Update();
		UpdateClip ();

		this.elap += Time.deltaTime * this.arrowSpeed;
		// 矢印カーソル
		this.arrowOffestX = 300f + Mathf.Sin(this.elap) * arrowDist;

	}
	private void UpdateClip()
	{
		this.csRIClip.SetUpUDRLParam (
			DrawClip.STATE.CLIP_RI,
			320f,
			base.gameObject.transform.position.z,
			18f
			);
		this.csLEClip.SetUpUDRLParam (
			DrawClip.STATE.CLIP_LE,
			-320f,
			base.gameObject.transform.position.z,
			18f
			);
	}

	public int GetSelectedIDX()
	{
		int idx = GetSelectedIdx();
		return idx;
	}

	public void AllBuild(CheckEvolutionDungeonListItem[] dtL)
	{
		InitBuid();

		partsCount = dtL.Length;
		if (selectCollider != null) {
			float w = selectCollider.width + horizontalMargin;
			// E.g. part width 100 and 3 items: w = 132, l = 396 - 16 = 380 and the first x j = 190
			// + 8 - 66 = 132, then 0 and -132.
			float l = partsCount * w + horizontalBorder * 2f; //BGの幅用

			float j = l/2f - horizontalBorder - w/2f;

			int cnt = 0;
			// Walking the array from its end places the last item at the highest x and the first
			// item at the lowest.
			for (int i = dtL.Length-1; i >= 0; i--) {
				GameObject go = AddBuidPart();
				go.name = dtL [i].DungeonName + " (" + cnt + ")";
				go.transform.localPosition = new Vector3(j, 0f, -5f);
				GUIListPartsEvolveMaterial csPart = go.GetComponent<GUIListPartsEvolveMaterial>();
				if (csPart != null) {
					csPart.Data = dtL [i];
				}
		
				j-=w;
				cnt ++;
			}
			width = l;
			InitMinMaxLocation();
			selectLoc = GetLocationByIdxRev(0);
		}

		// Clips are refreshed even when selectCollider is missing and nothing was built.
		UpdateClip ();
	}
}
