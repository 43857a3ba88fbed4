/*
 * Shows a friend-request card for another player's unit and sends the request. SetRequestData
 * fills in the profile, the unit's stats and its skill names and descriptions from
 * masterDataManager. BtnAutoSkillButton switches between the unit's two auto skills. The Yes and
 * No buttons forward to the callbacks from SetButtonCallback. Request calls APIAgent; its results
 * arrive in RequestSuccess or RequestError, which forward to the callbacks from
 * SetRequestCallback, with errors reduced to one bool.
 */
using System;
using UnityEngine;

public class FriendRequest : MonoBehaviour
{
    public class FriendData {
        public string Name;
        public int    UserLv;
        public string LastLoginTime;
        public string Comment;
    }

    /// <summary>
    /// SetRequestData calls Initialize whenever this is false.
    /// </summary>
    private       bool       m_Initialize;
    private       System.Action m_ButtonYesCallback;
    private       System.Action m_ButtonNoCallback;
    private GameObject monsterIconTex;
	private GameStringsFont userNameText;
	private GameObject levelNumLabel;
	private GameObject finalLoginValText;
	private GameObject hpNumText;
	private GameObject costNumText;
	private GameObject atkNumText;
	private GameObject magicNumText;
	private GameObject actionSkillNameText;
	private GameStringsFont actionSkillDescriptionText;
	private GameObject autoSkillNameText;
	private GameStringsFont autoSkillDescriptionText;
	private GameObject autoSkillButton;
	private UISprite autoSkillButtonBackground;
	/// <summary>
	/// Either 0 or 1, used as an index into autoSkillDataList.
	/// </summary>
	private int autoSkillViewIndex;
	private GameObject puzzleSkillNameText;
	private GameStringsFont puzzleSkillDescriptionText;
	private GameStringsFont commentText;
	private gb2PlayerUnit friendUnitData;

    private System.Action m_RequestSuccessCallback;
    private System.Action<bool> m_RequestErrorCallback;

	void Awake() {
	}

    /// <summary>
    /// Each named child must exist (AutoSkillButtonBackground lives under AutoSkillButton).
    /// Otherwise reading .gameObject or calling GetComponent on the missing result throws.
    /// </summary>
    public void Initialize() {

        var gameObject = this.gameObject;

        this.monsterIconTex = gameObject.transform.FindChild( "MonsterIconTex" ).gameObject;
        this.userNameText = gameObject.transform.FindChild( "UserNameText" ).GetComponent<GameStringsFont>();
        this.levelNumLabel = gameObject.transform.FindChild( "LevelNumLabel" ).gameObject;
        this.finalLoginValText = gameObject.transform.FindChild( "FinalLoginValText" ).gameObject;
        this.hpNumText = gameObject.transform.FindChild( "HpNumText" ).gameObject;
        this.costNumText = gameObject.transform.FindChild( "CostNumText" ).gameObject;
        this.atkNumText = gameObject.transform.FindChild( "AtkNumText" ).gameObject;
        this.magicNumText = gameObject.transform.FindChild( "MagicNumText" ).gameObject;
        this.actionSkillNameText = gameObject.transform.FindChild( "ActionSkillNameText" ).gameObject;
        this.actionSkillDescriptionText = gameObject.transform.FindChild( "ActionSkillDescriptionText" ).GetComponent<GameStringsFont>();
        this.autoSkillNameText = gameObject.transform.FindChild( "AutoSkillNameText" ).gameObject;
        this.autoSkillDescriptionText = gameObject.transform.FindChild( "AutoSkillDescriptionText" ).GetComponent<GameStringsFont>();
        this.autoSkillButton = gameObject.transform.FindChild( "AutoSkillButton" ).gameObject;
        this.autoSkillButtonBackground = this.autoSkillButton.transform.FindChild( "AutoSkillButtonBackground" ).gameObject.GetComponent<UISprite>();
        this.puzzleSkillNameText = gameObject.transform.FindChild( "PuzzleSkillNameText" ).gameObject;
        this.puzzleSkillDescriptionText = gameObject.transform.FindChild( "PuzzleSkillDescriptionText" ).GetComponent<GameStringsFont>();
        this.commentText = gameObject.transform.FindChild( "CommentText" ).GetComponent<GameStringsFont>();
    }

    public void SetRequestData( gb2PlayerUnit UnitData , BattlePlayerMonsterList BattleMonsterList , FriendData Data ) {

        if( !this.m_Initialize) this.Initialize();

        this.friendUnitData = UnitData;
        BattlePlayerMonsterList battleMonsterList = BattleMonsterList;

        //プロフィール設定
        this.userNameText.text = Data.Name;
        this.levelNumLabel.GetComponent<UILabel>().text = Data.UserLv.ToString();
        this.finalLoginValText.GetComponent<UILabel>().text = Data.LastLoginTime;

        //自己紹介文をリポジション
        string resultString;
        // Only the wrapped text from the out parameter is shown.
        Misc.AutoLineFeed( Data.Comment , out resultString , 25 , 50 );
        this.commentText.text = resultString;

        //モンスター設定
        this.monsterIconTex.GetComponent<UITexture>().mainTexture = friendUnitData.thumUnitTexture;
        // HP, attack and recover come from the battle list. Cost comes from the monster master
        // data for MonsterId, which must exist.
        this.hpNumText.GetComponent<UILabel>().text = battleMonsterList.Hp.ToString(); 
		this.costNumText.GetComponent<UILabel>().text = masterDataManager.Instance.getMonsterMasterData(battleMonsterList.MonsterId).Cost.ToString(); 
        this.atkNumText.GetComponent<UILabel>().text = battleMonsterList.Attack.ToString(); 
        this.magicNumText.GetComponent<UILabel>().text = battleMonsterList.Recover.ToString(); 

        //アクティブスキルの名前を取得して作成
        if( masterDataManager.Instance.getActionSkillMasterData( this.friendUnitData.skillData.actionSkillId ) != null )
        {
            //アクティブスキルの名前を取得して作成
            this.actionSkillNameText.GetComponent< UILabel >().text = masterDataManager.Instance.getActionSkillMasterData( this.friendUnitData.skillData.actionSkillId ).SkillName;
            //スキル説明のスキル禁止キーワード色変更対応
            this.actionSkillDescriptionText.text = Misc.AdjustKeywardColorForNgui( masterDataManager.Instance.getActionSkillMasterData( this.friendUnitData.skillData.actionSkillId ).SkillDescription ,  "FF0000" );
        }else{
            // With no master record for the id, the name is left blank and a placeholder
            // description is shown. The auto-skill and puzzle-skill blocks below follow the same
            // rule.
            this.actionSkillNameText.GetComponent< UILabel >().text = string.Empty;
            this.actionSkillDescriptionText.text = "スキルなし";
        }

        //オートスキルがＭＡＸレベルを超えている場合、オートスキルをスイッチする
        if( this.friendUnitData.skillData.autoSkillDataList.Count == 2 && masterDataManager.Instance.getAutoSkillMasterData( this.friendUnitData.skillData.autoSkillDataList[1].id ) != null )
        {
            // The toggle appears only with exactly two auto skills whose second entry has master
            // data. BtnAutoSkillButton reads index 1, so it depends on this check.
            this.autoSkillButton.SetActive( true );
        }else{
            this.autoSkillButton.SetActive( false );
        }
        this.autoSkillViewIndex = 0;

        //オートスキルの名前を取得して作成
        if( masterDataManager.Instance.getAutoSkillMasterData( this.friendUnitData.skillData.autoSkillDataList[0].id ) != null )
        {
            // Index 0 is read without checking, so autoSkillDataList must hold at least one entry.
            this.autoSkillNameText.GetComponent< UILabel >().text = masterDataManager.Instance.getAutoSkillMasterData( this.friendUnitData.skillData.autoSkillDataList[0].id ).SkillName;
            //スキル説明のスキル禁止キーワード色変更対応
            this.autoSkillDescriptionText.text = Misc.AdjustKeywardColorForNgui( masterDataManager.Instance.getAutoSkillMasterData( this.friendUnitData.skillData.autoSkillDataList[0].id ).SkillDescription, "FF0000" );
        }else{
            this.autoSkillNameText.GetComponent< UILabel >().text = string.Empty;
            this.autoSkillDescriptionText.text = "スキルなし";
        }

        //パズルスキルの名前を取得して作成
        if( masterDataManager.Instance.getPuzzleSkillMasterData( this.friendUnitData.skillData.puzzleSkillId ) != null )
        {
            this.puzzleSkillNameText.GetComponent< UILabel >().text = masterDataManager.Instance.getPuzzleSkillMasterData( this.friendUnitData.skillData.puzzleSkillId ).SkillName;
            //スキル説明のスキル禁止キーワード色変更対応
            this.puzzleSkillDescriptionText.text = Misc.AdjustKeywardColorForNgui( masterDataManager.Instance.getPuzzleSkillMasterData( this.friendUnitData.skillData.puzzleSkillId ).SkillDescription , "FF0000"  );
        }else{
            this.puzzleSkillNameText.GetComponent< UILabel >().text = string.Empty;
            this.puzzleSkillDescriptionText.text = "アビリティなし";
        }
    }

    public void BtnAutoSkillButton() {

        // Flips between the two skills and mirrors the button sprite to show which one is
        // displayed.
        if( this.autoSkillViewIndex == 0 ){
            this.autoSkillViewIndex = 1;
            this.autoSkillButtonBackground.flip = UIBasicSprite.Flip.Horizontally;
        }else{
            this.autoSkillViewIndex = 0;
            this.autoSkillButtonBackground.flip = UIBasicSprite.Flip.Nothing;
        }

        autoSkillMasterData autoSkillMasterData = masterDataManager.Instance.getAutoSkillMasterData( this.friendUnitData.skillData.autoSkillDataList[this.autoSkillViewIndex].id );

        if( autoSkillMasterData != null )
        {
            this.autoSkillNameText.GetComponent< UILabel >().text = autoSkillMasterData.SkillName;
            //スキル説明のスキル禁止キーワード色変更対応
            this.autoSkillDescriptionText.text = Misc.AdjustKeywardColorForNgui( autoSkillMasterData.SkillDescription ,  "FF0000"  );
        }else{
            this.autoSkillNameText.GetComponent< UILabel >().text = string.Empty;
            this.autoSkillDescriptionText.text = "スキルなし";
        }
    }

    //ボタンが押された時のコールバック
    public void SetButtonCallback( System.Action YesCallback, System.Action NoCallback ) {
        this.m_ButtonYesCallback = YesCallback;
        this.m_ButtonNoCallback = NoCallback;
    }

    private void BtnFriendYes() {
        if( this.m_ButtonYesCallback != null ) this.m_ButtonYesCallback();
    }

    private void BtnFriendNo() {
            // The cancel sound plays even when no callback is set.
            GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_CANCEL );
        if( this.m_ButtonNoCallback != null ) this.m_ButtonNoCallback();
    }

    /// <summary>
    /// The result handlers are named by string here, so RequestSuccess and RequestError must stay
    /// in step with these literals.
    /// </summary>
    public void Request( int FriendTargetId ) {

        APIAccessParameter param = new APIAccessParameter();
        param.m_nFriendTargetUserId = FriendTargetId;

        APIAgent.Instance.Access( APIAccessId.FRIEND_REQUEST, this, "RequestSuccess", "RequestError", param , false , false );
            // The OK sound plays as soon as the request is issued, before any response arrives.
            GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_OK );
    }

    private void RequestSuccess() {
        if( this.m_RequestSuccessCallback != null ) this.m_RequestSuccessCallback();
    }

    /// <summary>
    /// obj must be an APIAccessCallbackArgument, or the cast throws.
    /// </summary>
    private void RequestError( UnityEngine.Object obj) {

        //特定のエラー以外は全部無視するからこういう実装にしている
        APIAccessCallbackArgument response = (APIAccessCallbackArgument)obj;

        bool bIsFriendOverFlow = false;
        // A response id of 1600, or an error code containing "E-FR" anywhere, reports true. Every
        // other error reports false.
        if( response.m_nId == 1600 ) {
            bIsFriendOverFlow = true;
        }else{
            APIRequestResult result = response.m_oResult;
            string errorCode = result.GetErrorCode();

            //処理すべきエラーコードを取得
            if( errorCode != null && 0 <= errorCode.IndexOf( "E-FR" ) ) {
                bIsFriendOverFlow = true;
            }
        }

        if( this.m_RequestErrorCallback != null ) this.m_RequestErrorCallback( bIsFriendOverFlow );
    }

    public void SetRequestCallback( System.Action SuccessCallback, System.Action<bool> ErrorCallback ){
        this.m_RequestSuccessCallback = SuccessCallback;
        this.m_RequestErrorCallback = ErrorCallback;
    }

}
