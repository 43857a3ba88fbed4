/*
 * Shows one information message as a list row: its title, time text, a new mark and the icon for
 * its category. InitChild receives child transforms one at a time and caches the widgets it
 * recognises by name. Assigning messageData stores the message and redraws through ShowGUI, which
 * updates only widgets already cached, so children should be initialised before the first
 * assignment. pushInfoBtn marks the message as read in the user's data and on the message itself,
 * hides the mark, then hands the row and its message to GUIViewNews.
 */
using UnityEngine;

public class GUIListPartsNewsDialog : GUIListPart
{
    private MessageData      _messageData;
    private exSprite         itemIcon;
    private GameStringsFont  titleText;
    private GameStringsFont  timeText;
    private GameObject       IsNew;

    // カテゴリーアイコン
	private GameObject EventIcon;
	private GameObject NewsIcon;
	private GameObject GachaIcon;
	private GameObject LoginBonusIcon;
	private GameObject BattleColosseumIcon;
	private GameObject PuzzleRankIcon;
	private GameObject HintIcon;

    public int Index;

    private Vector2 nowPostion;
    private Vector2 beganPostion;

    /// <summary>
    /// Every assignment redraws at once, so setting the same message again re-applies all its texts
    /// and flags.
    /// </summary>
    public MessageData messageData
    {
        get { return _messageData; }
        set {
            _messageData = value;
            ShowGUI();
        }
    }

    /// <summary>
    /// Each branch fills its field only while it is still null, so the first child with a matching
    /// name wins and later ones with the same name are ignored; the else-if chain lets one
    /// transform fill at most one field.
    /// </summary>
    protected override void InitChild(Transform tran)
    {
        base.InitChild(tran);

        if (null == itemIcon && "OptionMessageIcon" == tran.name)	
            itemIcon = tran.GetComponent<exSprite>();
        else if (null == titleText && "OptionMessageFontTitle" == tran.name)	
            titleText = tran.GetComponent<GameStringsFont>();
        else if (null == timeText && "OptionMessageFontDate" == tran.name)	
            timeText = tran.GetComponent<GameStringsFont>();
        else if (null == IsNew && "OptionMessageNewMark" == tran.name)
            IsNew = tran.gameObject;
        else if (null == EventIcon && "EventIcon" == tran.name)
        {
            // Category icons are hidden as soon as they are found, so ShowGUI only has to switch
            // on the one that matches the message.
            EventIcon = tran.gameObject;
            EventIcon.SetActive(false);
        }
        else if (null == NewsIcon && "NewsIcon" == tran.name)
        {
            NewsIcon = tran.gameObject;
            NewsIcon.SetActive(false);
        }
        else if (null == GachaIcon && "GachaIcon" == tran.name)
        {
            GachaIcon = tran.gameObject;
            GachaIcon.SetActive(false);
        }
        else if (null == LoginBonusIcon && "LoginBonusIcon" == tran.name)
        {
            LoginBonusIcon = tran.gameObject;
            LoginBonusIcon.SetActive(false);
        }
        else if (null == BattleColosseumIcon && "BattleColosseumIcon" == tran.name)
        {
            BattleColosseumIcon = tran.gameObject;
            BattleColosseumIcon.SetActive(false);
        }
        else if (null == PuzzleRankIcon && "PuzzleRankIcon" == tran.name)
        {
            PuzzleRankIcon = tran.gameObject;
            PuzzleRankIcon.SetActive(false);
        }
        else if (null == HintIcon && "HintIcon" == tran.name)
        {
		    HintIcon = tran.gameObject;
		    HintIcon.SetActive(false);
	    }

        Debug.Log("InitChild");

    }

    public void ChangeIconTexture(MessageIconType _type, int _id)
    {

    }

    /// <summary>
    /// Reads _messageData without a null check, so a message must be assigned before this runs with
    /// any widget cached.
    /// </summary>
    public override void ShowGUI()
    {

        Debug.Log("ShowGUI");
        base.ShowGUI();

        if (null != itemIcon)
        {
            ChangeIconTexture(_messageData.iconType, _messageData.iconId);
        }
        
        if (null != titleText)
        {
            titleText.text = _messageData.title.ToString();
            Debug.Log("titleText.text : " + _messageData.title.ToString());
        }

        if (null != timeText)
        {
            timeText.text = _messageData.time.ToString();
        }

        if (null != IsNew)
        {
            if (_messageData.IsNew)
            {
                IsNew.SetActive(true);
            }
            else
            {
                IsNew.SetActive(false);
            }
        }

        // Icons are only switched on here; the others stay off because InitChild hid each one, and
        // CategoryType holds a single value, so at most one of these tests passes.
        if (null != EventIcon && _messageData.CategoryType == informationListItem.CATEGORY_TYPE.EVENT)
        {
            EventIcon.SetActive(true);
        }

        if (null != NewsIcon && _messageData.CategoryType == informationListItem.CATEGORY_TYPE.NEWS)
        {
            NewsIcon.SetActive(true);
        }

        if (null != GachaIcon && _messageData.CategoryType == informationListItem.CATEGORY_TYPE.GACHA)
        {
            GachaIcon.SetActive(true);
        }

        if (null != LoginBonusIcon && _messageData.CategoryType == informationListItem.CATEGORY_TYPE.LOGIN_BONUS)
        {
            LoginBonusIcon.SetActive(true);
        }

        if (null != BattleColosseumIcon && _messageData.CategoryType == informationListItem.CATEGORY_TYPE.BATTLE_COLOSSEUM)
        {
            BattleColosseumIcon.SetActive(true);
        }

        if (null != PuzzleRankIcon && _messageData.CategoryType == informationListItem.CATEGORY_TYPE.PUZZLE_RANK)
        {
            PuzzleRankIcon.SetActive(true);
        }

        if (null != HintIcon && _messageData.CategoryType == informationListItem.CATEGORY_TYPE.HINT)
        {
		    HintIcon.SetActive(true);
	    }
    }

    public override void OnTouchBegan(Touch touch, Vector2 pos)
    {
        // While the collider is inactive the touch is dropped without reaching the base handler or
        // updating the stored positions.
        if (!activeCollider) {
            return;
        }
        nowPostion = pos;
        beganPostion = pos;

        base.OnTouchBegan(touch, pos);
    }

    public override void OnTouchMoved(Touch touch, Vector2 pos)
    {
        if (!activeCollider) {
            return;
        }
        nowPostion = pos;

        base.OnTouchMoved(touch, pos);
    }

    public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
    {
        if (!activeCollider) {
            return;
        }
        nowPostion = pos;

        base.OnTouchEnded(touch, pos, flag);    
    }

    /// <summary>
    /// Clears the new flag in the stored user data by InformationId first, then on the in-memory
    /// message and its mark, so the row already shows as read when GUIViewNews receives it; both
    /// messageData and the IsNew mark must be set.
    /// </summary>
    public void pushInfoBtn(){
		masterDataManager.Instance.userEtcData.NewFlagOffForInformation(messageData.InformationId);
		messageData.IsNew = false;
		IsNew.SetActive(false);
		GUIViewNews.instance.ListPartsSelected(transform.gameObject, messageData);
	}

    protected void Update()
    {
    }
	
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
