/*
 * Represents one user entry of a shake history list. Assigning shakeMonsterUserHistoryListItem
 * redraws the entry by handing the item to a GUIScreenMShakeUserHistoryInfo component on the same
 * GameObject, if one is present. pushInfoBtn requests that user's profile detail, and on success
 * the history type is set to USER and the other-user profile screen is opened.
 */
using UnityEngine;

public class GUIListPartsShakeMonsterUserHistoryBase : GUIListPart
{
    //図鑑情報
    private ShakeMonsterUserHistoryListItem _shakeMonsterUserHistoryListItem = null;

    /// <summary>
    /// 図鑑情報収得
    /// </summary>
    public ShakeMonsterUserHistoryListItem shakeMonsterUserHistoryListItem
    {
        get
        {
            return _shakeMonsterUserHistoryListItem;
        }
        set
        {
            _shakeMonsterUserHistoryListItem = value;
            ShowGUI();
        }
    }

    public override void ShowGUI()
    {

        base.ShowGUI();

        GUIScreenMShakeUserHistoryInfo comp = base.gameObject.GetComponent<GUIScreenMShakeUserHistoryInfo>();
        Debug.Log("HistoryInfo : " + comp);
        // If this GameObject has no such component, the item is stored but nothing is drawn.
        if (comp != null)
        {
            comp.SetListInfo(_shakeMonsterUserHistoryListItem);
        }
    }

    //	メンバ変数
    private Vector2 nowPostion;         //!< 現在の位置
    private Vector2 beganPostion;       //!< タッチ開始位置

    //	タッチ開始処理
    public override void OnTouchBegan(Touch touch, Vector2 pos)
    {
        if( ! activeCollider ){ return; }

        nowPostion = pos;
        beganPostion = pos;

        base.OnTouchBegan(touch, pos);
    }

    //	ドラッグ中処理
    public override void OnTouchMoved(Touch touch, Vector2 pos)
    {
        if ( !activeCollider ) { return; }

        nowPostion = pos;

        base.OnTouchMoved(touch, pos);
    }

    //	タッチ終了処理
    public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
    {
        if( !activeCollider ){ return; }

        nowPostion = pos;

        base.OnTouchEnded(touch, pos, flag);



    }

    //	情報ボタン押下処理
    public void pushInfoBtn()
    {

        APIAccessParameter p = new APIAccessParameter();

        // Uses the user id of the item last assigned, so the item must be set before the button is
        // pressed.
        p.m_nProfileTargetUserId = _shakeMonsterUserHistoryListItem.UserId;

        APIAgent.Instance.Access(APIAccessId.PROFILE_GET_DETAIL, this, "otherProfileSuccess", "otherProfileError", p);
    
    }

    //	毎フレーム処理
    protected void Update()
    {

    }
    
    /// 参照開放時処理
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
    
    //他人プロフィール取得API成功コールバック
    public void otherProfileSuccess()
    {
        // The history type is recorded before the screen request, so it is already set when
        // UIProfileOther is requested.
        masterDataManager.Instance.userTemporary.m_nShakeHistoryTypeSelection
            = UserTemporary.SHAKEHISTORY_TYPE.USER;

        GUIMain.ReqScreen( "UIProfileOther" , true );
    }
    
    /// 他人プロフィール取得API失敗コールバック
    public void otherProfileError()
    {
    }
	
    
}
