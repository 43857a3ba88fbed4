/*
 * Runs a single footer bar of face icons that switches between the game's main screens. Awake
 * registers the first instance, walks the child tree to collect the named icons, and hooks each
 * GUICollider's touch-ended event so that it copies its pullDownVal into a shared static. It then
 * shifts the bar down by GUIMain.VerticalSpaceSize and finds the BorderBottom child. The static
 * helpers all go through instance, so they need Awake to have run first. Icon handlers skip
 * screens that are already loaded; the shop, gacha and profile screens are requested only after an
 * APIAgent request calls back a success method by name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GUIFace : GUIBase
{
	/// <summary>
	/// Set by the first GUIFace to run Awake. Every static member reads through this reference.
	/// </summary>
	public static GUIFace instance;
	public static GameObject faceIndicator;

	[SerializeField]
	private FaceIconStartAnimation faceIconStartAnime;

	public FaceType faceType;
	/// <summary>
	/// Filled only in InitChild and only with the five Face0x icon objects; GetIconByName and
	/// SetActiveIcon search this list.
	/// </summary>
	List<GameObject> faceIconList;

	/// <summary>
	/// The local position captured before the downward shift. ShowDefault, ShowLocator and
	/// HideLocator compute their targets from this value, so repeated calls do not stack the
	/// offset.
	/// </summary>
	public Vector3 originalPos;
	/// <summary>
	/// Assigned in Awake when a direct child named BorderBottom exists, and otherwise left null.
	/// </summary>
	private static GameObject borderBottom;

	private BoxCollider borderCollider;

	public GameObject baseBG;
	public GameObject baseBG2;
	[SerializeField]
	GameStringsFont gsfInfoText;

	/// <summary>
	/// Holds the last pull-down value copied from a GUICollider when a touch ends. It starts at -1.
	/// </summary>
	private static int pullDownVal = -1;

	public static GameObject GetBaseBG()
	{
		return instance.baseBG;
	}

	public static GameObject GetBaseBG2()
	{
		return instance.baseBG2;
	}

	public static GameObject GetBorderBottom
	{
		get { return borderBottom; }
	}

	//フッター情報用のテキスト
	public string InfoText
	{
		get { return gsfInfoText.text; }
		set { gsfInfoText.text = value; }
	}

	/// <summary>
	/// Created on the first ShowGUI. Until then HideDrawClip and SetDrawClip do nothing and
	/// GetDrawClip returns null.
	/// </summary>
	GameObject goDWClip = null;
	DrawClip csDWClip = null;

	public static void HideDrawClip()
	{
		if (null != instance.csDWClip)
		{
			// Uses the same parameters that ShowGUI applies when it creates the clip.
			instance.csDWClip.SetUpUDRLParam(DrawClip.STATE.CLIP_DW, -4000.0f, 1.0f, 20.0f);
		}
	}

	public static void SetDrawClip(float ypos, float zpos, float zsize = 20.0f)
	{
		if (null != instance.csDWClip)
		{
			// The clip is placed one unit further along z than the given zpos. zsize defaults to
			// 20, the same value HideDrawClip uses.
			instance.csDWClip.SetUpUDRLParam(DrawClip.STATE.CLIP_DW, ypos, zpos + 1f, zsize);
		}
	}

	public static DrawClip GetDrawClip()
	{
		return instance.csDWClip;
	}

	public virtual void Awake()
	{

		// A later GUIFace returns here and skips all setup, including creating faceIconList.
		if (null != GUIFace.instance)
			return;

		GUIFace.instance = this;

		faceIconList = new List<GameObject>();

		// InitChild recurses, so icons and colliders anywhere below this object are processed.
		foreach (Transform child in transform) {
			InitChild (child);
		}
		// The position is copied before the shift. For example, with y = 0 and VerticalSpaceSize =
		// 40, the bar moves to y = -40 while originalPos keeps y = 0.
		originalPos = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, this.transform.localPosition.z);
		//鍵情報追加によりずらす
		Vector3 addPos = new Vector3(0.0f,-GUIMain.VerticalSpaceSize, 0.0f);
		this.transform.localPosition = originalPos + addPos;

		// Only direct children are checked here, unlike the recursive InitChild pass.
		foreach (Transform child in transform) {
			if (child.name == "BorderBottom") {
				borderBottom = child.gameObject;
				borderCollider = borderBottom.GetComponent<BoxCollider>();
			}
		}
	}

	protected override void Start ()
	{
		base.Start();
	}

	/// <summary>
	/// Sets the BorderBottom collider height for the named screen and keeps its x. Names not listed
	/// get 135, the same height as UIMenu. UIMonsterAlbum4 adds twice the vertical space; with a
	/// value of 40 that gives 400. Nothing happens if no BorderBottom collider was found. The
	/// Vector2 round trip keeps x and y and sets z to 0.
	/// </summary>
	public static void AdjustBorderBottomY(string uiName) {
		if (instance.borderCollider != null) {
			Vector2 resizeVector2 = new Vector2 (0, 0);
			resizeVector2 = instance.borderCollider.size;
			if (uiName == "UIMenu") {
				resizeVector2.y = 135f;
			} else if (uiName == "UIMonsterList") {
				resizeVector2.y = 230f;
			} else if (uiName == "UIMonsterPartyMonsterList") {
				resizeVector2.y = 230f;
			} else if (uiName == "UIMonsterPartyMonsterList_Colosseum") {
				resizeVector2.y = 130f;
			} else if (uiName == "UIMonsterComposition") {
				resizeVector2.y = 230f;
			} else if (uiName == "UIMonsterAlbum4") {
				resizeVector2.y = 320 + GUIMain.VerticalSpaceSize * 2;
			} else if (uiName == "UIMonsterAlbumReward") {
				resizeVector2.y = 240f;
			} else if (uiName == "UIMonsterSell") {
				resizeVector2.y = 230f;
			} else if (uiName == "UIMonsterEvolution") {
				resizeVector2.y = 230f;
			} else if (uiName == "UIMonsterEvolutionSelectList") {
				resizeVector2.y = 230f;
			} else if (uiName == "UISkillLearn") {
				resizeVector2.y = 320f;
			} else if (uiName == "UIMonsterCompositionList") {
				resizeVector2.y = 230f;
			} else if (uiName == "UIMyColosseumSelect") {
				resizeVector2.y = 320f;
			} else if (uiName == "UIMShakeSelect"){
				resizeVector2.y = 4f;
			} else if (uiName == "UIMShakeHistory"){
				resizeVector2.y = 4f;
			} else if (uiName == "UIMonsterMixture"){
				resizeVector2.y = 320f;
			} else if (uiName == "UIFriendSendMessage") {
                resizeVector2.y = 730f;
            } else if (uiName == "UIInformation") {
				resizeVector2.y = 250f;
			} else if (uiName == "UIProfile" || uiName == "UIProfileOther"){
				resizeVector2.y = 150f;
			} else if (uiName == "UIProfileMonster") {
                resizeVector2.y = 210f;
            } else if (uiName == "UIComment") {
				resizeVector2.y = 450;
			} else if (uiName == "UICommentOther") {
				resizeVector2.y = 450f;
			} else if (uiName == "UIUserFave") {
				resizeVector2.y = 210f;
			} else if (uiName == "UIFriendList") {
				resizeVector2.y = 220f;
			} else if (uiName == "UIPresentBoxList") {
				resizeVector2.y = 210f;
			} else if (uiName == "UIStageSelect"){
				resizeVector2.y = 490f;
			} else if (uiName == "UIStageSelectWeek"){
				resizeVector2.y = 490f;
			} else if (uiName == "UIStageSelectEvent") {
				resizeVector2.y = 490f;
			} else if (uiName == "UIStageSelectEndless") {
				resizeVector2.y = 490f;
			} else if (uiName == "UIFriendSearchResult") {
				resizeVector2.y = 200f;
			} else if (uiName == "UISkillMixer") {
				resizeVector2.y = 200f;
			} else if (uiName == "UIColosseumTop") {
				resizeVector2.y = 1000f;
			} else {
				resizeVector2.y = 135f;
			}

			instance.borderCollider.size = resizeVector2;
		}
	}


	/// <summary>
	/// Processes the subtree depth-first, children before the parent. The FaceLocator object itself
	/// returns early, but its children have already been handled. Each call subscribes another
	/// touch-ended handler to every collider it visits.
	/// </summary>
	public virtual  void InitChild(Transform tran)
	{
		foreach (Transform child in tran) {
			InitChild (child);
		}

		if (tran.name == "FaceLocator")
		{
			return;
		}
		//add icon
		if ("Face00UIWorld" == tran.name ||
			"Face01UIMonster" == tran.name ||
			"Face02UIShop" == tran.name ||
			"Face03UIGacha" == tran.name ||
			"Face05UIOption" == tran.name) {
			 faceIconList.Add(tran.gameObject);
		}

		GUICollider col = tran.gameObject.GetComponent<GUICollider>();
		if(null != col)
		{
			// On touch end, the collider's value is copied into the static when it is non-negative
			// or when flag is set, and the collider's own value is then reset to -1. A flagged
			// touch with a value of -1 therefore writes -1.
			col.onTouchEnded += (touch,pos,flag)=>{
				if( col.pullDownVal >= 0 || flag ){
					pullDownVal = col.pullDownVal;
					col.pullDownVal = -1;
				}
			};
		}
	}

	public static GameObject GetIconByNameS(string name)
	{
		return instance.GetIconByName(name);
	}

	/// <summary>
	/// A linear search that returns the first icon with the exact name, or null if none matches.
	/// </summary>
	public GameObject GetIconByName(string name)
	{
		foreach (GameObject icon in faceIconList) {
			if(icon.name == name){
				return icon;
			}
		}
		return null;
	}
    /// <summary>
    /// Shows the matching icon as pushed and all others as unpushed, so an unknown name unpushes
    /// every icon. Each icon must carry both FaceActiveIcon and exSprite components.
    /// </summary>
    private void SetActiveIcon(string objName)
    {
        foreach (GameObject icon in faceIconList) {
            if(objName == icon.name){
                icon.GetComponent<FaceActiveIcon>().SetPushIcon(icon.GetComponent<exSprite>());
            }
            else{
                icon.GetComponent<FaceActiveIcon>().SetUnPushIcon(icon.GetComponent<exSprite>());
            }
        }

    }

	//ワールド画面のデバックボタンなどの操作を無効にする
	//基本的にワールド画面でGUIFaceにフォーカスを当てた時に使用する
	private void SetWorldDisableControl(bool InDisableFlag)
	{
		// Returns quietly when the world select screen is not loaded, the WorldSelectMain object
		// is not found, or its component is missing.
		if (false == GUIManager.IsLoadedGUI("UIWorldSelect"))
		{
			return;
		}
		GameObject MainObj = GameObject.Find ("WorldSelectMain");
		if (null == MainObj)
		{
			return;
		}
		WorldSelectMain WSMain = MainObj.GetComponent<WorldSelectMain> ();
		if (null == WSMain)
		{
			return;
		}
		WSMain.SetDisableControl (InDisableFlag);
	}


	private void UIWorld()
	{
		// Returning to the world does not call SetWorldDisableControl. It hides the web view, if
		// one exists, before requesting the screen.
		if (false == GUIManager.IsLoadedGUI("UIWorldSelect"))
		{
			SetActiveIcon("Face00UIWorld");
			//npwebview終了
			if(NpWebViewController.IsInitialized())	NpWebViewController.IsHiddenWebView(true);
			GUIMain.ConnectReqScreenWorldSelect();

		}
	}

    public void UIMonster()
    {
                Debug.Log( "call UIMonsterTop()");
		if(false == GUIManager.IsLoadedGUI("UIMonsterTop"))
        {
			SetWorldDisableControl(true);
            SetActiveIcon("Face01UIMonster");
            GUIMain.ReqScreen("UIMonsterTop", true);
		}
    }

    public void UIShop()
	{
		Debug.Log( "call UIShop" );
		if(false == GUIManager.IsLoadedGUI("UIShop"))
        {
			// The tutorial flag is saved before the request. The icon and the screen change only
			// in shopGetListSuccess, and on error, shopGetListError re-enables world controls and
			// restores the web view.
			ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_FIRST_SALE, true);
			ClientDataMgr.SaveAll();
			SetWorldDisableControl(true);
			if(NpWebViewController.IsInitialized()) NpWebViewController.IsHiddenWebView(true);
			requestShopGetList();
		}
	}

	public void UIGacha()
	{
		Debug.Log( "call UIGacha()" );
        // Does nothing if either gacha screen is already loaded.
        if (false == GUIManager.IsLoadedGUI("UIGachaMain") && false == GUIManager.IsLoadedGUI("UIGachaWeb_New"))
        {
			ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.NEW_GACHA, true);
			ClientDataMgr.SaveAll();
			SetWorldDisableControl(true);
            requestGachaGetList();
		}
	}

	void UIOption()
	{
		Debug.Log( "call UIOption()" );
		if(false == GUIManager.IsLoadedGUI("UIOptionTop"))
        {
			SetWorldDisableControl(true);
            SetActiveIcon("Face05UIOption");
            GUIMain.ReqScreen("UIOptionTop", true);
		}
	}

    /// <summary>
    /// Resets the bar to its shifted resting position before replaying the start animation from the
    /// beginning.
    /// </summary>
    public void ShowFaceAnimation()
    {
            ShowDefault();
            faceIconStartAnime.ReSet();
            faceIconStartAnime.Play();
    }

    public void ShowDefault()
    {
        // Stops any running iTween and removes the component, so that it cannot move the bar again
        // after the reset below.
        iTween itTween = instance.gameObject.GetComponent<iTween>();

        if (null != itTween)
        {
            iTween.Stop(instance.gameObject);
            UnityEngine.Object.DestroyObject(itTween);
        }

		//ツールバー分
		Vector3 addPos = new Vector3(0.0f,-GUIMain.VerticalSpaceSize, 0.0f);
        this.gameObject.transform.localPosition = originalPos + addPos;
    }

	/*
	 * GUI表示
	 */
	public override void ShowGUI()
	{
        Debug.Log("showgui_face");
		base.ShowGUI();

		// Only the colliders one level below FaceLocator are shown; deeper descendants are not
		// visited here.
		foreach (Transform tran in transform) {
			if(tran.name == "FaceLocator")
			{
				foreach (Transform iconTran in tran) {
					GUICollider col = iconTran.gameObject.GetComponent<GUICollider>();
					if(null != col)
					{
						col.ShowGUI();
					}
				}
			}
		}
		//下キーインフォメーション用
		if(null == goDWClip)
		{
			// If loading fails, goDWClip stays null and the next ShowGUI tries again.
			goDWClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip",this.gameObject);
			if(null != goDWClip)
			{
				csDWClip = goDWClip.GetComponent<DrawClip>();
				if(null != csDWClip)csDWClip.SetUpUDRLParam(DrawClip.STATE.CLIP_DW,-4000.0f,1.0f,20.0f);

			}
		}


        switch (faceType)
            {
                case FaceType.Default:
                    ShowDefault();
                break;

                case FaceType.Insert:
                ShowFaceAnimation();
                break;

                case FaceType.Outside:
                // Moves the bar to x = 10000 and keeps its y and z.
                this.gameObject.transform.localPosition = new Vector3(10000, this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);
                break;
            }
       }

	/*
	 * GUI非表示
	 */
	public override void HideGUI()
	{
		base.HideGUI();

		// Mirrors ShowGUI, hiding the same one-level set of FaceLocator colliders.
		foreach (Transform tran in transform) {
			if(tran.name == "FaceLocator")
			{
				foreach (Transform iconTran in tran) {
					GUICollider col = iconTran.gameObject.GetComponent<GUICollider>();
					if(null != col)
					{
						col.HideGUI();
					}
				}
			}
		}
	}

	/*
	 * GUI表示
	 * @param tm 表示するGUIのcollider
	 */
	public void ShowGUI(Transform tm)
	{
		if( null == tm ){ return; }
	}

	/*
	 * GUI非表示
	 * @param tm 表示するGUIのcollider
	 */
	public void HideGUI(Transform tm)
	{
		if( null == tm ){ return; }
	}

    /// <summary>
    /// With anime, the bar springs back over 0.5 s to its shifted y. Without anime, it is only
    /// activated and its position is left as it is.
    /// </summary>
    public static void ShowLocator(bool anime = false)
    {
        iTween itTween = instance.gameObject.GetComponent<iTween>();
        if (null != itTween)
        {
            iTween.Stop(instance.gameObject);
            UnityEngine.Object.DestroyObject(itTween);
        }
        instance.gameObject.SetActive(true);
        if (anime)
        {
			Vector3 addPos = new Vector3(0.0f,-GUIMain.VerticalSpaceSize, 0.0f);
            iTween.MoveTo(instance.gameObject, iTween.Hash("y", (instance.originalPos + addPos).y, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.spring));
        }
    }

    /// <summary>
    /// With anime, the bar slides to 200 below its shifted y and stays active. Without anime, it is
    /// deactivated at once.
    /// </summary>
    public static void HideLocator(bool anime = false)
    {
        iTween itTween = instance.gameObject.GetComponent<iTween>();

        if (null != itTween)
        {
            iTween.Stop(instance.gameObject);
            UnityEngine.Object.DestroyObject(itTween);
        }

        if (anime)
        {
			Vector3 addPos = new Vector3(0.0f,-GUIMain.VerticalSpaceSize, 0.0f);
            iTween.MoveTo(instance.gameObject, iTween.Hash("y", (instance.originalPos + addPos).y - 200 , "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.spring));
        }
        else
        {
            instance.gameObject.SetActive(false);
        }
    }

	private void requestShopGetList()
	{
		// Callbacks are passed as method-name strings, so renaming shopGetListSuccess or
		// shopGetListError breaks this request.
		APIAgent.Instance.Access(1700, this, "shopGetListSuccess", "shopGetListError",null,false,false);
	}

	private void shopGetListSuccess()
	{
		SetActiveIcon("Face02UIShop");
		GUIMain.ReqScreen("UIShop", true);
	}

	private void shopGetListError(UnityEngine.Object obj)
	{
		SetWorldDisableControl(false);
		if(NpWebViewController.IsInitialized())
		{
			NpWebViewController.IsHiddenWebView(false);
			NpWebViewController.ReLoadWebView();
		}
	}

	private void requestGachaGetList()
	{
		// When isOnline is false, the request is sent with FinishGachaDownload as its success
		// callback. When it is true, FinishGachaDownload runs directly.
		if(!APIAgent.Instance.isOnline) {
			APIAgent.Instance.Access(APIAccessId.GACHA_GET_LIST, this, "FinishGachaDownload", "gachaGetListError",null,false,false);
		} else {
			FinishGachaDownload();
		}
	}

	private void gachaGetListSuccess()
	{
		// Shows FakeDialog while the three gacha bundles download, then calls FinishGachaDownload
		// by name once they finish.
		GUIMain.ShowCommonDialog(null, "FakeDialog", true);
		Debug.Log("***********************************");
		List<string> AssetBundleNameList = new List<string>();
		AssetBundleNameList.Add("Images/GachaType/GachaType_normal.unity3d");
		AssetBundleNameList.Add("Images/GachaType/GachaType_rare.unity3d");
		AssetBundleNameList.Add("Images/GachaType/GachaType_tickets.unity3d");
		masterDataManager.Instance.AssetBundleDownloadForSeparete(AssetBundleNameList, this.gameObject, "FinishGachaDownload");
	}

	void FinishGachaDownload() {
		// The FakeDialog check lets this method run both after a download and straight from
		// requestGachaGetList.
		if( FakeDialog.s_Instance != null ) FakeDialog.s_Instance.ClosePanel(true);
		
		SetActiveIcon("Face03UIGacha");
		baseBG.SetActive(true);
		GUIMain.ReqScreenGacha(false);
	}

	private void gachaGetListError(UnityEngine.Object obj)
	{
		SetWorldDisableControl(false);
	}

    public void requestProfileData()
    {
		APIAgent.Instance.Access(APIAccessId.PROFILE_GET_TOP, this, "profileSuccess", "profileError",null,false,false);
	}

	private void profileSuccess()
	{
        baseBG.SetActive(true);
		GUIMain.ReqScreen("UIProfile", true);
	}

	private void profileError(UnityEngine.Object obj)
	{
	}

	/// <summary>
	/// The static flag is set before the request so that otherProfileSuccess can read it when the
	/// response arrives.
	/// </summary>
	public void RequestOtherProfileData(int sProfileId, bool bIsFromUserFave = false)
	{
		APIAccessParameter _parameter = new APIAccessParameter();
        _parameter.m_nProfileTargetUserId = sProfileId;
		GUIScreenProfile.s_isScreenFromUserfave = bIsFromUserFave;
		APIAgent.Instance.Access(APIAccessId.PROFILE_GET_DETAIL, this, "otherProfileSuccess", "otherProfileError",_parameter,false,false);
	}


    public void otherProfileSuccess()
	{
        // The ToProfile flag is only ever set to true here and is not cleared in this method.
        if(GUIScreenProfile.s_isScreenFromUserfave)
        {
            GUIScreenProfile.s_isScreenFromUserfaveToProfile = true;
        }
        GUIMain.ReqScreen("UIProfileOther", true);
	}

	public void otherProfileError()
    {
        
	}

    /// <summary>
    /// Sends the same access id as requestShopGetList, but this path does not touch world controls,
    /// and on success it also activates baseBG.
    /// </summary>
    public void requestShopData()
    {
		APIAgent.Instance.Access(1700, this, "shopSuccess", "shopError",null,false,false);
	}

	private void shopSuccess()
	{
		SetActiveIcon("Face02UIShop");
		baseBG.SetActive(true);
		GUIMain.ReqScreen("UIShop", true);
	}

	private void shopError()
	{
	}

	public void footerInfoReset()
	{
		// Needs a ScrollStringsFont on the same object as gsfInfoText.
		gsfInfoText.GetComponent<ScrollStringsFont>().ReStart();
	}
}
