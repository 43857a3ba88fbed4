/*
 * Multi-view screen that sets up a party view asynchronously, then builds dungeon data from the
 * multiplayer screen's selection and shows the party on the first Update after setup. Awake and
 * ShowGUI both start AsyncInit, which fills viewDic["Party"] and then sets isAsyncInit; Update
 * does nothing until that flag is set. The static instance field lets static handlers such as
 * ChooseFriend reach the live screen. It also opens ranking, help and reward pages in a common web
 * dialog, and stays subscribed to touch start only while enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUIScreenMultiPlayDeckSettings : GUICommonMultiView
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; ChooseFriend dereferences it, so it needs a live
	/// screen.
	/// </summary>
	public static GUIScreenMultiPlayDeckSettings instance;
	/// <summary>
	/// Only the "Party" key is filled here, and every AsyncInit run replaces the whole dictionary.
	/// </summary>
	public Dictionary<string, GameObject> viewDic;
	/// <summary>
	/// Set true when AsyncInit finishes; nothing in this class resets it.
	/// </summary>
	protected bool isAsyncInit;
	
	public float AREA_SCALE = 1;
	public float STAGE_SCALE = 2.4f;
	public float STAGE_MIN = 3;
	public float STAGE_MAX = 1.5f;

	Color newcol = new Color(1,1,1,0);
	int coldir = -1;
	public float mapScale = 1;
	public float icon2maprat = 0.5f;
	

	[SerializeField]
	GameObject	modelsBase;
	[SerializeField]
	private GameObject weekDungeonObj;

	[SerializeField] protected GUIFadeButton allRankButton;
	[SerializeField] protected GUIFadeButton howToPlayButton;

	[SerializeField]	protected GameObject EventFaceModel;
	[SerializeField]	protected GameObject EventFaceMaterialModel;

	GameObject clouds;
	CloudBreakIn cloudscript;
	GameObject effectGO;

	[SerializeField]
	exSprite exspBgMask;

	GameObject MapInfo = null;

	GameObject[] goAreaBounds;
	GameObject goUnlockLabel;
	SsSprite	ssUnlockLabel;

	GUIEffectBillboardGO islandCol;
	int selectedArea = -1;
	Vector2[] areaCenters = new Vector2[3]{new Vector2(200, 10), new Vector2(0, -50), new Vector2(-200, 50)};

	Vector3 islandCamOrigPos;
	Vector3 islandCamOrigRot;

	bool isBonusOK = false;
	bool boundsCheckEnabled;
	float mapPosX, mapMoveW, mapPosY, mapMoveH;
	float sclFrom, sclTo, sclTime, sclTimeAmt, sclDelay;
	Vector3 origMapPos;
	Vector3 mvFrom, mvTo, mvVel, mvToCam, mvFromCam;
	float mvCamTime, mvCamTimeAmt;
	Vector3 mvToModel, mvFromModel, lastModelPos;
	float mvModelTime, mvModelTimeAmt;
	Vector3 origModelPos, mvBackFromDungeon;
	float mvTotal, mvDelay, mvTime, mvTimeAmt;
	float tlTime, tlTimeAmt, tiltTo, tiltFrom, defaultModelTilt;
	Vector3 starStartPos, starEndPos, starStartScale, faceStartPos;

	Rect[] areaBounds;
	
	/// <summary>
	/// Step counter for Update's switch: it starts at 0 and step 0 moves it to 1, so the dungeon
	/// and party setup runs once per instance.
	/// </summary>
	int unlockWork, worldOpenSeq;
	float elap;

	int setDayOfTheWeek = -1;
	int dbgMove;

	float _iconSelPosX;
	float _iconSelPosY;

	public static int dayOfTheWeek = -1;
	
	bool skipssAnime;

	GUIEventDungeonHeader cHeader;
	[SerializeField] private GUIHideObject hideButtonWindow = null;
	[SerializeField] protected GUIEffectBillboardGO col3dButton = null;
	private UserDungeonData DungeonData;
	protected bool isClean = false;


	protected override void Awake()
	{
		base.Awake();
		instance = this;
		// ShowGUI starts this coroutine again, so initialisation can run more than once.
		StartCoroutine(AsyncInit());
	}
	void OnEnable()
	{
		setDelegate();
	}
	void OnDisable()
	{
		deleteDelegate();
	}

	protected void OnDestroy() 
	{
		base.OnDestroy();
		// Removing a handler that is not subscribed does nothing, so this repeat after OnDisable
		// is harmless.
		deleteDelegate();
		
		instance = null;
		
		// Each object is passed to Util.ex2dGoClear only while its reference is still set; CleanUp
		// nulls clouds and cloudscript, so they are skipped here after it runs.
		if(modelsBase != null)
		{
			Util.ex2dGoClear(modelsBase.gameObject);
		}

		if(weekDungeonObj != null)
		{
			Util.ex2dGoClear(weekDungeonObj.gameObject);
		}

		if(allRankButton != null)
		{
			Util.ex2dGoClear(allRankButton.gameObject);
		}

		if(howToPlayButton != null)
		{
			Util.ex2dGoClear(howToPlayButton.gameObject);
		}

		if(EventFaceModel != null)
		{
			Util.ex2dGoClear(EventFaceModel.gameObject);
		}

		if(EventFaceMaterialModel != null)
		{
			Util.ex2dGoClear(EventFaceMaterialModel.gameObject);
		}

		if(clouds != null)
		{
			Util.ex2dGoClear(clouds.gameObject);
		}

		if(cloudscript != null)
		{
			Util.ex2dGoClear(cloudscript.gameObject);
		}

		if(effectGO != null)
		{
			Util.ex2dGoClear(effectGO.gameObject);
		}

		if(exspBgMask != null)
		{
			Util.ex2dGoClear(exspBgMask.gameObject);
		}

		if(MapInfo != null)
		{
			Util.ex2dGoClear(MapInfo.gameObject);
		}
	}

	void setDelegate()
	{
		EasyTouch.On_TouchStart += On_TouchStart;
	}
	void deleteDelegate()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
	}

	void AnimSetPan(Vector3 mTo, float tm, float delay=0)
	{
	}

	void AnimSetCam(Vector3 iCamP, float tm)
	{
	}

	void On_TouchStart(Gesture gesture)
	{
	}
	
	public void MoveBackAfterSelection()
	{
	}
	
	void ScaleMap(float amt)
	{
	}
	
	void Process3DTouch()
	{

	}

	IEnumerator MakeWorldLabel()
	{
		yield return null;
	}

	protected override void Update()
	{
		// Until viewDic is filled, the base update and touch processing are skipped as well.
		if(!isAsyncInit)
		{
			return;
		}
		base.Update();

		Process3DTouch();

		switch(worldOpenSeq)
		{
		case 0:
			// Step 0 wraps the multiplayer screen's master data in UserDungeonData with 0 as the
			// second argument. It stores the result in GUIScreenStageCommon.lastStageData, where
			// code outside this class can read it. It then shows the party and sets its local x to
			// 0.
			WorldDungeonMasterData masterData = UIMultiPlayScreen.instance.GetDungeonData();
			DungeonData = new UserDungeonData(masterData, 0);
			
			GUIScreenStageCommon.lastStageData = DungeonData;

			// Needs the "Party" entry to carry a GUIViewStageParty component; a missing key throws
			// KeyNotFoundException.
			viewDic["Party"].GetComponent<GUIViewStageParty>().ShowParty();

			Util.SetLocalX(viewDic["Party"].transform, 0);
			
			worldOpenSeq++;
			break;
		case 1:
			break;
		case 100:
			break;
		case 101:
			break;
		case 500:
			break;
		case 501:
			break;
		case 502:
			break;
		case 503:
			break;
		}
	}
	
	void StartStageObjects()
	{
		ShowButtons(true);
		FadeIcons(true);
	}
	
	void OnAnimCompleted()
	{
	}

	public override void ShowGUI()
	{
		base.ShowGUI();

		StartCoroutine(AsyncInit());
	}

	private IEnumerator AsyncInit()
	{
		// Setup waits one frame before touching the scene.
		yield return null;

        viewDic = new Dictionary<string, GameObject>();

		// GameObject.Find returns only active objects, so an inactive existing view leads to
		// another copy being loaded under this object.
		var party = GameObject.Find("Stage/Party/View2");
		if(party == null)
		{
			viewDic["Party"] = GUIManager.LoadCommonGUI("Stage/Party/View2", gameObject);
		}
		else
		{
			viewDic["Party"] = party;
		}

		yield return null;
		// Update may use viewDic from here on.
		isAsyncInit = true;
		yield return null;
	}
	
	public override void HideGUI()
	{	
		base.HideGUI();
	}

	public void MoveToDungeon()
	{
	}

	public void OpenWebRank()
	{
		OpenWeb(APIAgent.Instance.GetUrlForEventRanking(), "ランキング一覧");
	}

	public void OpenWebHowTo()
	{
		OpenWeb(APIAgent.Instance.GetUrlForEventHelp(), "イベントの遊び方");
	}

	public void OpenWebReward()
	{
		OpenWeb(APIAgent.Instance.GetUrlForEventReward(), "報酬一覧");
	}
	
	private void OpenWeb(string url, string title)
	{
		// CMDWebWindow is set up through static members, so every value is assigned before the
		// dialog is opened by name.
		CMDWebWindow.SetAlertText(string.Empty);
        CMDWebWindow.SetButtonFonts("閉じる", string.Empty, "CANCEL", string.Empty);
        CMDWebWindow.title = title;
		CMDWebWindow.url = url;
		GUIMain.ShowCommonDialog(null, "CMDWebWindow", true);
	}

	protected void MoveStarToStage(int stix, float t)
	{
	}

	public static void ListStageSelected(int sid, bool isBack, int sidmod)
	{
	}

	public static void ChooseFriend()
	{
		// The party view is hidden only if present, but the transition flag below is set either
		// way.
		if(instance.viewDic.ContainsKey("Party") == true)
		{
			GUIViewStageParty view = instance.viewDic["Party"].GetComponent<GUIViewStageParty>();
			view.HideParty(true, true);
		}

		GUIScreenStageCommon.isInTransition = true;
	}

	public static void partyChosen(int partyid)
	{
		GotoDungeon();
	}

	public static void GotoDungeon()
	{
	}

	void stageConnectSuccess()
	{

	}

	void FinishDownload()
	{
	}

	protected void CleanUp()
	{
		// When isClean is set, nothing is destroyed.
		if(isClean == true)
		{
			return;
		}

		if(clouds != null)
		{
			// The clouds object is destroyed and both references are dropped together, because
			// cloudscript belongs to the destroyed object.
			Destroy(clouds);
			clouds = null;
			cloudscript = null;
		}
	}
	void FadeIcons(bool isIn)
	{
	}

	void FadeShirius(bool isShow)
	{
	}

	public void FinishShiriusMove()
	{

	}

	public void ShowButtons(bool isShow)
	{

	}
	
	public bool CanBackButton()
	{
		return true;
	}
	
	public void ReturnButton()
	{
	}

}
