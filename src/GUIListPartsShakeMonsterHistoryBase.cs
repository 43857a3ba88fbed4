/*
 * Displays one entry of a monster history list and opens its detail screen when tapped. Assigning
 * shakeMonsterHistoryListItem redraws the row: its number, the monster name and rarity from the
 * monster master data, the shake time and the icon. Each of these is drawn only if InitChild found
 * that child by name. A tap requests the history detail from the server, and the success callback
 * stores the fetched detail in the shared temporary user data before switching screens.
 */
using UnityEngine;

public class GUIListPartsShakeMonsterHistoryBase : GUIListPart
{
    /// モンスター図鑑リストアイテム
    private ShakeMonsterHistoryListItem _shakeMonsterHistoryListItem = null;

    /// <value>The shake monster album list item.</value>
    public ShakeMonsterHistoryListItem shakeMonsterHistoryListItem
    {
        get
        {
            return _shakeMonsterHistoryListItem;
        }
        set
        {
            _shakeMonsterHistoryListItem = value;
            // Redraws at once, so InitChild must already have collected the children; every text
            // except the list number is read from this item.
            ShowGUI();
        }
    } // shakeMonsterHistoryListItem


    /// <summary>
    /// Shown as-is in the list number text; set it before the item, because assigning the item is
    /// what triggers the redraw.
    /// </summary>
    public int ListIndex = 0;

    private exSpriteFont listNumText;
    private exSpriteFont monsterNameText;
    private exSpriteFont rarityStarNumText;
    private exSpriteFont shakeTimeText;
    private exSprite monsterIcon;

    protected override void InitChild(Transform tran)
    {
        base.InitChild(tran);

        if ( tran.name == "ListNumText" ) {
            listNumText = tran.GetComponent< exSpriteFont >();
        }
        else if ( tran.name == "MonsterNameText" ) {
            monsterNameText = tran.GetComponent< exSpriteFont >();
        }
        else if ( tran.name == "RarityStarNumText" ) {
            rarityStarNumText = tran.GetComponent< exSpriteFont >();
        }
        else if ( tran.name == "ShakeTimeText" ) {
            shakeTimeText = tran.GetComponent< exSpriteFont >();
        }
        else if ( tran.name == "MonsterIcon" ) {
            monsterIcon = tran.GetComponent< exSprite >();
        }
    }

    public override void ShowGUI()
    {

        base.ShowGUI();

        // Each field is written only if its child was found, so a row layout that lacks some of
        // these children still draws the rest.
        if ( listNumText != null ) {
            listNumText.text = ListIndex.ToString();
        }
        if ( monsterNameText != null ) {
            monsterNameText.text = masterDataManager.Instance
                                                                    .getMonsterMasterData( _shakeMonsterHistoryListItem.MonsterId ).MonsterName;
        }
        if ( rarityStarNumText != null ) {
            rarityStarNumText.text = masterDataManager.Instance
                                                                    .getMonsterMasterData( _shakeMonsterHistoryListItem.MonsterId ).Rare.ToString();
        }
        if ( shakeTimeText != null ) {
            shakeTimeText.text = CalcTimeString.GetTimeStringForMShake( _shakeMonsterHistoryListItem.ShakeDate );
        }
        if ( monsterIcon != null ) {
            MonsterManager.SetMonsterIconTexture( monsterIcon.renderer.material, _shakeMonsterHistoryListItem.MonsterId );
        }
    }

    protected Vector2 nowPostion;			//!< 現在の位置
    protected Vector2 beganPostion;			//!< タッチ開始位置



    //	タッチ開始処理
    public override void OnTouchBegan(Touch touch, Vector2 pos)
    {
        if(!activeCollider){return;}

        nowPostion = pos;
        beganPostion = pos;

        base.OnTouchBegan(touch, pos);
    }

    //	タッチ終了処理
    public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
    {
        if(!activeCollider){return;}

        nowPostion = pos;
        base.OnTouchEnded(touch, pos, flag);

        // A release less than 20 units from the press counts as a tap and sends the detail
        // request; longer moves do nothing here.
        Vector2 delta = beganPostion - pos;
        float val = delta.magnitude;
        if(val < 20) {
            APIAccessParameter parameter = new APIAccessParameter();
            parameter.m_nShakeMonsterHistoryId = _shakeMonsterHistoryListItem.HistoryId;
            // The success and error callbacks are passed to APIAgent by method name as strings
            // together with this object, so these strings must keep matching the method names
            // below.
            APIAgent.Instance.Access(APIAccessId.SHAKE_MONSTER_GET_MONSTER_HISTORY_DETAIL, this, "GetMonsterHistoryDetailSuccess", "GetMonsterHistoryDetailError", parameter);
        }
    }

    //	毎フレーム処理
    protected void Update()
    {

    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    // API 成功通知
    public void GetMonsterHistoryDetailSuccess()
    {
        // 次の画面へ遷移
        masterDataManager.Instance.userTemporary.m_nShakeHistoryTypeSelection = UserTemporary.SHAKEHISTORY_TYPE.MONSTER;

        // 取得したモンスターゲット情報を取り出し次画面へ渡す
        masterDataManager.Instance.userTemporary.m_nShakeMonsterHistoryDetailTempData =masterDataManager.Instance.shakeData.shakeMonsterHistoryDetail;

        GUIMain.ReqScreen("UIShakeMonsterInformation" , true);
    }

    // API 失敗通知
    public void GetMonsterHistoryDetailError()
    {
    }

}
