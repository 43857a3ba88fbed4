/*
 * Shows the player's profile play data: puzzle rank icon, quest counts, endless floor, raid count,
 * level and experience gauge, and colosseum ranks. Awake caches the profile data in a static
 * field, creates two clip objects, finds the header widgets and fills them through
 * UpdateComponent. ShowGUI then builds the list view and select panel, and SetTab places the clips
 * and builds the list from the same profile data. ShowRankGUI and HideFriendGUI scale the view in
 * and out with iTween, ending in FinishShow or FinishHide. OnDestroy clears both static fields.
 */
using UnityEngine;
using System.Collections;

public class GUIScreenPlaydata : GUICommonMultiView
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy. SetTab and UpdateComponent read it, so they only work
    /// while this view exists.
    /// </summary>
    private static ProfileData s_ProfileData;

    /// <summary>
    /// Gauge x range. 489 − 66.5 = 422.5, the span UpdateComponent multiplies by the fill ratio.
    /// </summary>
    public const float GAUGE_X_MIN = 66.5f;
    public const float GAUGE_X_MAX = 489f;
    
    public static GUIScreenPlaydata instance;

    public static int startTab = 1; // 0だと「情報」がアクティブにならないので、仮置き
    
    private int         tabId = 1;
    
    private GUISelectPanelPlaydata selectPanel;
    
    
    private float offsetZ = -150f;
    
    /// <summary>
    /// Near-zero scale used as the collapsed start of the show tween and the end of the hide tween.
    /// </summary>
    private Vector3 mockDialogOffset = new Vector3(0.01f, 0.01f, 1f);

    private GameObject rankIcon;
    
    private GameStringsFont V_CLEAR;
    private GameStringsFont V_STAR;
    private GameStringsFont V_FLOOR;
    private GameStringsFont V_RAID;
    
    // クリップ
    private GameObject goUPClip;
    private DrawClip csUPClip;
    private GameObject goDWClip;
    private DrawClip csDWClip;
    
    // 現在のLv経験値ゲージ
    private GameObject	m_pGaugeDrawClip;

    // Lv ステータス
    private GameStringsFont         V_LEVEL;
    private GameStringsFont         V_LEVEL_LEFT;
    
    // 闘技場
    private GameObject                  m_ColosseumOpen;
    private GameObject                  m_ColosseumClose;
    private GameStringsFont             m_ColosseumCurrentRank;
    private GameStringsFont             m_ColosseumPrevRank;
    
    private void Awake()
    {
        // Set before base.Awake runs so the static instance is available during the rest of
        // initialization.
        instance = this;
        base.Awake();
        
        s_ProfileData = masterDataManager.Instance.profileData;
        
        Util.SetLocalZ(transform, -200f); // なんで -200になっているのだろうか

        // Both clips come from one prefab, and the "UP"/"DW" suffixes keep their names apart.
        goUPClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip" , gameObject);
        csUPClip = goUPClip.GetComponent<DrawClip>();
        goUPClip.name += "UP";
        
        goDWClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip" , gameObject);
        csDWClip = goDWClip.GetComponent<DrawClip>();
        goDWClip.name += "DW";
        
        // Only direct children named RootHeader are searched. Without one, every widget field
        // stays null and the null checks in UpdateComponent skip them.
        foreach(Transform child in transform){
            if( child.name == "RootHeader" ){
                // ゲージ
                m_pGaugeDrawClip	= child.FindChild("GAUGE_DRAWCLIP").gameObject;

                // Lv ステータス
                V_LEVEL         = child.FindChild("V_LEVEL").GetComponent<GameStringsFont>();
                V_LEVEL_LEFT    = child.FindChild("V_LEVEL_LEFT").GetComponent<GameStringsFont>();
            
                // 以下は新 プレイデータ
                GameObject go;
                
                go= child.FindChild("PLAYDATA/Under_01/Rank/Technique").gameObject;
                rankIcon = go;
                
                Transform tfPlaydata= child.FindChild("PLAYDATA");
                V_CLEAR = tfPlaydata.FindChild("Under_01/QuestClear/V_CLEAR").GetComponent<GameStringsFont>();
                V_STAR  = tfPlaydata.FindChild("Under_01/QuestStar/V_STAR").GetComponent<GameStringsFont>();
                V_FLOOR = tfPlaydata.FindChild("Under_02/Zekkai/V_FLOOR").GetComponent<GameStringsFont>();
                V_RAID  = tfPlaydata.FindChild("Under_02/Zekkai/V_RAID").GetComponent<GameStringsFont>();
                
                // 闘技場
                m_ColosseumOpen         = tfPlaydata.FindChild("Under_02/ColosseumOpen").gameObject;
                m_ColosseumClose        = tfPlaydata.FindChild("Under_02/ColosseumClose").gameObject;
                m_ColosseumCurrentRank  = tfPlaydata.FindChild("Under_02/ColosseumOpen/TextNowRanking").GetComponent<GameStringsFont>();
                m_ColosseumPrevRank     = tfPlaydata.FindChild("Under_02/ColosseumOpen/TextBeforeRanking").GetComponent<GameStringsFont>();
            }
        }

        UpdateComponent();
    }
    
    private void OnDestroy()
    {
        base.OnDestroy();
        
        s_ProfileData = null;
        instance = null;
    }   

    //タブ、リストビューの作成
    private void SetCommonUI(){
        Debug.Log("Ranking SetCommonUI");
        
        // The list-parts prefab supplies the "ListPart" child that the select panel uses as its
        // item template.
        GameObject objListView = GUIManager.LoadCommonGUI("Profile/PlaydataListParts", gameObject);

        GameObject obj = GUIManager.LoadCommonGUI("Profile/SelectListPanel_Playdata", gameObject);
        selectPanel = obj.GetComponent<GUISelectPanelPlaydata>();
        selectPanel.SetParentListView2(transform.gameObject);
        
        Util.SetLocalZ(selectPanel.transform, -12f);
        
        foreach(Transform child in objListView.transform) {
            if(child.gameObject.name == "ListPart") {
                obj.GetComponent<GUISelectPanelPlaydata>().selectParts = child.gameObject;
            }
        }
        
        //マルチリストビューにオブジェクトを設定
        multilistViewObject[0] = obj;
    }
    
    //タブ切り替え
    private void SetTab(){
        // Sets the upper and lower clip regions, puts both at z −9, then moves them outward by
        // GUIMain.VerticalSpaceSize.
        csUPClip.SetUpUDRLParam(DrawClip.STATE.CLIP_UP, 10f, -4f, 20f); // この値はゲームの進行に合わせて変更する必要がある
        csDWClip.SetUpUDRLParam(DrawClip.STATE.CLIP_DW, -345f, -4f, 20f);
        
        Util.SetLocalZ(csUPClip.transform, -9f);
        Util.SetLocalZ(csDWClip.transform, -9f);
        
        csUPClip.transform.localPosition = new Vector3(csUPClip.transform.localPosition.x, csUPClip.transform.localPosition.y + GUIMain.VerticalSpaceSize, csUPClip.transform.localPosition.z);
        csDWClip.transform.localPosition = new Vector3(csDWClip.transform.localPosition.x, csDWClip.transform.localPosition.y - GUIMain.VerticalSpaceSize, csDWClip.transform.localPosition.z);

        // Requests a fresh layout position, then rebuilds every list entry from the cached profile
        // data.
        selectPanel.initLocation = true;
        selectPanel.AllBuild(s_ProfileData);
    }

    //分割描画されている、プレイデータを更新する。
    private void UpdateComponent(){
	ProfilePlayData  playData = s_ProfileData.playData;
        
	//パズルランク
	if(rankIcon != null) {
            // The texture index is the technique value minus one, so technique 3 loads
            // "Images/PuzzleTechnique/Rank_2_Dither".
            string texPath = string.Format("Images/PuzzleTechnique/Rank_{0:0}_Dither", playData.PuzzleTechnique - 1);
            Texture rankIconTex = AssetManager.LoadTexture(texPath, 1, 1, TextureFormat.RGBA4444, false, false);
            
            // A missing texture ends the method here, so counts, level, gauge and colosseum fields
            // keep their previous text.
            if(null == rankIconTex)
            {
                Debug.Log("--[TORTADOR] GUIListPartsPlaydata::nullTexture =" + texPath);
                return;
            }
            
            rankIcon.renderer.material.mainTexture = rankIconTex;
        }
        
	//クリアしたクエスト数
	if(V_CLEAR != null) { 
            V_CLEAR.text = playData.QuestClearNum.ToString();
        }
        
	//クリアしたステージのスター数の合計
	if(V_STAR != null) {
            V_STAR.text = playData.QuestStarNum.ToString();
        }
        
	//無限回廊
	if(V_FLOOR != null) {
            V_FLOOR.text = playData.EndlessMaxFloor.ToString() + "階";
        }
        
	//討伐レイドボスの種類の合計
	if(V_RAID != null) {
            V_RAID.text = playData.AdventDefeatNum.ToString() + "種";
        }
        
        ///////////////////////////////////////////////////////////////////
	////UI 10 レベル,ゲージ,文字
        /////////////////////////////////////////////////////////////////
        if(V_LEVEL != null)
        {
            V_LEVEL.text = playData.Level.ToString();
	}

	if(V_LEVEL_LEFT != null)
	{
	    V_LEVEL_LEFT.text = playData.ExpNeedForNext.ToString();
	}
	
        // ゲージﾒｰﾀ
	float fParam  = 0f;
	
	// 除算
	if (playData.ExpBarBaseValue > 0)
	{
	    fParam  = ((float)playData.ExpBarValue) / ((float)playData.ExpBarBaseValue);
	}
	
	// fu ゲージ
	if( m_pGaugeDrawClip != null ){
	    // With 50 of 200 experience the ratio is 0.25, so the scale is 105.625 and x becomes 66.5
	    // + 105.625 = 172.125.
	    float fScale    = fParam * ( 422.5f );
	    Vector3 p       = m_pGaugeDrawClip.transform.localPosition;
	    
	    p.x    = GAUGE_X_MIN + fScale;
	
	    m_pGaugeDrawClip.transform.localPosition    = p;
	}
        
        //  -- it 闘技場
            ProfilePlayDataLeague info = playData.League;
            
            // When the colosseum is released, the close object is hidden and both ranks are
            // filled. A status other than ENTRY shows a dash, and a rank of −1 or lower shows the
            // out-of-ranking text. When it is not released, the open object is hidden instead.
            if(info.IsReleased) {
                    if( m_ColosseumOpen != null ){
                            // ランキングを生成
                            ProfilePlayDataLeagueInfo  current = info.Current;
                            ProfilePlayDataLeagueInfo  latest  = info.Latest;
                            
                            int     iCurrentRank    = -1;
                            int     iLatestRank     = -1;
                            
                            if( current.Status == ProfilePlayDataLeagueInfo.STATUS.ENTRY ){
                                iCurrentRank    = current.Rank;
                                
                                if( iCurrentRank <= -1 ){
                                    m_ColosseumCurrentRank.text    = "圏外";
                                }else{
                                    m_ColosseumCurrentRank.text    = iCurrentRank.ToString() + "位";
                                }
                            }else{
                                m_ColosseumCurrentRank.text    = "ー";
                            }
                            
                            if( latest.Status == ProfilePlayDataLeagueInfo.STATUS.ENTRY ){
                                iLatestRank    = latest.Rank;
                                
                                if( iLatestRank <= -1 ){
                                    m_ColosseumPrevRank.text    = "圏外";
                                }else{
                                    m_ColosseumPrevRank.text    = iLatestRank.ToString() + "位";
                                }
                            }else{
                                m_ColosseumPrevRank.text    = "ー";
                            }
                    }
                    
                    if( m_ColosseumClose != null ){
                            m_ColosseumClose.SetActive(false);
                    }
            }else{
                    if( m_ColosseumOpen != null ){
                            m_ColosseumOpen.SetActive(false);
                    }
            }
    }
    
    private void ActionTab(GameObject go)
    {
        // Without a select panel there is nothing to rebuild, so the clip and list setup is
        // skipped.
        if(null == selectPanel) 
        {
            return;
        }
        
        SetTab();
    }

    public override void ShowGUI()
    {
        Debug.Log("ranking show gui");
        base.ShowGUI();
        // SetCommonUI must run before SetTab, which uses the select panel it creates.
        SetCommonUI();

        SetTab();
    }
    
    private void DeleteiTween(GameObject go) {
        // Removes any running iTween on the object so a new scale tween does not compete with one
        // in progress.
        iTween it = go.GetComponent<iTween>();
        if(null != it){
            Destroy(it);
        }
    }
    
    public void ShowRankGUI() {
        Hashtable iTweenArgs = new Hashtable();

        // Works only after ShowGUI has built the select panel. It activates the view, rebuilds the
        // list, shrinks it to the mock scale and tweens it to full size in 0.3 s. FinishShow then
        // clears the transition flag.
        if(selectPanel != null) {
            DeleteiTween(gameObject);

            gameObject.SetActive(true);
            selectPanel.gameObject.SetActive(true);
            
            Debug.Log("ShowRankGUI start");

            SetTab();

            Util.SetLocalZ(gameObject.transform, offsetZ);
            gameObject.transform.localScale = mockDialogOffset;

            iTweenArgs.Add("x", 1);
            iTweenArgs.Add("y", 1);

            iTweenArgs.Add("time", 0.3f);
            iTweenArgs.Add("delay", 0);
            iTweenArgs.Add("oncompletetarget", gameObject);
            iTweenArgs.Add("oncomplete", "FinishShow");
            iTweenArgs.Add("islocal", true);
            
            iTween.ScaleTo(gameObject, iTweenArgs);
        }
    }

    public void CloseView()
    {
        HideFriendGUI();
    }

    public void HideFriendGUI() {
        Hashtable iTweenArgs = new Hashtable();
        
        // Tweens back to the mock scale in 0.3 s, and FinishHide then deactivates the object. It
        // does nothing before the select panel exists.
        if(selectPanel != null) {
            DeleteiTween(gameObject);

            iTweenArgs.Add("x", mockDialogOffset.x);
            iTweenArgs.Add("y", mockDialogOffset.y);
            iTweenArgs.Add("time", 0.3f);

            iTweenArgs.Add("oncompletetarget", gameObject);
            iTweenArgs.Add("oncomplete", "FinishHide");
            iTweenArgs.Add("islocal", true);

            iTween.ScaleTo(gameObject, iTweenArgs);
        }
    }
    public void FinishShow(){
        GUIScreenStageCommon.isInTransition = false;
    }
    public void FinishHide(){
        gameObject.SetActive(false);
    }
    public void Button_ClosePlaydata(){
        // Destroys the whole view, which runs OnDestroy and clears the static instance and profile
        // data.
        Destroy(this.transform.gameObject);
    }
}
