/*
 * Shows a paged explanation panel for the screen about to open, then records that its tutorial has
 * been seen. Awake picks the page images from the next screen name. Update then runs a
 * frame-counted state machine: fade in a dark barrier, download the page bundles, build the panel,
 * button and indicator, and wait while the user pages through. Download hands control to
 * FinishDownload through a named callback, and that calls ShowPanel, which is what moves seq to 2.
 * Closing destroys the parts, deletes the downloaded images, sets the client flags for the loaded
 * screens and saves them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
public class GUITutorialExplanation : MonoBehaviour
{
	// ステート
	void Awake() {
		GUIMain.CreateTutorialObject();

		tb = GUITutorialManager.Instance;
		timer = 0;
		seq = 0;
		tb.BarrierActive = true;
		tb.BarrierColliderTopPos = true;

		InitTUTO();
		InitPageData();
	}

	void Start() {
	}

	/// <summary>
	/// Builds tpdl, the ordered page list, from the name of the screen being opened. Each page
	/// names an image under Images/Tutorial that Download fetches and ShowPanel hands to the select
	/// panel. havePISpace is true only for the evolution, enhance and party sets. Some cases leave
	/// tpdl empty, so the panel is built with zero pages: unlisted screens, UIStageSelectWeek, and
	/// screens whose flags are already set, such as the gacha screen once both gacha flags are set.
	/// </summary>
	void InitPageData() {
		tpdl = new List<TutorialPageData>();

		TutorialPageData tpd;

		if (GUIMain.GetNextScreenName() == "UIGachaMain")
		{
			// The gacha screen gets at most one page. It shows the basic gacha page until
			// TUTORIAL_GACHA is set, then the rare page until TUTORIAL_RARE_MONSTER_GET is set.
			if (!ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_GACHA))
			{
				tpd = new TutorialPageData();
				tpd.pngName = "Tutorial02_gacha_01";
				tpd.havePISpace = false;
				tpdl.Add(tpd);
			}
			else if(!ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_RARE_MONSTER_GET))
			{
				tpd = new TutorialPageData();
				tpd.pngName = "Tutorial02_rare_01";
				tpd.havePISpace = false;
				tpdl.Add(tpd);
			}
		}
		else if (GUIMain.GetNextScreenName() == "UIGachaResult")
		{
			if (!ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_NIKOTAMA))
			{
				tpd = new TutorialPageData();
				tpd.pngName = "Tutorial02_niko_get_01";
				tpd.havePISpace = false;
				tpdl.Add(tpd);

				tpd = new TutorialPageData();
				tpd.pngName = "Tutorial02_niko_get_02";
				tpd.havePISpace = false;
				tpdl.Add(tpd);
			}
		}
		else if (GUIMain.GetNextScreenName() == "UIMonsterEvolution")
		{
			tpd = new TutorialPageData();
			tpd.pngName = "Tutorial02_evolution_01";
			tpd.havePISpace = true;
			tpdl.Add(tpd);

			tpd = new TutorialPageData();
			tpd.pngName = "Tutorial02_evolution_02";
			tpd.havePISpace = true;
			tpdl.Add(tpd);

			tpd = new TutorialPageData();
			tpd.pngName = "Tutorial02_evolution_03";
			tpd.havePISpace = true;
			tpdl.Add(tpd);

			tpd = new TutorialPageData();
			tpd.pngName = "Tutorial02_evolution_04";
			tpd.havePISpace = true;
			tpdl.Add(tpd);
		}
		else if (GUIMain.GetNextScreenName() == "UIMonsterTop")
		{
			tpd = new TutorialPageData();
			tpd.pngName = "Tutorial02_monstertop_01";
			tpd.havePISpace = false;
			tpdl.Add(tpd);
		}
		else if (GUIMain.GetNextScreenName() == "UIMonsterCompositionConfirmation")
		{
			// The six enhance pages appear while either flag is still unset. State 4 sets both of
			// them, so seeing the pages once covers both.
			if (!ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_MONSTERCOMPOSITIONCONFIRMATION)
			|| !ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_SKILL_MIXER))
			{
				tpd = new TutorialPageData();
				tpd.pngName = "Tutorial02_enhance_01";
				tpd.havePISpace = true;
				tpdl.Add(tpd);

				tpd = new TutorialPageData();
				tpd.pngName = "Tutorial02_enhance_02";
				tpd.havePISpace = true;
				tpdl.Add(tpd);

				tpd = new TutorialPageData();
				tpd.pngName = "Tutorial02_enhance_03";
				tpd.havePISpace = true;
				tpdl.Add(tpd);

				tpd = new TutorialPageData();
				tpd.pngName = "Tutorial02_enhance_04";
				tpd.havePISpace = true;
				tpdl.Add(tpd);

				tpd = new TutorialPageData();
				tpd.pngName = "Tutorial02_enhance_05";
				tpd.havePISpace = true;
				tpdl.Add(tpd);

				tpd = new TutorialPageData();
				tpd.pngName = "Tutorial02_enhance_06";
				tpd.havePISpace = true;
				tpdl.Add(tpd);
			}
		}
		else if (GUIMain.GetNextScreenName() == "UIMonsterPartyMonsterList")
		{
			tpd = new TutorialPageData();
			tpd.pngName = "Tutorial02_party_01";
			tpd.havePISpace = true;
			tpdl.Add(tpd);

			tpd = new TutorialPageData();
			tpd.pngName = "Tutorial02_party_02";
			tpd.havePISpace = true;
			tpdl.Add(tpd);

			tpd = new TutorialPageData();
			tpd.pngName = "Tutorial02_party_03";
			tpd.havePISpace = true;
			tpdl.Add(tpd);

			tpd = new TutorialPageData();
			tpd.pngName = "Tutorial02_party_04";
			tpd.havePISpace = true;
			tpdl.Add(tpd);
		}
		else if (GUIMain.GetNextScreenName() == "UIMShakeTop")
		{
			tpd = new TutorialPageData();
			tpd.pngName = "Tutorial02_shake_01";
			tpd.havePISpace = false;
			tpdl.Add(tpd);
		}
		else if (GUIMain.GetNextScreenName() == "UIShop")
		{
			tpd = new TutorialPageData();
			tpd.pngName = "Tutorial02_starpiece_01";
			tpd.havePISpace = false;
			tpdl.Add(tpd);
		}
		else if (GUIMain.GetNextScreenName() == "UIFriendList")
		{
			tpd = new TutorialPageData();
			tpd.pngName = "Tutorial02_friend_01";
			tpd.havePISpace = false;
			tpdl.Add(tpd);
		}
		else if (GUIMain.GetNextScreenName() == "UIMonsterAlbum4")
		{
			tpd = new TutorialPageData();
			tpd.pngName = "Tutorial02_albam_01";
			tpd.havePISpace = false;
			tpdl.Add(tpd);

			tpd = new TutorialPageData();
			tpd.pngName = "Tutorial02_albam_02";
			tpd.havePISpace = false;
			tpdl.Add(tpd);
		}
		else if (GUIMain.GetNextScreenName() == "UIStageSelectWeek")
		{
		}
	}

	/// <summary>
	/// Runs once per frame, and timer counts frames, so the waits in states 0, 1 and 4 are frame
	/// counts. The normal path is 0 → 1 → 5, idle in 5 during the download, then ShowPanel sets 2,
	/// and 2 → 3 → 4 ends back in 5.
	/// </summary>
	void Update() {
		switch (seq) {
		case 0: {
				// timer reaches 21 on the 21st call, and only then does the barrier start fading
				// to 70% black.
				if (++timer > 20) {
					seq = 1;
					timer = 0;
					tb.BarrierFadeTo(new Color(0f, 0f, 0f, 0.7f), 0.5f);
				}
			}
			break;
		case 1: { // データのダウンロード
				if (++timer > 10) {
					// Jumping to 5 parks the machine in the empty state until FinishDownload calls
					// ShowPanel. Going to 2 here instead would read csSelectPanel before it has
					// been created.
					seq = 005;
					timer = 0;
					Download ();
				}
			}
			break;
		case 002: {
				// This is polled every frame, so the indicator and button sprite follow swipes as
				// well as button presses. With 4 pages, index 3 counts as the last page and the
				// button becomes a close button.
				idx = csSelectPanel.GetSelectedIdxRev ();
				csIndicator.Refresh (idx);

				if (idx == (csSelectPanel.partObjs.Count - 1)) {
					csNextButton.ChangeSpriteAndBoxCollider ("CommonUI01_btn_close_l");
				} else {
					csNextButton.ChangeSpriteAndBoxCollider ("CommonUI01_btn_next");
				}

				// A panel that closes itself also ends the explanation, the same as pressing the
				// button on the last page.
				if (csSelectPanel.Closed) {
					seq = 003;
				}
			}
			break;
		// Runs for a single frame. It starts the fade-out, restores tb's parts, destroys the four
		// created objects and deletes each page image, then waits in state 4.
		case 003: {
				seq = 004;
				timer = 0;
				tb.BarrierFadeTo( new Color( 0f, 0f, 0f, 0f ), 0.4f );

				tb.RestoreAllParts();

				UnityEngine.Object.Destroy( goPart );
				UnityEngine.Object.Destroy( goSelectPanel );
				UnityEngine.Object.Destroy( goNextButton );
				UnityEngine.Object.Destroy( goIndicator );

				foreach (var tpd in tpdl) {
					// The path matches the one Download builds, minus the .unity3d suffix.
					AssetManager.DeleteFile( "Images/Tutorial/" + tpd.pngName );
				}
			}
			break;
		case 004: {
				// After 16 frames the flags are chosen by which screens are loaded, not by the
				// next screen name that InitPageData used. Every listed screen that is loaded gets
				// its flag, so one pass can set several.
				if (++timer > 15) {
					tb.HideAllCommonParts();
					tb.BarrierActive = false;
					if (GUIManager.IsLoadedGUI("UIGachaMain"))
					{
						// This mirrors InitPageData: only the flag for the page actually shown is
						// set, so the rare page is still pending after the first gacha
						// explanation.
						if (!ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_GACHA))
						{
							ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_GACHA, true);
						}
						else if(!ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_RARE_MONSTER_GET))
						{
							ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_RARE_MONSTER_GET, true);
						}
					}
					if (GUIManager.IsLoadedGUI("UIGachaResult"))
					{
						if (!ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_NIKOTAMA))
						{
							ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_NIKOTAMA, true);
						}
					}
					if (GUIManager.IsLoadedGUI("UIMonsterEvolution"))
					{
						ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_MONSTEREVOLUTION, true);
					}
					if (GUIManager.IsLoadedGUI("UIMonsterTop"))
					{
						ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_MONSTERTOP, true);
					}
					if (GUIManager.IsLoadedGUI("UIMonsterCompositionConfirmation"))
					{
						if (!ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_MONSTERCOMPOSITIONCONFIRMATION))
						{
							ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_MONSTERCOMPOSITIONCONFIRMATION, true);
						}
						if (!ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_SKILL_MIXER))
						{
							ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_SKILL_MIXER, true);
						}
					}
					if (GUIManager.IsLoadedGUI("UIMonsterPartyMonsterList"))
					{
						ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_PARTY, true);
					}
					if (GUIManager.IsLoadedGUI("UIMShakeTop"))
					{
						ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_SHAKE, true);
					}
					if (GUIManager.IsLoadedGUI("UIShop"))
					{
						ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_STAR_PIECE, true);
					}
					if (GUIManager.IsLoadedGUI("UIFriendList"))
					{
						ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_FRIEND, true);
					}
					if (GUIManager.IsLoadedGUI("UIMonsterAlbum4"))
					{
						ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_MONSTER_ALBUM, true);
					}
					if (GUIManager.IsLoadedGUI("UIStageSelectWeek"))
					{
					}
					// Flags are saved before the tutorial object is deleted. seq 5 then idles for
					// the rest of this component's life.
					ClientDataMgr.SaveAll();
					GUIMain.DeleteTutorialObject();
					timer = 0;
					seq = 5;
				}
			}
			break;
		case 5: {
			}
			break;
		}
	}

	/// <summary>
	/// This is the callback that ShowPanel registers on the button. On the last page it moves 2 → 3
	/// and plays the cancel sound, and the seq check keeps later presses from re-entering state 3.
	/// On other pages it scrolls right by one page.
	/// </summary>
	void OnClickedNext() {
		idx = csSelectPanel.GetSelectedIdxRev();
		csIndicator.Refresh( idx );
		if (idx == ( csSelectPanel.partObjs.Count - 1 ))
		{
			if( seq == 002 ) {
				seq = 003;
				GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_CANCEL);
			}
		}
		else
		{
			csSelectPanel.OnTouchMoveRight();
		}
	}

	void OnDestroy() {
	}

	//////////////////////////////////////////////////////
	private GameObject		goPart;
	private GUISelectPanelTUTO	csSelectPanel;
	private GameObject		goSelectPanel;
	private GameObject		goNextButton;
	private GUIUtilButton	csNextButton;
	private GameObject		goIndicator;
	private GUIPageIndicator	csIndicator;
	/// <summary>
	/// seq is the state of Update's machine, and timer counts frames within a state; each
	/// transition resets timer to 0.
	/// </summary>
	private int				seq;
	private int				timer;
	//////////////////////////////////////////////////////////
	private GUITutorialBase		tb;
	private Vector3				v3Tmp;
	private int idx;

	/// <summary>
	/// The page list is built once in Awake. Download, ShowPanel, the indicator's page count and
	/// the cleanup in state 3 all read it.
	/// </summary>
	private List<TutorialPageData> tpdl;

	/// <summary>
	/// Resets the shared tutorial base: it clears the barrier instantly, hides and clears parts and
	/// talk, and drops the touch and end callbacks.
	/// </summary>
	void InitTUTO() {
		tb.BarrierFadeTo( new Color( 0f, 0f, 0f, 0f ), 0f );
		tb.HideAllCommonParts();
		tb.ClearParts();
		tb.ClearTalkData();
		tb.BarrierTouchAction = null;
		tb.ActionEndCallBack = null;
	}

	/// <summary>
	/// Builds the UI after the download. The panel is tied to the ExplainParts child of
	/// Tutorial/Parts and built from tpdl. The panel, next button and indicator are registered with
	/// tb as parts, and tb.ShowParts shows them together at the end.
	/// </summary>
	void ShowPanel()
	{
		goPart = GUIManager.LoadCommonGUI( "Tutorial/Parts", gameObject );
		var goTmp = GUIManager.LoadCommonGUI( "Tutorial/ExplainSelectListPanel", gameObject );
		if (goTmp != null) {
			csSelectPanel = goTmp.GetComponent<GUISelectPanelTUTO>();
		}

		var parts = goPart.transform;
		foreach (Transform part in parts) {
			if (part.gameObject.name == "ExplainParts") {
				goTmp.GetComponent<GUISelectPanelTUTO>().selectParts = part.gameObject;
				goTmp.GetComponent<GUISelectPanelTUTO>().ListWindowViewRect = new Rect(-320.0f, -480.0f, 640.0f, 960.0f);
			}
		}

		if (csSelectPanel != null) {
			csSelectPanel.initLocation = true;
			csSelectPanel.FreeScrollMode = false;
			csSelectPanel.AllBuild(tpdl);
		}
		goSelectPanel = goTmp;
		ShowPartsData spd = new ShowPartsData();
		spd.partsGO = goSelectPanel;
		tb.AddParts( spd );

		tb.BarrierColliderTopPos = false;

		goNextButton = GUIManager.LoadCommonGUI( "Util/Button", gameObject );
		csNextButton = goNextButton.GetComponent<GUIUtilButton>();
		csNextButton.ChangeSpriteAndBoxCollider( "CommonUI01_btn_next" );
		csNextButton.SetTouchCallBack( gameObject, "OnClickedNext" );
		csNextButton.SetText( string.Empty, 0f, 0f );
		spd = new ShowPartsData();
		spd.partsGO = goNextButton;
		spd.useLocalPos = true;
		// The button sits below the panel, lowered by half of each border the panel adds. For
		// example, with borders of 40 and 20 the y is -261 - (20 + 10) = -291.
		spd.localPos = new Vector3( 0f, -261f - ( csSelectPanel.AddBorder() / 2f + csSelectPanel.AddBorderPI() / 2f ), -1850f );
		tb.AddParts( spd );

		goIndicator = GUIManager.LoadCommonGUI( "Util/PageIndicator",gameObject );

		if (goIndicator != null) {
			csIndicator = goIndicator.GetComponent<GUIPageIndicator>();
			if (csIndicator != null) {
				csIndicator.SetUp( tpdl.Count, 0, true, 20 );
			}
			spd = new ShowPartsData();
			spd.partsGO = goIndicator;
			spd.useLocalPos = true;
			// Only sets of two or more pages place the indicator below the panel; a single page
			// gets position (0, 0, 4000) instead.
			if ( csSelectPanel.partObjs.Count >= 2 ) {
				spd.localPos = new Vector3( 0f, -180f - ( csSelectPanel.AddBorder() / 2f + csSelectPanel.AddBorderPI() / 2f ), -1850f );
			} else {
				spd.localPos = new Vector3( 0f, 0f, 4000f);
			}
			tb.AddParts( spd );
		}

		// The title is chosen by loaded screen, using the same flag tests as InitPageData. A later
		// match overwrites str, and no match leaves the title empty.
		var str = string.Empty;

		// The lucky mark is cleared first, so only an unseen NIKOTAMA gacha result turns it on.
		csSelectPanel.ActiveLucky(false);

		if (GUIManager.IsLoadedGUI("UIGachaMain"))
		{
			if (!ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_GACHA))
			{
				str = "ガチャとは";
			}
			else if(!ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_RARE_MONSTER_GET))
			{
				str = "レアモンスターを手に入れたら";
			}
		}
		if (GUIManager.IsLoadedGUI("UIGachaResult"))
		{
			if ( !ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_NIKOTAMA))
			{
				str = "ニコタマGETの幸運なあなた！";
				csSelectPanel.ActiveLucky(true);
			}
		}
		if (GUIManager.IsLoadedGUI("UIMonsterEvolution"))
		{
			str = "進化とは";
		}
		if (GUIManager.IsLoadedGUI("UIMonsterTop"))
		{
			str = "モンスタートップとは";
		}
		if (GUIManager.IsLoadedGUI("UIMonsterCompositionConfirmation"))
		{
			// A different title is used when only TUTORIAL_SKILL_MIXER is unset. If only the
			// composition flag is unset, neither branch matches and the title stays empty, even
			// though the pages still appear.
			if (ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_MONSTERCOMPOSITIONCONFIRMATION) 
				&& !ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_SKILL_MIXER))
			{
				str = "強化合成リニューアル";
			}
			else if(!ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_MONSTERCOMPOSITIONCONFIRMATION)
				&& !ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_SKILL_MIXER))
			{
				str = "強化合成とは";
			}
		}
		if (GUIManager.IsLoadedGUI("UIMonsterPartyMonsterList"))
		{
			str = "パーティー編成とは";
		}
		if (GUIManager.IsLoadedGUI("UIMShakeTop"))
		{
			str = "モンスターシェイクとは";
		}
		if (GUIManager.IsLoadedGUI("UIShop"))
		{
			str = "スターピースとは";
		}
		if (GUIManager.IsLoadedGUI("UIFriendList"))
		{
			str = "フレンドとは";
		}
		if (GUIManager.IsLoadedGUI("UIMonsterAlbum4"))
		{
			str = "モンスター図鑑とは";
		}
		if (GUIManager.IsLoadedGUI("UIStageSelectWeek"))
		{
		}

		csSelectPanel.SetTitle( str );
		tb.ShowParts();

		// This is the only place that moves seq to 2, which starts the paging state.
		seq = 002;
	}

	/// <summary>
	/// Opens a FakeDialog while the page bundles load, with each page's bundle at
	/// Images/Tutorial/&lt;pngName&gt;.unity3d. FinishDownload is named as the method to call on
	/// this object.
	/// </summary>
	void Download() {
		GUIMain.ShowCommonDialog( null, "FakeDialog", true );

		var li = new List<String>();
		foreach (var tpd in tpdl) {
			li.Add("Images/Tutorial/" + tpd.pngName + ".unity3d");
		}
		masterDataManager.Instance.AssetBundleDownloadForVolatile( li, gameObject, "FinishDownload" );
	}

	/// <summary>
	/// Closes the dialog from Download if it still exists, then builds the panel.
	/// </summary>
	void FinishDownload() {
		if ( FakeDialog.s_Instance != null ) {
			FakeDialog.s_Instance.ClosePanel( true );
		}
		ShowPanel();
	}
}
