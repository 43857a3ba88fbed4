/*
 * Drives screen-to-screen navigation for the GUI and keeps all navigation state in statics.
 * Callers request a screen through ReqScreen or one of its variants, which stores the target in
 * nextGUIScreen_ and has GUIManager start loading it. Update then polls every frame until that
 * screen is ready. It hides the current screen and pushes it onto the beforeGUIScreen history
 * unless backMode_ is set, then shows the new one, with or without a dissolve out/in effect timed
 * by iTween callbacks. Overlays use a second stack so the screen underneath stays shown, and the
 * class also handles the back key, camera fitting, dialog shortcuts, server-gated requests and
 * tutorial steps.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Only the first instance to wake is stored in self. The static methods that touch serialized
/// fields or need callbacks go through self, so Awake must have run before they are used.
/// </summary>
public class GUIMain : Singleton<GUIMain>
{
	/// <summary>
	/// Set once by the first Awake and never replaced. API callbacks are sent to this object by
	/// method name.
	/// </summary>
	public static GUIMain self;
	public static string equipItem;
	public static string shopItem;
	
	[System.Serializable]
	private class ChangeAtlasTexture{
		public exAtlas atlas;
		public string loadTextureName;
		public List<string> sceneName;
	}

	/// <summary>
	/// Found by name in Awake and left inactive there. SelectGUICamera and SelectMainCamera switch
	/// between it and mainCamera.
	/// </summary>
	public static Camera gUICamera;

	public static Camera mainCamera;
	
	/// <summary>
	/// When true, the screen being left is not pushed onto beforeGUIScreen. ReqScreenRaw clears it,
	/// so GoScreen, BackScreen, ExitScreen and GoMapScreen set it after making their request.
	/// </summary>
	private static bool backMode_ = false;
	
	/// <summary>
	/// Set by DeleteMultiScreen so that Update closes an overlay without showing again the screen
	/// underneath, which was never hidden. Cleared after the in-effect starts or by the next
	/// ReqScreenRaw.
	/// </summary>
	private static bool multiMode_ = false;
	
	/// <summary>
	/// Only the part before the first slash of the current path, so "UIShop/item" reads as
	/// "UIShop". The full path stays in gUIScreen_.
	/// </summary>
	public static string gUIScreen {
		get {
			if( gUIScreen_ == null || gUIScreen_ == null ) {
				return string.Empty;
			} else {
				return gUIScreen_.Split ('/') [0];
			}
		}
	}
	
	/// <summary>
	/// Same first-segment cut for the pending screen. ReqScreenRaw, BackPanelSub and Update compare
	/// it with screen names to decide history resets, backgrounds and the return button.
	/// </summary>
	private static string nextGUIScreen {
		get {
			if( nextGUIScreen_ == null || nextGUIScreen_ == null ) {
				return string.Empty;
			} else {
				return nextGUIScreen_.Split ('/') [0];
			}
		}
	}
	
	public static bool backMode {
		get {
			return backMode_;
		}
	}
	
	public static bool multiMode {
		get {
			return multiMode_;
		}
	}
	
	/// <summary>
	/// Full path of the screen shown now. It is empty before the first screen, after StartupScreen,
	/// and while an overlay added by AddMultiScreen is open.
	/// </summary>
	private static string gUIScreen_ = string.Empty;
	
	/// <summary>
	/// Full path of the requested screen. While it is non-empty a transition is pending, and
	/// ReqScreen ignores new requests until Update empties it.
	/// </summary>
	private static string nextGUIScreen_ = string.Empty;
	
	/// <summary>
	/// History used by BackScreen, GoMapScreen and DisposeScreen. Update pushes the outgoing screen
	/// here, and ReqScreenRaw replaces it with an empty stack when the target is a hub screen.
	/// </summary>
	private static Stack<string> beforeGUIScreen = new Stack<string> ();
	
	/// <summary>
	/// Names of the screens lying under overlays. AddMultiScreen pushes and DeleteMultiScreen pops,
	/// so calls to the two must pair.
	/// </summary>
	private static Stack<string> multiGUIScreen = new Stack<string> ();
	
	/// <summary>
	/// Height in design units of the empty band above and below the 960-unit layout, computed in
	/// Awake.
	/// </summary>
	private static float _verticalSpaceSize = 0;
	
	public static float VerticalSpaceSize {
		get {
			return _verticalSpaceSize;
		}
		set {
			_verticalSpaceSize = value;
		}
	}
	
	/// <summary>
	/// Registers the first instance and records the title bar's starting position and parent for
	/// the screen effects. It then removes any leftover GUI/Screen object, switches the GUI camera
	/// off and scales the GUI object's camera to fit the device.
	/// </summary>
	private void Awake ()
	{
		if (self != null) {
			return;
		}
		self = this;

		// Created here because AtlasLoad clears and fills it. A second instance returns above and
		// never gets one.
		loadingAtlasIdList = new List<int>();

		// 初期位置の記録
		if (faceTitleBar != null) {
			// The screen effects push the title bar back to z + 10, and FinishInEffect restores it
			// from this saved position.
			faceTitleBarPosition = faceTitleBar.transform.position;
			faceTitleBarParent = faceTitleBar.transform.parent;
			faceGUITitle = faceTitleBar.GetComponent<GUITitle> ();
		}
		
		GameObject Face = GameObject.Find ("GUI/Screen");
		if (Face != null) {
			Destroy (Face);
		}
		
		GameObject go;
		go = GameObject.Find ("GUI Camera");
		if (go != null) {
			// The GUI camera starts inactive; SelectGUICamera turns it on.
			go.SetActiveRecursively (false);
			gUICamera = go.GetComponent<Camera> ();
		}
		
		go = GameObject.Find ("Main Camera");
		if (go != null) {
			mainCamera = go.GetComponent<Camera> ();
		}
		
		go = GameObject.Find ("GUI");
		if (go != null) {
			Camera guiCamera = go.camera;
			Rect rect;
			rect = new Rect (0f, 0f, guiCamera.pixelWidth, guiCamera.pixelHeight);
			float realScreenRatio;
			realScreenRatio = rect.width / rect.height;
			float designRatio;
			designRatio = 640f / ySize;
			float changeScreenRatio;
			// changeScreenRatio is at least 1 when the device is narrower than 640:960. For 640 x
			// 1136 the real ratio is 0.563 and the design ratio 0.667, so orthographicSize grows
			// by 1.183. ratio becomes 1136 / (640 / 640) = 1136, and VerticalSpaceSize = (1136 -
			// 960) / 2 = 88.
			changeScreenRatio = designRatio / realScreenRatio;
			if (changeScreenRatio >= 1) {
				guiCamera.orthographicSize *= changeScreenRatio;
				float ratio = rect.height;
				ratio = ratio / (rect.width / 640f);
				// Caps the height at 1136 units. For 1080 x 2340, ratio = 2340 / 1.6875 = 1386.7,
				// which is clamped to 1136 and gives the same band of 88.
				if (ratio > 1136f) {
					ratio = 1136f;
				}
				VerticalSpaceSize = (ratio - ySize) / 2;
			} else {
				// Device at least as wide as 640:960. For 768 x 1024 the change is 0.889, so
				// orthographicSize is multiplied by 1024 / 960 = 1.067 and VerticalSpaceSize =
				// (1024 - 960) / 2 = 32. Heights under 960 keep their size and get no band.
				if (rect.height >= ySize) {
					guiCamera.orthographicSize *= rect.height / ySize;
					//縦長の端末は外枠無し横画面のiPadを外枠有り縦長と勘違いするので特殊対応。
					if( rect.height == 2048f ) {
						// For 1536 x 2048 the net factor is 2048 / 960 * 0.5 = 1.067 and the band
						// is (1024 - 960) / 2 = 32, the same as for 768 x 1024.
						guiCamera.orthographicSize *= 0.5f;
						VerticalSpaceSize = (rect.height/2 - ySize) / 2;
					} else {
						VerticalSpaceSize = (rect.height - ySize) / 2;
					}
				} else {
					VerticalSpaceSize = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// Returns true as soon as any registered pull-down reports pullDownFlag, and false when there
	/// are none.
	/// </summary>
	public static bool IsPullDown ()
	{
		foreach (PullDown pullDown in GUIManager.pullDowns.Values) {
			if (pullDown.pullDownFlag == true) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Walks the touch handlers registered under "GameFace" and reports whether any is in its
	/// touch-began state. Returns false if that key was never registered.
	/// </summary>
	public static bool IsTouchBeganGameFace ()
	{
		if (GUIManager.gUIColliders.ContainsKey ("GameFace")) {
			for (LinkedListNode<ITouchEvent> touch = GUIManager.gUIColliders ["GameFace"].First; touch != null; touch = touch.Next) {
				if (touch.Value.isTouchBegan == true) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// These read and write GUIManager's dialog state directly; nothing is cached in this class.
	/// </summary>
	public static bool finishDialog
	{
		get
		{
			return GUIManager.finishDialog;
		}
	}

	public static int dialogValue
	{
		get
		{
			return GUIManager.dialogValue;
		}
		set
		{
			GUIManager.dialogValue = value;
		}
	}

	/// <summary>
	/// Returns the dialog GameObject that GUIManager creates. The fixed-name helpers below all pass
	/// true for the background flag, except ShowTutorialDialog, which passes false.
	/// </summary>
	public static GameObject ShowCommonDialog (Action<int> action, string dialogName, bool blockBg = true)
	{
		bool bg = blockBg;
		string dialog_name = dialogName;
		
		return GUIManager.ShowCommonDialog (action, bg, dialog_name);

	}
	
	public static void ShowMonsterPartyQuestDialog (Action<int> action)
	{
		GUIManager.ShowCommonDialog (action, true, "MonsterPartyQuestDialog");
	}
	
	public static readonly int itemNum = 5;
	public static int itemIndex = -1;
	public static int haveMoney = 0;
	/// <summary>
	/// Stores the list in MonsterSellDialog's static field before showing, so the dialog can read
	/// the monsters being sold. When nikotame is true the alert dialog opens instead of the sell
	/// confirmation.
	/// </summary>
	public static void ShowMonsterSellDialog (Action<int> action, List<MonsterData> sellMonsters, bool nikotame = false)
	{
		MonsterSellDialog.sellMonsters = sellMonsters;
		bool includeR = false;
		foreach (MonsterData monsterData in sellMonsters) {
			if(MonsterManager.GetMonsterParamByMID(monsterData.monsterId).rarity >= 3 || MonsterManager.GetMonsterParamByMID(monsterData.monsterId).race == 8 ) {
				includeR = true;
				break;
			}
		}
		if( nikotame == true )
		{
			GUIManager.ShowCommonDialog (action, true, "MonsterSellNikotamaAlertDialog");
		} 
		else {
			GUIManager.ShowCommonDialog (action, true, "CMDMonsterSellConfirm");
		}
	}

	/// <summary>
	/// Stores the list in the same MonsterSellDialog field the sell dialog uses. nikotame does not
	/// change which dialog opens.
	/// </summary>
	public static void ShowMonsterEnhanceNikotamaDialog (Action<int> action, List<MonsterData> sellMonsters, bool nikotame = false)
	{
		MonsterSellDialog.sellMonsters = sellMonsters;
		bool includeR = false;
		foreach (MonsterData monsterData in sellMonsters) {
			if(MonsterManager.GetMonsterParamByMID(monsterData.monsterId).rarity >= 3 ) {
				includeR = true;
				break;
			}
		}
		GUIManager.ShowCommonDialog (action, true, "MonsterEnhanceNikotamaDialog");
	}
	
	public static void ShowMonsterEnhanceSkillDialog (Action<int> action, List<MonsterData> sellMonsters, bool nikotame = false)
	{
		MonsterSellDialog.sellMonsters = sellMonsters;
		bool includeR = false;
		foreach (MonsterData monsterData in sellMonsters) {
			if(MonsterManager.GetMonsterParamByMID(monsterData.monsterId).rarity >= 3 ) {
				includeR = true;
				break;
			}
		}
		GUIManager.ShowCommonDialog (action, true, "MonsterEnhanceSkillDialog");
	}

	/// <summary>
	/// Stores the single monster in MonsterCompositionDialog's static field before opening that
	/// dialog.
	/// </summary>
	public static void ShowMonsterCompositionDialog (Action<int> action, MonsterData compositionMonsters)
	{
		MonsterCompositionDialog.compositionMonsters = compositionMonsters;
		GUIManager.ShowCommonDialog (action, true, "MonsterCompositionDialog");
	}
	
	public static void ShowPvPWinDialog (Action<int> action)
	{
		GUIManager.ShowCommonDialog (action, true, "PvPResultWinDialog");
	}
	
	public static void ShowPvPLoseDialog (Action<int> action)
	{
		GUIManager.ShowCommonDialog (action, true, "PvPResultLoseDialog");
	}
	
	public static void ShowPvPRewardDialog (Action<int> action)
	{
		GUIManager.ShowCommonDialog (action, true, "PvPRewardDialog");
	}

	
	public static void ShowPvPRewardConfirmDialog (Action<int> action)
	{
		GUIManager.ShowCommonDialog (action, true, "PvPRewardConfirmDialog");
	}
	
	public static void ShowSkillConfirmDialog (Action<int> action)
	{
		GUIManager.ShowCommonDialog (action, true, "SkillConfirmDialog");
	}
	
	public static void ShowTutorialDialog (Action<int> action, string dialogName)
	{
		bool bg = false;
		string dialog_name = dialogName;
		
		GUIManager.ShowCommonDialog (action, bg, dialog_name);
	}
	

	/// <summary>
	/// When both cameras were found, exactly one camera object ends up active; a missing one is
	/// skipped.
	/// </summary>
	public static void SelectMainCamera ()
	{
		if (mainCamera != null) {
			mainCamera.gameObject.SetActiveRecursively (true);
		}
		if (gUICamera != null) {
			gUICamera.gameObject.SetActiveRecursively (false);
		}
	}
	
	public static void SelectGUICamera ()
	{
		if (mainCamera != null) {
			mainCamera.gameObject.SetActiveRecursively (false);
		}
		if (gUICamera != null) {
			gUICamera.gameObject.SetActiveRecursively (true);
		}
	}
	
	/// <summary>
	/// Slash-separated parts of the last path given to ReqScreenRaw or StartupScreen. "UIShop/item"
	/// gives {"UIShop", "item"}, which screens read through requests.
	/// </summary>
	private static string[] requests_;
	
	public static string[] requests {
		get {
			return requests_;
		}
	}

	/// <summary>
	/// False makes Update swap screens in a single frame with no effect; true runs the dissolve.
	/// Taken from the effectFlag of the latest request.
	/// </summary>
	private static bool screenChangeEffectFlag = false;

	/// <summary>
	/// Turned on by AddMultiScreen while an overlay opens and off when the switch completes. While
	/// it is active, UpdateKey ignores the back key.
	/// </summary>
	[SerializeField]
	private GameObject multiScreenBarrier;

	/// <summary>
	/// Active from StartOutEffect or StartInEffect until FinishInEffect. It also blocks the back
	/// key.
	/// </summary>
	[SerializeField]
	private GameObject screenDissolveBarrier;

	/// <summary>
	/// Coloured panel whose alpha is tweened up to cover the old screen and back down to reveal the
	/// new one.
	/// </summary>
	[SerializeField]
	private GameObject screenDissolvePanel;

	[SerializeField]
	private GameObject faceTitleBar;

	private GUITitle faceGUITitle;

	private Transform faceTitleBarParent;

	[SerializeField]
	private Texture2D screenDissolveTexture;

	/// <summary>
	/// Inspector copies of gUIScreen_ and nextGUIScreen_, refreshed each Update; nothing reads them
	/// back.
	/// </summary>
	[SerializeField]
	private string gUIScreen__;

	[SerializeField]
	private string nextGUIScreen__;

	private Vector3 faceTitleBarPosition = new Vector3 (0f, 0f, 0f);

	
	/// <summary>
	/// Adjusts MonsterManager.sortBehaviour for the target screen. The request is then dropped if
	/// it names the current full path or a transition is already pending; otherwise ReqScreenRaw
	/// starts it. A second request during a transition is discarded, not queued.
	/// </summary>
	public static void ReqScreen (string screen, bool effectFlag = true)
	{
		// The values 5, 7 and 17 are kept only on the composition, evolution, sell and
		// composition-confirmation screens. Any other target first resets them to 4.
		if ("UIMonsterCompositionConfirmation" == screen) {
		} else {

			if ("UIMonsterComposition" == screen || "UIMonsterEvolution" == screen || "UIMonsterSell" == screen) {
			} else {
			switch (MonsterManager.sortBehaviour) {
				case 5:
				case 7:
				case 17:
					MonsterManager.sortBehaviour = 4;
					break;
				}
			}
		}
		
		// Within 4 to 7 the value is then set per screen. 17 with "UIShop" becomes 4 above and
		// stays 4 here, and 4 with "UIMonsterSell" becomes 7. 17 with "UIMonsterSell" matches
		// neither block and stays 17.
		if (4 <= MonsterManager.sortBehaviour && MonsterManager.sortBehaviour <= 7) {
			if (screen == "UIMonsterCompositionConfirmation") {
				MonsterManager.sortBehaviour = 6;
			} else if (screen == "UIMonsterComposition") {
				MonsterManager.sortBehaviour = 5;
			} else if (screen == "UIMonsterEvolution") {
				MonsterManager.sortBehaviour = 5;
			} else if (screen == "UIMonsterSell") {
				MonsterManager.sortBehaviour = 7;
			} else {
				MonsterManager.sortBehaviour = 4;
			}
		}

		UnityEngine.Debug.Log ("ReqScreen="+screen+" Flag="+effectFlag.ToString());
		
		// Compares full paths, so "UIShop/a" is not treated as the same screen as a shown
		// "UIShop/b".
		if (screen == gUIScreen_ || (nextGUIScreen_ != null && nextGUIScreen_ != string.Empty)) {
			return;
		}

		ReqScreenRaw (screen, effectFlag);
	}
	
	public static string GetGUIScreenName ()
	{
		return gUIScreen_;
	}
	
	public static string GetNextScreenName ()
	{
		return nextGUIScreen_;
	}
	
	/// <summary>
	/// Opens screen as an overlay. After the normal request, the current path is pushed onto
	/// multiGUIScreen and gUIScreen_ is emptied, so Update neither hides nor records the screen
	/// underneath. GUIManager must return the GUI for screen straight after ReqScreen.
	/// </summary>
	public static void AddMultiScreen (string screen, bool effectFlag = true)
	{
		if (self.multiScreenBarrier != null) {
			Debug.Log ("multiScreenBarrier.SetActive(true);");
			self.multiScreenBarrier.SetActive (true);
		}
		
		ReqScreen (screen, effectFlag);
		GUIBase gui = GUIManager.GetGUI (screen);
		Util.SetZ (gui.transform, gui.transform.position.z);
		
		multiGUIScreen.Push (gUIScreen_);
		gUIScreen_ = string.Empty;
	}
	
	/// <summary>
	/// Pops the screen under the overlay straight into nextGUIScreen_, without ReqScreen or
	/// LoadGUI. multiMode_ makes Update skip showing it again and turn the barrier off, and
	/// backMode_ keeps the overlay out of the history. Pop throws InvalidOperationException if no
	/// overlay was added.
	/// </summary>
	public static void DeleteMultiScreen (bool effectFlag = true)
	{
		nextGUIScreen_ = multiGUIScreen.Pop ();
		screenChangeEffectFlag = effectFlag;
		gui_call_mode = 0;

		multiMode_ = true;
		backMode_ = true;
	}
	
	/// <summary>
	/// Skips ReqScreen's sort adjustment and duplicate guard. It clears the back and multi modes
	/// and the GUI mode, starts loading the path, records the effect choice, and calls
	/// BeforeHideGUI on the current screen. Any mode a caller wants must be set after this returns.
	/// </summary>
	public static void ReqScreenRaw (string screen, bool effectFlag = true)
	{
		backMode_ = false;
		multiMode_ = false;
		requests_ = screen.Split ('/');
		if (requests_.Length > 0) {
			nextGUIScreen_ = screen;
			GUIManager.LoadGUI (nextGUIScreen_);
			Debug.Log ("LoadGUI=" + nextGUIScreen_);
		// Reaching world select, monster top, shop, gacha, gacha web or options starts a fresh
		// history. Update hides the return button for the same set.
		if (nextGUIScreen == "UIWorldSelect"	|| nextGUIScreen == GUI_MONSTER_TOP || nextGUIScreen == "UIShop" || nextGUIScreen == "UIGachaMain" || nextGUIScreen == "UIGachaWeb_New" || nextGUIScreen == "UIOptionTop") {
				beforeGUIScreen = new Stack<string> ();
			}
		}

		screenChangeEffectFlag = effectFlag;
		gui_call_mode = 0;

		GUIManager.BeforeHideGUI (gUIScreen_);
	}

	/// <summary>
	/// A constant so that UpdateKey and AddTutorialComponent can use it as a switch case label.
	/// </summary>
	public const string GUI_MONSTER_TOP = "UIMonsterTop"; 

	/// <summary>
	/// Attaches a tutorial behaviour to the screen's GameObject by type name. During the tutorial
	/// three screens get their own component, a listed set gets none, and any other screen is
	/// logged as an error. Outside it, most screens get GUITutorialExplanation while their client
	/// flag is unset.
	/// </summary>
	private void AddTutorialComponent (GameObject go, string screen)
	{
		if (masterDataManager.Instance.tutorialData.IsTutorial) {
			
			switch (screen) {
			case "UIMonsterInformation":
				go.AddComponent ("GUITutorialMonsterInfoPage");
				break;
			case "UIWorldSelect":
				go.AddComponent ("GUITutorialWorldSelect");
				break;
			case "UIStageSelect":
				go.AddComponent ("GUITutorialStageSelect");
				break;
			case "UIStart":
			case "UIDownload":
			case "UITopTitle":
			case "UIGatchaAnimation":
			case "UIMovie":
			case "UITutorialIntermission":
				break;
			default:
				Debug.LogError ("not tutorial screen:" + screen);
				break;
			}
		} else {
			switch (screen) {
			case "UIGachaMain":
				if (!ClientDataMgr.CheckClientFlag (ClientDataMgr.DATA_ID.TUTORIAL_GACHA)) {
					ClientDataMgr.SetClientFlag (ClientDataMgr.DATA_ID.TUTORIAL_GACHA, true);
				}
				if (!ClientDataMgr.CheckClientFlag (ClientDataMgr.DATA_ID.TUTORIAL_RARE_MONSTER_GET)) {
					ClientDataMgr.SetClientFlag (ClientDataMgr.DATA_ID.TUTORIAL_RARE_MONSTER_GET, true);
				}
				if (!ClientDataMgr.CheckClientFlag (ClientDataMgr.DATA_ID.TUTORIAL_GACHA) || 
					!ClientDataMgr.CheckClientFlag (ClientDataMgr.DATA_ID.TUTORIAL_RARE_MONSTER_GET) ) {
					go.AddComponent ("GUITutorialExplanation");
				}
				else {
				}
				break;
			case "UIGachaResult":
				// Added only when GUIScreenAnimation reports one exists and the TUTORIAL_NIKOTAMA
				// flag is unset.
				if (GUIScreenAnimation.IsNikoExist () && !ClientDataMgr.CheckClientFlag (ClientDataMgr.DATA_ID.TUTORIAL_NIKOTAMA)) {
					go.AddComponent ("GUITutorialExplanation");
				}
				break;
			case "UIMonsterEvolution":
				if (!ClientDataMgr.CheckClientFlag (ClientDataMgr.DATA_ID.TUTORIAL_MONSTEREVOLUTION)) {
					go.AddComponent ("GUITutorialExplanation");
				}
				break;
			case GUI_MONSTER_TOP:
				if (!ClientDataMgr.CheckClientFlag (ClientDataMgr.DATA_ID.TUTORIAL_MONSTERTOP)) {
					go.AddComponent ("GUITutorialExplanation");
				}
				break;
			case "UIMonsterCompositionConfirmation":
				// One component covers both steps. It is added while either the
				// composition-confirmation flag or the skill-mixer flag is unset, checked in that
				// order.
				if (!ClientDataMgr.CheckClientFlag (ClientDataMgr.DATA_ID.TUTORIAL_MONSTERCOMPOSITIONCONFIRMATION)) {
					go.AddComponent ("GUITutorialExplanation");
				}
				else if (!ClientDataMgr.CheckClientFlag (ClientDataMgr.DATA_ID.TUTORIAL_SKILL_MIXER)) {
					go.AddComponent ("GUITutorialExplanation");
				}
				break;
			case "UIMonsterPartyMonsterList":
				if (!ClientDataMgr.CheckClientFlag (ClientDataMgr.DATA_ID.TUTORIAL_PARTY)) {
					go.AddComponent ("GUITutorialExplanation");
				}
				break;
			case "UIMonsterPartyMonsterList_Colosseum":
				break;
			case "UIMShakeTop":
				if (!ClientDataMgr.CheckClientFlag (ClientDataMgr.DATA_ID.TUTORIAL_SHAKE)) {
					go.AddComponent ("GUITutorialExplanation");
				}
				break;
			case "UIShop":
				if (!ClientDataMgr.CheckClientFlag (ClientDataMgr.DATA_ID.TUTORIAL_STAR_PIECE)) {
					go.AddComponent ("GUITutorialExplanation");
				}
				break;
			case "UIFriendList":
				if (!ClientDataMgr.CheckClientFlag (ClientDataMgr.DATA_ID.TUTORIAL_FRIEND)) {
					go.AddComponent ("GUITutorialExplanation");
				}
				break;
			case "UIMonsterAlbum4":
				if (!ClientDataMgr.CheckClientFlag (ClientDataMgr.DATA_ID.TUTORIAL_MONSTER_ALBUM)) {
					go.AddComponent ("GUITutorialExplanation");
				}
				break;
				// 週末クエストはチュートリアルじゃない
			case "UIStageSelectWeek":
				break;
			}
		}
	}
	
	/// <summary>
	/// Extra mode for the next screen, read through GetGUIMode. ReqScreenRaw and DeleteMultiScreen
	/// reset it to 0.
	/// </summary>
	private static int gui_call_mode = 0;
	
	/// <summary>
	/// The mode is set after ReqScreen because ReqScreenRaw sets it back to 0.
	/// </summary>
	public static void ReqScreenWithGUIMode (string screen, int mode)
	{
		ReqScreen(screen, true);
		gui_call_mode = mode;
	}
	
	public static int GetGUIMode ()
	{
		return gui_call_mode;
	}
	
	/// <summary>
	/// Boot entry point. It sets the pending screen without touching the effect flag or GUI mode,
	/// and empties gUIScreen_ so Update shows the screen without hiding or recording anything.
	/// History is reset only when starting at GameFace.
	/// </summary>
	public static void StartupScreen (string screen)
	{
		backMode_ = false;
		requests_ = screen.Split ('/');
		if (requests_.Length > 0) {
			nextGUIScreen_ = screen;
			GUIManager.LoadGUI (nextGUIScreen_);
			gUIScreen_ = string.Empty;
			if (nextGUIScreen == "GameFace") {
				beforeGUIScreen = new Stack<string> ();
			}
		}
	}
	
	/// <summary>
	/// Navigation that leaves no history entry. backMode_ is set after ReqScreen, whose
	/// ReqScreenRaw clears it, so Update does not push the screen being left.
	/// </summary>
	public static void GoScreen (string screen, bool effectFlag = true)
	{
		ReqScreen (screen, effectFlag);
		backMode_ = true;
	}
	
	public static void GoScreenRaw (string screen, bool effectFlag = true)
	{
		ReqScreenRaw (screen, effectFlag);
		backMode_ = true;
	}
	
	/// <summary>
	/// Goes to UIMapSelect. If that screen is on top of the history it is popped, so the history
	/// shrinks by one. With UIShop on top instead, UIShop stays and UIMapSelect is still requested.
	/// </summary>
	public static void GoMapScreen ()
	{
		backMode_ = true;
		if (beforeGUIScreen.Count > 0) {
			string screen = beforeGUIScreen.Pop ();
			if (screen == "UIMapSelect") {
				ReqScreen (screen, true);
			} else {
				beforeGUIScreen.Push (screen);
				ReqScreen ("UIMapSelect", true);
			}
		} else {
			ReqScreen ("UIMapSelect", true);
		}
		// Set again after the request because ReqScreenRaw clears it.
		backMode_ = true;

	}
	
	/// <summary>
	/// Pops history entries down to and including the newest match. Bottom-to-top [A, B, C] with
	/// "B" leaves [A]. A name that is not present empties the history.
	/// </summary>
	public static void DisposeScreen (string screen)
	{
		while (beforeGUIScreen.Count > 0) {
			string s = beforeGUIScreen.Pop ();
			if (s == screen) {
				break;
			}
		}
	}
	
	public static void ClearScreenStack ()
	{
		beforeGUIScreen = new Stack<string> ();
	}

	public static void PushScreenStack (string screenName)
	{
		beforeGUIScreen.Push (screenName);
	}
	
	/// <summary>
	/// Requests the newest history entry without recording the current screen. Pop throws
	/// InvalidOperationException on an empty history.
	/// </summary>
	public static void BackScreen (bool effectFlag = true)
	{
		string screen = beforeGUIScreen.Pop ();
		ReqScreen (screen, effectFlag);
		backMode_ = true;
	}
	
	/// <summary>
	/// Peeks without removing the entry; throws InvalidOperationException on an empty history.
	/// </summary>
	public static string GetBeforeUIName ()
	{
		string s = beforeGUIScreen.Peek ();
		return s;
	}
	
	/// <summary>
	/// Returns to GameFace without recording the current screen.
	/// </summary>
	public static void ExitScreen ()
	{
		ReqScreen ("GameFace", true);
		backMode_ = true;
	}
	
	/// <summary>
	/// Update sets this to false once GameFace is current and to true whenever a switch completes.
	/// </summary>
	private bool gameStart = true;
	
	/// <summary>
	/// Sized by the Num member, so indexes 0 to 3 match Right, Left, Up and Down.
	/// </summary>
	public GameObject[] tUFingerIcon = new GameObject[(int)TUFingerDirection.Num];
	public enum TUFingerDirection : int
	{
		Right = 0,
		Left,
		Up,
		Down,
		Num,
	}

	/// <summary>
	/// Starts covering the current screen: barrier and panel on, title bar pushed back with its
	/// locator hidden, and panel alpha tweened from 0 to 1 in effectColor. The iTween MoveTo on
	/// this object has no position and works as a timer whose onComplete calls FinishOutEffect
	/// after changeTime.
	/// </summary>
	private void StartOutEffect (GUIScreen nowScreen, Color effectColor, ScreenChangeEffect screenOutEffect)
	{
		if (screenDissolveBarrier != null) {
			screenDissolveBarrier.SetActive (true);
		}
		
		if (screenDissolvePanel != null) {
			screenDissolvePanel.SetActive (true);
		}

		if (faceTitleBar != null) {
			Util.SetZ (faceTitleBar.transform, faceTitleBarPosition.z + 10);
			faceGUITitle.HideLocatorFast (true);
		}

		float changeTime;
		if( nowScreen != null && screenOutEffect != ScreenChangeEffect.None ) {
			changeTime = nowScreen.effectOutTime;
		} else {
			// One frame at 30 fps, so a transition with no effect still completes through the same
			// timer callback.
			changeTime = 0.033333f;
		}
		MyTweenUtil.Start (MyTweenUtil.Time (MyTweenUtil.To (MyTweenUtil.From (MyTweenUtil.MyValueTo (screenDissolvePanel, "color"),
	                                                                      new Color (effectColor.r, effectColor.g, effectColor.b, 0)),
	                                                     new Color (effectColor.r, effectColor.g, effectColor.b, 1)),
                                        changeTime));
		
		iTween.MoveTo (base.gameObject, iTween.Hash ("time", changeTime, "onComplete", "FinishOutEffect"));
		
		// The old screen leaves as well over the same time: it moves left by xSize (640), down by
		// ySize (960), or shrinks to zero.
		if (screenOutEffect == ScreenChangeEffect.DissolveHorizontal) {
			Vector3 tPos = nowScreen.transform.position;
			tPos.x -= xSize;
			iTween.MoveTo (nowScreen.gameObject, iTween.Hash ("position", tPos, "time", changeTime, "easeType", "linear" ));
		} else if (screenOutEffect == ScreenChangeEffect.DissolveVertical) {
			Vector3 pos = nowScreen.transform.position;
			pos.y -= ySize;
			iTween.MoveTo (nowScreen.gameObject, iTween.Hash ("position", pos, "time", changeTime, "easeType", "linear" ));
		} else if (screenOutEffect == ScreenChangeEffect.DissolveScale) {
			iTween.ScaleTo (nowScreen.gameObject, iTween.Hash ("scale", new Vector3 (0, 0, 0), "time", changeTime, "easeType", "linear" ));
		}
	}
	
	/// <summary>
	/// Mirror of StartOutEffect for the new screen. Panel alpha goes from 1 to 0 after a 0.16666 s
	/// delay, and the timer tween calls FinishInEffect after the delay plus changeTime.
	/// </summary>
	private void StartInEffect (GUIScreen nowScreen, Color effectColor, ScreenChangeEffect screenInEffect)
	{
		if (screenDissolveBarrier != null) {
			screenDissolveBarrier.SetActive (true);
		}
		
		if (screenDissolvePanel != null) {
			screenDissolvePanel.SetActive (true);
		}

		if (faceTitleBar != null) {
			Util.SetZ (faceTitleBar.transform, faceTitleBarPosition.z + 10);
		}

		float changeTime;
		if( screenInEffect != ScreenChangeEffect.None ) {
			changeTime = nowScreen.effectInTime;
		} else {
			changeTime = 0.033333f;
		}

		MyTweenUtil.Start (MyTweenUtil.Time (MyTweenUtil.Delay (MyTweenUtil.To (MyTweenUtil.From(MyTweenUtil.MyValueTo (screenDissolvePanel, "color"), new Color (effectColor.r, effectColor.g, effectColor.b, 1)),
	                                                                          new Color (effectColor.r, effectColor.g, effectColor.b, 0)),
	                                                                          0.16666f),
                                        changeTime));
		
		iTween.MoveTo (base.gameObject, iTween.Hash ("delay", 0.16666f, "time", changeTime, "onComplete", "FinishInEffect"));
		
		// Horizontal places the screen xSize to the right and slides it back; vertical places it
		// ySize higher and slides it back; scale grows it from zero.
		if (screenInEffect == ScreenChangeEffect.DissolveHorizontal) {
			Vector3 tPos = nowScreen.transform.position;
			Util.SetX (nowScreen.transform, tPos.x + xSize);
			iTween.MoveTo (nowScreen.gameObject, iTween.Hash ("delay", 0.16666f, "position", tPos, "time", changeTime, "easeType", "linear" ));
		} else if (screenInEffect == ScreenChangeEffect.DissolveVertical) {
			Vector3 pos = nowScreen.transform.position;
			Util.SetY (nowScreen.transform, pos.y + ySize);
			iTween.MoveTo (nowScreen.gameObject, iTween.Hash ("position", pos, "time", changeTime, "easeType", "linear" ));
		} else if (screenInEffect == ScreenChangeEffect.DissolveScale) {
			iTween.ScaleFrom (nowScreen.gameObject, iTween.Hash ("scale", new Vector3 (0, 0, 0), "time", changeTime, "easeType", "linear" ));
		}
	}
	
	/// <summary>
	/// True from the start of the out-effect until the old screen is hidden. Update also forces it
	/// true briefly when there is no current screen.
	/// </summary>
	private static bool runingOutEffect_ = false;
	
	private static bool runingInEffect_ = false;
	
	public static bool runingOutEffect {
		get {
			return runingOutEffect_;
		}
	}
	
	public static bool runingInEffect {
		get {
			return runingInEffect_;
		}
	}
	
	/// <summary>
	/// Set by the FinishOutEffect timer callback. Update polls it each frame to carry on the
	/// switch, then resets it.
	/// </summary>
	private bool finishingOutEffect;
	
	private bool finishingInEffect;

	/// <summary>
	/// Design width and height in GUI units, used for slide distances and for the camera fit in
	/// Awake.
	/// </summary>
	public static float xSize = 640f;
	private readonly float ySize = 960f;

	private void FinishOutEffect ()
	{
		finishingOutEffect = true;
	}

	/// <summary>
	/// Ends a transition. It removes any iTween camera fade, turns off the barrier and panel so the
	/// back key works again, and returns the title bar to its saved depth.
	/// </summary>
	private void FinishInEffect ()
	{
		iTween.CameraFadeDestroy ();
		
		if (screenDissolveBarrier != null) {
			screenDissolveBarrier.SetActive (false);
		}
		
		if (screenDissolvePanel != null) {
			screenDissolvePanel.SetActive (false);
		}
		
		if (faceTitleBar != null) {
			Util.SetZ (faceTitleBar.transform, faceTitleBarPosition.z);
		}
		
		runingInEffect_ = false;
		finishingInEffect = true;
	}

	/// <summary>
	/// Picks the shared backdrop from the incoming screen's first path segment. The listed map,
	/// animation and title screens hide both base backgrounds; every other screen turns the first
	/// one on and leaves the second as it was.
	/// </summary>
	private void BackPanelSub ()
	{
		if (nextGUIScreen.Equals ("UIWorldSelect") || nextGUIScreen.Equals ("UIStageSelect")
			|| nextGUIScreen.Equals("UIStageSelectWeek") || nextGUIScreen.Equals("UIStageSelectEvent") || nextGUIScreen.Equals("UIStageSelectEndless")
			|| nextGUIScreen.Equals("UIMyLeagueInfo")
			|| nextGUIScreen.Equals("UIMonsterAlbum3D")
			|| nextGUIScreen.Equals("UIMonsterCompositionAnimation")
			|| nextGUIScreen.Equals("UIMonsterEvolutionAnimation")
			|| nextGUIScreen.Equals("UIMonsterEvolutionAnimation2")
			|| nextGUIScreen.Equals("UIGatchaAnimation")
			|| nextGUIScreen.Equals("UIGatchaRareAnimation")
			|| nextGUIScreen.Equals("UIMonsterEnhanceSSAnimation")
			|| nextGUIScreen.Equals("UIMonsterEvolveSSAnimation")
			|| nextGUIScreen.Equals("UIMonsterUltimateEvolveSSAnimation")
			|| nextGUIScreen.Equals("UIMonsterShakeSSAnimation")
			|| nextGUIScreen.Equals("UIStart")
			|| nextGUIScreen.Equals("UITopTitle")
			|| nextGUIScreen.Equals("UIFennedorLogo")) {
			GUIFace.GetBaseBG ().SetActive (false);
			GUIFace.GetBaseBG2 ().SetActive (false);
			
		} else {
			GUIFace.GetBaseBG ().SetActive (true);
		}
	}
	
	[SerializeField]
	private List<ChangeAtlasTexture> listChangeAtlas;
	private List<int> loadingAtlasIdList;

	//========================================================================
	// テクスチャの切替を行います。
	//
	// 動的に素材を切り替えるためにonGUI中はテクスチャの切り替えを行わない。
	// 今のユニティにはOntextureLoadedイベント検知できないのでGUIFade中に切り替える。
	//========================================================================
	private void AtlasLoad (string loadScene)
	{
		// Collects the positions of entries whose sceneName list contains loadScene. It loads
		// "Atlas/" + loadTextureName only for atlases with no texture yet, so repeated calls or a
		// scene listed twice cause no reload.
		int atlasId = 0;
		loadingAtlasIdList.Clear();
		foreach( ChangeAtlasTexture cat in listChangeAtlas )
		{
			if (null == cat.atlas) {
				Debug.LogError ("Atlas Change Error Not Atlas:" + cat.sceneName);
				continue;
			}

			foreach( string sceneName in cat.sceneName ) {
				if( sceneName == loadScene ) {
					loadingAtlasIdList.Add(atlasId);
				}
			}
			atlasId++;
		}

		foreach ( int id in loadingAtlasIdList ) {
			if( null == listChangeAtlas[id].atlas.texture ) {
				string filename = listChangeAtlas[id].loadTextureName;

				Texture newAtlasTexture = AssetManager.LoadTexture("Atlas/" + filename, 1, 1, TextureFormat.RGBA4444);
				listChangeAtlas[id].atlas.material.mainTexture = newAtlasTexture;
				listChangeAtlas[id].atlas.texture = newAtlasTexture as Texture2D;
				Debug.Log ("LoaAtlasTex:" + filename);
			}
		}
	}
	
	//========================================================================
	// テクスチャを破棄
	//========================================================================
	private void DeleteAtlas ()
	{
		// Clears the texture of every entry not recorded by the last AtlasLoad, leaving the
		// atlases of the scene being loaded in place.
		int atlasId = 0;
		foreach( ChangeAtlasTexture cat in listChangeAtlas )
		{
			if( !loadingAtlasIdList.Contains(atlasId) ) {
				listChangeAtlas[atlasId].atlas.material.mainTexture = null;
				listChangeAtlas[atlasId].atlas.texture = null;
				Debug.Log ("DeleteAtlasTex:" + cat.loadTextureName);
			}
			atlasId++;
		}
	}
		
	/// <summary>
	/// キーの更新
	/// </summary>
	/// <returns>処理を終了する場合は true</returns>
	private bool UpdateKey()
	{
		// Returns true only when the Escape press was consumed, and Update then skips that frame.
		// It returns false when there is no press, the press is blocked, or there is nothing to
		// do.
		if( Input.GetKeyDown(KeyCode.Escape) ) {
			UnityEngine.Debug.Log("game mode:"+GameManager.instance.GameMode);
			// The key is ignored whenever GameManager's mode is anything but _GAME_MODE_NONE.
			if(GameManager.instance.GameMode != GameManager._GAME_MODE._GAME_MODE_NONE) {
				UnityEngine.Debug.Log("game mode:"+GameManager.instance.GameMode);
				return false;
			}


			Debug.Log("push backbutton");

			// A ready pending screen means Update is switching or running an effect, so presses
			// are dropped.
			if( nextGUIScreen_ != null && nextGUIScreen_ != string.Empty && GUIManager.ReadyGUI( nextGUIScreen_ ) ) {
				// 画面切替中の連打は禁止。
				Debug.Log("Block ReadyGUI:"+nextGUIScreen_);
				return false;
			}

			// A visible dialog or overlay barrier, a dissolve, a stage-select mask or the tutorial
			// barrier means something else owns input, and the key is dropped.
			GUIBase commonDialogBarrier = GUIManager.GetGUI("CommonDialogBarrier");
			if( commonDialogBarrier != null && commonDialogBarrier.gameObject.activeSelf ) {
				Debug.Log("Block CommonDialogBarrier");
				return false;
			} else {
				GUIBase listViewDialogBarrier = GUIManager.GetGUI("ListViewDialogBarrier");
				if( listViewDialogBarrier != null && listViewDialogBarrier.gameObject.activeSelf ) {
					Debug.Log("Block ListViewDialogBarrier");
					return false;
				} else {
					if( multiScreenBarrier != null && multiScreenBarrier.activeSelf ) {
						Debug.Log("Block multiScreenBarrier");
						return false;
					} else if( screenDissolveBarrier != null && screenDissolveBarrier.activeSelf ) {
						Debug.Log("Block screenDissolveBarrier");
						return false;
					} else if( GUIScreenStageSelect.instance != null && GUIScreenStageSelect.instance.maskplane.gameObject.activeSelf ) {
						Debug.Log("Block screenDissolveBarrier");
						return false;
					} else if( GUIScreenStageSelectWeek.instance != null && GUIScreenStageSelectWeek.instance.maskplane.gameObject.activeSelf ) {
						Debug.Log("Block screenDissolveBarrier");
						return false;
					} else if( GUIScreenStageSelectEvent.instance != null && GUIScreenStageSelectEvent.instance.maskplane.gameObject.activeSelf ) {
						Debug.Log("Block screenDissolveBarrier");
						return false;
					} else if( GUITutorialBase.instance != null && GUITutorialBase.instance.BarrierActive ) {
						Debug.Log("Block screenDissolveBarrier");
						return false;
					} else if( GUIScreenStageCommon.commonInst != null && !GUIScreenStageCommon.commonInst.CanBackButton() ) {
						Debug.Log("Block StageSelect Event");
						return false;
					}
				}
			}

			if (GUIManager.GetCurrentGUI () == null) {
				Debug.Log ("BackButton NoGUI or Game");
				return false;
			} else {
				// Routes by the current GUI's name. Hub and startup screens ignore the key, title
				// and world select exit through the device controller, and some screens call their
				// own return handler when loaded. The long list shares the indicator's return.
				string name = GUIManager.GetCurrentGUI().name;
				switch(name) {
				case "UIStart":
				case "UIFennedorLogo":
				case "UILoginBonus":
				case "UIDownload":
				case "UIMovie":
				case "UIGachaMain":
				case "UIGachaWeb_New":
				case GUIMain.GUI_MONSTER_TOP:
				case "UIShop":
				case "UIOptionTop":
					Debug.Log("BackButton Nothing:"+name);
					return false;
				case "UITopTitle":
				case "UIWorldSelect":
					Debug.Log("BackButton Top:"+name);
					NpDeviceInfoController.DeviceExit();
					return true;
				case "UIShakeMonsterUserHistoryList":
					Debug.Log("BackButton Custom:"+name);
					GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CANCEL, false, false, 3);
					GUIFaceIndicator.instance.UIReturn();
					return true;
				case "UIFriendSearchResult":
					Debug.Log("BackButton Custom:"+name);
					if (GUIManager.IsLoadedGUI ("UIFriendSearchResult")) {
						GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CANCEL, false, false, 3);
						GUIScreenFriendSearchResult.instance.ButtonBack();
					}
					return true;
				case "UIFriendSearchId":
					Debug.Log("BackButton Custom:"+name);
					if (GUIManager.IsLoadedGUI ("UIFriendSearchId")) {
						GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CANCEL, false, false, 3);
						GUIScreenFriendSearchId.instance.ButtonBack();
					}
					return true;
				case "UIFriendSearchShakeResult":
					Debug.Log("BackButton Custom:"+name);
					if (GUIManager.IsLoadedGUI ("UIFriendSearchShakeResult")) {
						GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CANCEL, false, false, 3);
						GUIScreenFriendSearchShakeResult.instance.ButtonFriendList();
					}
					return true;
				case "UIStageSelect":
					Debug.Log("BackButton Custom:"+name);
					if (GUIManager.IsLoadedGUI ("UIStageSelect")) {
						GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CANCEL, false, false, 3);
						GUIScreenStageSelect.instance.ReturnButton ();
					}
					return true;
				case "UIStageSelectWeek":
					Debug.Log("BackButton Custom:"+name);
					if (GUIManager.IsLoadedGUI ("UIStageSelectWeek")) {
						GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CANCEL, false, false, 3);
						GUIScreenStageSelectWeek.instance.ReturnButton ();
					}
					return true;
				case "UIStageSelectEvent":
					Debug.Log("BackButton Custom:"+name);
					if (GUIManager.IsLoadedGUI ("UIStageSelectEvent")) {
						GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CANCEL, false, false, 3);
						GUIScreenStageSelectEvent.instance.ReturnButton ();
					}
					return true;
				case "UIShakeMonsterInformation":
					if (GUIManager.IsLoadedGUI ("UIShakeMonsterInformation")) {
						GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CANCEL, false, false, 3);
						GUIScreenShakeMonsterInformation.instance.screenReturnBtn ();
					}
					return true;
				case "UIMShakeSelect":
					if (GUIManager.IsLoadedGUI ("UIMShakeSelect")) {
						GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CANCEL, false, false, 3);
						GUIScreenMShakeSelect.instance.UIReturn ();
					}
					return true;
				case "UIMShakeCheck":
					if (GUIManager.IsLoadedGUI ("UIMShakeCheck")) {
						GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CANCEL, false, false, 3);
						GUIScreenMShakeCheck.instance.UIReturn ();
					}
					return true;
				case "UIStageSelectEndless":
					if (GUIManager.IsLoadedGUI ("UIStageSelectEndless")) {
						GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CANCEL, false, false, 3);
						GUIScreenStageSelectEndless.instance.ReturnButton ();
					}
					return true;
				// Consumed with no action, which still makes Update skip the frame.
				case "UIMultiPlay":
					return true;
				case "UIMonsterInformationAlbum":
				case "UIMShakeConfirm":
				case "UIFriendSearch":
				case "UIFriendShake":
				case "UIFriendMessage":
				case "UIGachaResult":
				case "UIGMPresent":
				case "UISettings":
				case "UIPushSettings":
				case "UIHelpTop":
				case "UIUserInfo":
				case "UIRegulation":
				case "UIOther":
				case "UIBattleTop":
				case "UIBattleMatching":
				case "UIBattleMatchingID":
				case "UIBattleMatchingResult":
				case "UIBattleMatchingParty":
				case "UIBattleHistory":
				case "UIBattleRevengeCall":
				case "UIMonsterList":
				case "UIMonsterParty":
				case "UIMonsterPartyMonsterList":
				case "UIMonsterPartyMonsterList_Colosseum":
				case "UIMonsterPartyInformation":
				case "UIMonsterComposition":
				case "UIMonsterCompositionConfirmation":
				case "UIMonsterCompositionList":
				case "UIMonsterEvolution":
				case "UISkillLearn":
				case "UISkillLearnConfirmation":
				case "UIMonsterEvolutionConfirmation":
				case "UIMonsterEvolutionSelectList":
				case "UIMonsterMixture":
				case "UIMonsterTrade":
				case "UIMonsterSell":
				case "UIMonsterSellConfirmation":
				case "GUIGameResult":
				case "UIMonsterShakeUserSelect":
				case "UIMonsterShakeWait":
				case "UIMonsterShakeGetMonster":
				case "UIProfileMonster":
				case "UIUserFave":
					Debug.Log("BackButton Default:"+name);
					GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CANCEL, false, false, 3);
					GUIFaceIndicator.instance.UIReturn();
					return true;
				default:
					// Unlisted names are logged and fall through to return false.
					Debug.LogError("BackButton NotScene:"+name);
					break;
				}
			}
		}

		return false;
	}
	
	private static string connectScreen = string.Empty;
	
	/// <summary>
	/// Each frame handles the back key first, then the transition. With effects off, a ready
	/// pending screen is swapped in one frame. With effects on, the switch waits for
	/// isFadeOutReady, runs the out effect, hides and records the old screen when its timer fires,
	/// then shows the new screen and starts the in effect.
	/// </summary>
	private void Update ()
	{
		if( UpdateKey() ) {
			return;
		}

		gUIScreen__ = gUIScreen_;
		nextGUIScreen__ = nextGUIScreen_;
		
		if (gUIScreen == "GameFace") {
			gameStart = false;
		}
		
		// Loading is asynchronous; nothing happens until GUIManager reports the pending screen
		// ready.
		if (nextGUIScreen_ != null && nextGUIScreen_ != string.Empty && GUIManager.ReadyGUI (nextGUIScreen_)) {
			if (screenChangeEffectFlag == false) {
				screenChangeEffectFlag = true;
				
				if (gUIScreen_ != null && gUIScreen_ != string.Empty) {
					GUIManager.HideGUI (gUIScreen_);
					// Back navigation keeps the old screen out of the history.
					if (!backMode_) {
						beforeGUIScreen.Push (gUIScreen_);
					}
				}
				
				gUIScreen_ = nextGUIScreen_;
				gameStart = true;
				// In multi mode the target is the screen under the overlay, which stayed visible,
				// so only the barrier is turned off.
				if (!multiMode_) {
					if (GUIManager.GetCurrentGUI () != null) {
						AddTutorialComponent (GUIManager.GetCurrentGUI ().gameObject, nextGUIScreen_);
					}
					GUIManager.ShowGUI (nextGUIScreen_);

					GUIManager.UpdateTutorialScreen (nextGUIScreen_);
					
					BackPanelSub ();
					if( nextGUIScreen == "UIWorldSelect"	|| nextGUIScreen == GUI_MONSTER_TOP || nextGUIScreen == "UIShop" || nextGUIScreen == "UIGachaMain" || nextGUIScreen == "UIGachaWeb_New" || nextGUIScreen == "UIOptionTop") {
						GUIFaceIndicator.HideReturnButton ();
					} else {
						GUIFaceIndicator.ShowReturnButton();
					}
				} else {
					multiScreenBarrier.SetActive (false);
				}
				nextGUIScreen_ = string.Empty;
			} else {
				GUIScreen gui = GUIManager.GetGUI (nextGUIScreen_) as GUIScreen;
				GUIScreen nowGui = null;
				// With no current screen (after StartupScreen or AddMultiScreen) there is nothing
				// to cover, so the out stage counts as finished at once.
				if (gUIScreen_ != null && gUIScreen_ != string.Empty) {
					nowGui = GUIManager.GetGUI (gUIScreen_) as GUIScreen;
					if (nowGui != null) {
						// Waits until the current screen reports it can fade. runingOutEffect_
						// stops the effect from starting again on later frames.
						if (!runingOutEffect_ && nowGui.isFadeOutReady) {
							StartOutEffect (nowGui, nowGui.effectOutColor, nowGui.screenOutEffect);
							runingOutEffect_ = true;
							finishingOutEffect = false;
						}
						// FinishOutEffect has fired, so the old screen is hidden under the opaque
						// panel and recorded unless back mode is on.
						if (finishingOutEffect) {
							GUIManager.HideGUI (gUIScreen_);
							if (!backMode_) {
								beforeGUIScreen.Push (gUIScreen_);
							}
					
							runingOutEffect_ = false;
						}
					}
				} else {
					runingOutEffect_ = true;
					finishingOutEffect = true;
				}
				
				if (finishingOutEffect) {
					gameStart = true;
					if (gui != null) {
						if (!multiMode_) {
							if (GUIManager.GetCurrentGUI () != null) {
								AddTutorialComponent (GUIManager.GetCurrentGUI ().gameObject, nextGUIScreen_);
							}
							GUIManager.ShowGUI (nextGUIScreen_);

							GUIManager.UpdateTutorialScreen (nextGUIScreen_);
							
							BackPanelSub ();
							if( nextGUIScreen == "UIWorldSelect"	|| nextGUIScreen == GUI_MONSTER_TOP || nextGUIScreen == "UIShop" || nextGUIScreen == "UIGachaMain" || nextGUIScreen == "UIGachaWeb_New" || nextGUIScreen == "UIOptionTop") {
								GUIFaceIndicator.HideReturnButton ();
							} else {
								GUIFaceIndicator.ShowReturnButton();
							}
						}
						// The in-effect starts from the outgoing screen's colour, so the panel
						// fades out in the tint it faded in with. With no outgoing screen, the new
						// screen's own out colour is used.
						Color effectOutColor = gui.effectOutColor;
						if (nowGui != null) {
							effectOutColor = nowGui.effectOutColor;
						}
						// Multi mode skips the slide or scale but still runs the short panel fade,
						// and turns off the overlay barrier.
						if (multiMode_) {
							StartInEffect (gui, effectOutColor, ScreenChangeEffect.None);
							if (self.multiScreenBarrier != null) {
								multiScreenBarrier.SetActive (false);
							}
						} else {
							StartInEffect (gui, effectOutColor, gui.screenInEffect);
						}
						multiMode_ = false;
						runingInEffect_ = true;
						finishingInEffect = false;
						if( nextGUIScreen == "UIWorldSelect" || nextGUIScreen == GUI_MONSTER_TOP || nextGUIScreen == "UIShop" || nextGUIScreen == "UIGachaMain" || nextGUIScreen == "UIGachaWeb_New" || nextGUIScreen == "UIOptionTop") {
							GUIFaceIndicator.HideReturnButton ();
						} else {
							GUIFaceIndicator.ShowReturnButton();
						}
					}
					// The pending path becomes current and the pending slot is emptied, which lets
					// ReqScreen accept new requests again.
					runingOutEffect_ = false;
					finishingOutEffect = false;
					gUIScreen_ = nextGUIScreen_;
					
					nextGUIScreen_ = string.Empty;
				}
			}
		}
	}
	
//接続してリクエストの場合
	public static void ConnectReqScreen (string screenName, int id, APIAccessParameter param = null, bool isRetry = false)
	{
		connectScreen = screenName;

		APIAgent.Instance.Access( id, self, "ConnectSuccess", "ConnectError", param, isRetry, false );
	}
	
	private void ConnectError ()
	{
	}

	private void ConnectSuccess ()
	{
		ReqScreen (connectScreen, true);
	}
	
	//Resume時
	private void resumeConnectSuccess ()
	{
		// Hides the title, shows FakeDialog, waits 0.35 s, starts loading GameBattle2, then closes
		// the fake dialog.
		StartCoroutine (gotoResumeDungeon ());
	}
	
	IEnumerator gotoResumeDungeon ()
	{
		GUIManager.HideGUI ("UITopTitle");
		ShowCommonDialog (null, "FakeDialog", true);
		yield return new WaitForSeconds(0.35f);
		LoadScene ("GameBattle2");
		if (FakeDialog.s_Instance != null) {
			FakeDialog.s_Instance.ClosePanel (true);
		}
	}
	
	private void resumeConnectError ()
	{
		// Debug.Break pauses the player in the editor and has no effect in builds.
		Debug.Break ();
	}
	
	private void resumeCancelConnectSuccess ()
	{
		// Stored resume data is discarded, then the server call chooses between login bonus and
		// world select.
		GBResume.Clear ();
		ConnectReqScreenWorldSelect ();
	}
	
	private void resumeCancelConnectError ()
	{
		Debug.Break ();
	}

	/// <summary>
	/// Stores a function so the target screen is chosen only when the reply arrives. Success goes
	/// to ConnectReqSuccess, which first offers to resume a saved quest.
	/// </summary>
	public static void ConnectReqScreen (Func<string> screenReq, int id, APIAccessParameter param, bool isRetry = false)
	{
		connectReq = screenReq;
		
		APIAgent.Instance.Access( id, self, "ConnectReqSuccess", "ConnectError", param, isRetry, false );
	}

	public static void ConnectReqScreenWorldSelect ()
	{
		// The target is decided by ConnectReqScreenWorldSelectCallBack once the call succeeds; the
		// call is made with retry set to true.
		GUIMain.ConnectReqScreen (ConnectReqScreenWorldSelectCallBack, 507, null, true);
	}
	
	public static void ReqScreenWorldSelect (bool effectFlag = true)
	{
		// Chooses the same target immediately, with no server call.
		GUIMain.ReqScreen (ConnectReqScreenWorldSelectCallBack(), effectFlag);
	}

	public static string ConnectReqScreenWorldSelectCallBack ()
	{
		// Any pending login bonus item sends the player to UILoginBonus first.
		if (masterDataManager.Instance.userEtcData.loginBonusItems.Length >= 1) {
			return "UILoginBonus";
		} else {
			return "UIWorldSelect";
		}
	}


	/// <summary>
	/// The two resume dialogs call each other. ConnectReqSuccess opens the confirm dialog with
	/// call_rewindw; a result of 1 opens the re-confirm dialog with call_window, and a 1 there
	/// opens the confirm dialog again. Any other result ends the chain without a screen request.
	/// </summary>
	private void call_rewindw(int idx)
	{
		if( idx == 1 ) {
			ShowCommonDialog(call_window, "ResumeQuestReConfirmDialog", true);
		}
	}

	private void call_window(int idx) {
		if( idx == 1 ) {
			ShowCommonDialog(call_rewindw, "ResumeQuestConfirmDialog", true);
		}
	}

	private void ConnectReqSuccess ()
	{
		// Saved resume data takes priority over the stored screen request.
		if (GBResume.ExistsResumeData()) {
			GUIManager.ShowCommonDialog(call_rewindw, true, "ResumeQuestConfirmDialog");
		} else if (connectReq != null) {
			ReqScreen (connectReq (), true);
		}
	}

	public static void FadeWhiteReqScreen(string guiName)
	{
		
		string screenName = guiName;
		// Hands the target to GUIFadeControll and then loads the white fade effect; this method
		// does not call ReqScreen itself.
		GUIFadeControll.SetLoadInfo (null, string.Empty, screenName, string.Empty);
		
		GUIManager.LoadCommonGUI ("Effect/FADE_W");
	}

	private static Func<string> connectReq = null;
	//----------------------------------------------------------------------
	// ガチャのビューページを決定する（0=APP,1=ネイティブ,2=web）
	//----------------------------------------------------------------------
	public static int GachaViewType()
	{
		return masterDataManager.Instance.gachaData.gachaViewType;
	}

	// ガチャ画面へ
	public static void ReqScreenGacha(bool result = false)
	{
		// Only view type 2 uses the web screen; every other type goes to UIGachaMain. The static
		// GUIGachaWeb fields are filled before the request so the screen has them when shown;
		// result true builds the result URL from the latest play id.
		if( GachaViewType() == 2 ) {
			if( result ) {
				GUIGachaWeb.IsResult = true;
				GUIGachaWeb.GachaPlayId = masterDataManager.Instance.gachaData.gachaPlayId;
				GUIGachaWeb.GachaUrl = APIAgent.Instance.GetUrlForGachaResultView( masterDataManager.Instance.gachaData.gachaPlayId );
				ReqScreen("UIGachaWeb_New", true);
			}else {
				GUIGachaWeb.IsResult = false;
				GUIGachaWeb.GachaUrl = APIAgent.Instance.GetUrlForGachaTopView();
				ReqScreen("UIGachaWeb_New", true);
			}
		} else {
			ReqScreen("UIGachaMain", true);
		}
	}

	public static void FadeBlackReqScreen(string guiName)
	{

		string screenName = guiName;
		GUIFadeControll.SetLoadInfo (null, string.Empty, screenName, string.Empty);

		GUIManager.LoadCommonGUI ("Effect/FADE_B");
	}
	
	/// <summary>
	/// Hides the shared background and face UI, then starts an asynchronous level load. No other
	/// GUI teardown happens here.
	/// </summary>
	public static void LoadScene (string sceneName)
	{
		GUIFace.GetBaseBG ().SetActive (false);
		GUIManager.HideGUI("FaceIndicator");
		GUIManager.HideGUI("FaceUI");
		Application.LoadLevelAsync (sceneName);
	}

	
	/// <summary>
	/// Outside the tutorial this goes to the title. Step 0 is requested directly; any later step is
	/// first reported to the server and requested in the success callback. On error the whole
	/// method runs again and reports once more.
	/// </summary>
	public static void NextTutorialScreen ()
	{
		// Saved so that ResetTutorialData can roll back to this step.
		nowStep = masterDataManager.Instance.tutorialData.Step;
		if (!masterDataManager.Instance.tutorialData.IsTutorial) {
			Debug.Log ("toTitle");
			GUIMain.ReqScreen ("UITopTitle", true);
			return;
		}

		if (masterDataManager.Instance.tutorialData.Step == 0) {
			ReqTutorialScreen ();
		} else {
			APIAccessParameter param = new APIAccessParameter ();
			param.m_nTutorialStep = masterDataManager.Instance.tutorialData.Step;

			APIAgent.Instance.Access( APIAccessId.TUTORIAL_SET_STEP, self, "cbSuccessForTutorialStep", "cbErrorForTutorialStep", param, false, false );
		}
	}
	
	private void cbSuccessForTutorialStep ()
	{
		ReqTutorialScreen ();
	}
	
	private void cbErrorForTutorialStep ()
	{
		NextTutorialScreen ();
	}
	
	/// <summary>
	/// Maps the stored step to a screen or scene, then records it in nowStep and increments it, so
	/// each call runs one step. Step 2 plays the first movie and leaves nowStep at 2 and Step at 3.
	/// </summary>
	private static void ReqTutorialScreen ()
	{
		UnityEngine.Debug.Log ("TutorialStep:" + masterDataManager.Instance.tutorialData.Step);
		switch (masterDataManager.Instance.tutorialData.Step) {
		case 0:
			ReqScreen ("UIDownload", true);
			break;
		case 1:
			GUIMain.ReqScreen ("UITopTitle", true);
			break;
		case 2:
			GameSoundManager.Instance.stopBGM ();
			GUIScreenMovie.PlayMovie = "Movie/movieOp1.mp4";
			GUIScreenMovie.BGColor = Color.white;
			// The list is cleared before the three split files are added in order.
			GUIScreenMovie.AssetBundleFileName.Clear ();
			GUIScreenMovie.AssetBundleFileName.Add ("Movie/movieOp1.mp4_0.split");
			GUIScreenMovie.AssetBundleFileName.Add ("Movie/movieOp1.mp4_1.split");
			GUIScreenMovie.AssetBundleFileName.Add ("Movie/movieOp1.mp4_2.split");
			GUIMain.ReqScreen ("UIMovie", true);
			break;
		case 3:
			// Needs a current GUI, which is hidden; unused assets are freed before the battle
			// scene loads in tutorial mode.
			GUIManager.HideGUI (GUIManager.GetCurrentGUI ().name);
			Resources.UnloadUnusedAssets ();
			GameManager.instance.GameMode = GameManager._GAME_MODE._GAME_MODE_TUTORIAL1;
			LoadScene ("GameBattle2");
			break;
		case 4:
			GameSoundManager.Instance.stopBGM ();
			GUIScreenMovie.PlayMovie = "Movie/movieOp2.mp4";
			GUIScreenMovie.BGColor = Color.black;
			GUIScreenMovie.AssetBundleFileName.Clear ();
			GUIScreenMovie.AssetBundleFileName.Add ("Movie/movieOp2.mp4_0.split");
			GUIScreenMovie.AssetBundleFileName.Add ("Movie/movieOp2.mp4_1.split");
			GUIScreenMovie.AssetBundleFileName.Add ("Movie/movieOp2.mp4_2.split");
			GUIMain.ReqScreen ("UIMovie", true);
			break;
		case 8:
			VersionDataMgr.InvalidateAssetBundleVersion ();// クライアントデータのバージョン無効化してダウンロードさせる
			GUIMain.ReqScreen ("UIDownload", true);
			break;
		case 5:
			UnityEngine.Debug.Log ("world");
			GUIMain.ReqScreen ("UIWorldSelect", true);
			break;
		case 6:
			GUIMain.ConnectReqScreenWorldSelect ();
			break;
		// Step 7, negative steps and steps above 8 end up here: they are logged as an error and
		// sent down the normal world-select path.
		default:
			GUIMain.ConnectReqScreenWorldSelect ();
			UnityEngine.Debug.LogError ("TutorialStepError");
			break;
		}
		nowStep = masterDataManager.Instance.tutorialData.Step;
		masterDataManager.Instance.tutorialData.Step++;
	}

	static private GameObject goTutorialBase = null;

	/// <summary>
	/// Loads the TutorialBase GUI with GUIMain's GameObject as the second argument. Skipped while
	/// GUITutorialBase.instance exists or a cached object is already held.
	/// </summary>
	public static void CreateTutorialObject ()
	{
		if (GUITutorialBase.instance != null) {
			return;
		}
		if (null == goTutorialBase) {
			goTutorialBase = GUIManager.LoadCommonGUI ("Tutorial/TutorialBase",Singleton<GUIMain>.Instance.gameObject);
		}
	}

	public static int nowStep = -1;
	/// <summary>
	/// Hides the tutorial's shared parts and, during the tutorial, rolls Step back to the last
	/// requested step so it runs again. After ReqTutorialScreen with Step 4, Step is 5 and nowStep
	/// 4, and this sets Step back to 4.
	/// </summary>
	public static void ResetTutorialData ()
	{
		if (null != GUITutorialBase.instance) {
			GUITutorialBase.instance.HideAllCommonParts();
		}

		if (masterDataManager.Instance.tutorialData.IsTutorial && nowStep != -1) {
			masterDataManager.Instance.tutorialData.Step = nowStep;
		}
	}

	/// <summary>
	/// Destroys the loaded tutorial base and clears the cache so CreateTutorialObject can load it
	/// again.
	/// </summary>
	public static void DeleteTutorialObject ()
	{
		if( null != goTutorialBase ) {
			UnityEngine.Object.Destroy(goTutorialBase);
			goTutorialBase = null;
		}
	}
}
