/*
 * Drives a rotating gacha selector. AllBuild sets the ring's radius and rotation centre from the
 * theme count and builds one part per GachaList entry. Every Update eases each part's scale toward
 * full size if selected, or a smaller size otherwise, and recolours it. The selected index comes
 * from GetSelectedIdx, which the getters use to return the chosen part or its data.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUISelectPanelGachaMain : GUISelectPanelPartsROT {
	/// <summary>
	/// Reused for each part's scale vector within UpdateParts.
	/// </summary>
	private Vector3 vTmp = new Vector3(0.0f, 0.0f, 0.0f);

	private Color onColor = new Color(1f, 1f, 1f, 1f);

	private Color ofColor = new Color(0.6f, 0.6f, 0.6f, 1f);

	private float selectScale = 1f;

	private float otherScale = 0.7f;

	/// <summary>
	/// One current scale per part, appended in build order and indexed with the same i as partObjs,
	/// so the two lists must line up.
	/// </summary>
	private List<float> objScaleS = new List<float>();

	public bool initLocation
	{
		get;
		set;
	}

	/// <summary>
	/// The slide sound plays only while ScaleEffect is false; AllBuild sets it true.
	/// </summary>
	protected override void PageSE()
	{
		if (!this.ScaleEffect)
		{
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_GACHA_SLIDE, false, false, 3);
		}
	}

	protected override void Awake()
	{
		base.Awake();
		this.FreeScrollMode = false;
	}

	public int GetSelectedIDX()
	{
		return this.GetSelectedIdx();
	}

	public GachaList GetSelectedData()
	{
		int selectedIdx = this.GetSelectedIdx();
		GUIListPartsGachaMain part =
			(GUIListPartsGachaMain) this.partObjs[selectedIdx];
		return part.GData;
	}

	public GUIListPartsGachaMain GetSelectedParts()
	{
		int selectedIdx = this.GetSelectedIdx();
		return (GUIListPartsGachaMain) this.partObjs[selectedIdx];
	}

	private void UpdateParts()
	{
		int selectedIdx = this.GetSelectedIdx();
		for (int i = 0; i < this.partObjs.Count; i++)
		{
			GUIListPartsGachaMain part =
				(GUIListPartsGachaMain) this.partObjs[i];
			if (i == selectedIdx)
			{
				// Moves a fifth of the remaining gap each frame: 0.7 becomes 0.76, then 0.808,
				// approaching 1.
				this.objScaleS[i] += (this.selectScale - this.objScaleS[i]) / 5f;
				this.vTmp.x = this.objScaleS[i];
				this.vTmp.y = this.objScaleS[i];
				this.vTmp.z = this.objScaleS[i];
				// The selected part gets onColor only when its gacha is open; a GachaOpen of 0
				// keeps it dimmed like the others.
				if (part.GData.GachaOpen == 0)
				{
					part.ChangeSpriteColor(this.ofColor);
				}
				else
				{
					part.ChangeSpriteColor(this.onColor);
				}
				part.ChangeSpriteScale(this.vTmp);
			}
			else
			{
				this.objScaleS[i] += (this.otherScale - this.objScaleS[i]) / 5f;
				this.vTmp.x = this.objScaleS[i];
				this.vTmp.y = this.objScaleS[i];
				this.vTmp.z = this.objScaleS[i];
				part.ChangeSpriteColor(this.ofColor);
				part.ChangeSpriteScale(this.vTmp);
			}
		}
	}

	protected override void Update()
	{
		// Scales are eased before base.Update runs.
		this.UpdateParts();
		base.Update();
	}

	public void AllBuild(List<GachaList> datas)
	{
		int num = 0;
		int num2 = 2;
		if (GUIMain.GetBeforeUIName() == "UIStageSelect")
		{
			num = 1;
			num2 = 3;
		}
		else
		{
			num = 2;
			num2 = 2;
		}
		int slotCount = datas.Count;
		// At least three slots are used for the radius, so one or two themes are spaced as if
		// there were three.
		if (slotCount < 3)
		{
			slotCount = 3;
		}
		float radius = base.GetRadius(180f, slotCount);
		this.Radius = radius;
		this.VRotCtr = new Vector3(0f, 0f, radius - 10f);
		this.BtnMoveCT = 0;
		this.BtnMoveCT2nd = 1;
		this.OnTouchMoveLeft();
		this.ScaleEffect = true;
		this.InitBuid();
		this.partsCount = datas.Count;

		if (this.selectCollider != null)
		{
			int builtCount = 0;
			for (int i = 0; i < datas.Count; i++)
			{
				GameObject partObject = this.AddBuidPart();
				partObject.name = "GACHA_THEME_ID_" +
					datas[i].GachaThemeId.ToString();
				GUIListPartsGachaMain part =
					partObject.GetComponent<GUIListPartsGachaMain>();
				if (part != null)
				{
					part.GData = datas[i];
				}
				builtCount++;
				// Every part starts at otherScale, so the selected one grows in over the following
				// frames.
				this.objScaleS.Add(this.otherScale);
			}
		}
	}
}
