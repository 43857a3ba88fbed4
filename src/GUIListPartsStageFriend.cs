/*
 * Shows one friend or friend-candidate row in a stage helper list and lets the player pick that
 * row's user as a helper. InitChild first finds the row's child widgets by name; assigning
 * friendData then runs RefreshData, which builds the leader monster icon, fills name, level,
 * comment and points badge, and picks friend or candidate sprites from FriendFlg. Update counts
 * resetSecs down every frame and about once a second turns the cooldown overlay on or off and
 * updates canChooseFriend. A tap that ends within 20 units of where it began opens a confirm
 * dialog, guarded by the shared GUIScreenStageCommon.isFriendConfirm flag so only one dialog is
 * open at a time.
 */
using System;
using UnityEngine;


public class GUIListPartsStageFriend : GUIListPart
{
	/// <summary>
	/// Backing item for friendData; RefreshData reads it without a null check, so friendData must
	/// be assigned a real item.
	/// </summary>
	private DungeonFellowListItem _fData;
	private GameStringsFont friendName;
	private GameStringsFont profcomment;

    private exSprite panelSpr;
    private exSprite ficon;
    private exSprite ftext;

	private exSpriteFont waittime;
	private exSpriteFont gsfLevel;

	private exSpriteBorder selisoff;

	private GameObject gachapt0;
	private GameObject gachapt5;
	private GameObject gachapt10;

    private GameObject FICON1;
    private GameObject FICON2;

	private GameObject	monsterPlaceholder;

	/// <summary>
	/// Last touch position; beganPostion keeps the touch-start point so OnTouchEnded can measure
	/// how far the finger moved.
	/// </summary>
	private Vector2 nowPostion;
	private Vector2 beganPostion;
	
	public GUIListPartMonster lpmonster;

	/// <summary>
	/// Seconds until this friend can be chosen again, taken from ResetTimeForNext and lowered by
	/// Time.deltaTime every frame; it keeps falling below zero once the wait is over.
	/// </summary>
	private float resetSecs;

    private bool _canChooseFriend = true;
    /// <summary>
    /// Time left until Update next refreshes the overlay; it starts at 1, so the first refresh
    /// comes about one second after the row appears.
    /// </summary>
    private float			resetSkip	= 1f;

	/// <summary>
	/// RefreshData must run before ShowGUI so the base display uses the new values.
	/// </summary>
	public DungeonFellowListItem friendData{
		get{ return _fData;}
		set{
			_fData = value;
			RefreshData();
			ShowGUI();
		}
	}
    /// <summary>
    /// Setting this also picks the touch sound: a selectable row plays the select sound, a locked
    /// row plays the cancel sound.
    /// </summary>
    private bool canChooseFriend { get { return _canChooseFriend; } set { _canChooseFriend = value; if (_canChooseFriend) { playCancelSE = false; playSelectSE = true; } else { playCancelSE = true; playSelectSE = false; } } }
    public override void ShowGUI()
    {
        base.ShowGUI();
    }

	/// <summary>
	/// Touches are ignored while the collider is inactive, so no start point is recorded for them.
	/// </summary>
	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{
		if(!activeCollider){
			return;
		}
		nowPostion = pos;
		beganPostion = pos;
		base.OnTouchBegan(touch, pos);
	}

	/// <summary>
	/// Whole minutes and seconds, two digits each: 125.7 gives 2 and 5, shown as "02:05"; 6000
	/// seconds gives "100:00" because D2 only sets a minimum width.
	/// </summary>
	private string timeFormat(float sec)
	{
		return ((int)(sec/60)).ToString("D2") + ":" + ((int)(sec%60)).ToString("D2");
	}

	private void RefreshData()
	{
		resetSecs = _fData.ResetTimeForNext;

		// The row starts selectable; the cooldown check below may lock it again.
		canChooseFriend = true;

		SetChildText("name", _fData.UserName);
		if (selisoff != null)
		{
			// During the tutorial the cooldown overlay stays hidden and the friend can always be
			// chosen.
			if (!GUIScreenStageCommon.isTutorial && _fData.ResetTimeForNext > 0)
			{
				selisoff.gameObject.SetActive(true);
				waittime.text = timeFormat(resetSecs);
				canChooseFriend = false;
			}
			else
			{
				selisoff.gameObject.SetActive(false);
				waittime.text = "";
			}
		}
		
		// The icon is created from a minimal MonsterData (level, id, monster id); the stats below
		// are then copied straight onto the icon's GUIListPartMonster.
		MonsterData baseData = new MonsterData();
		baseData.level = _fData.LeaderMonster.Level;
		baseData.uniqueID = (int)DateTime.Now.Ticks;//ユニークIDは作れないから多分被らない
		baseData.monsterId = _fData.LeaderMonster.MonsterId;
		MonsterData mData = MonsterManager.CreateMonsterIcon(baseData, monsterPlaceholder.transform, true, true, true);
		lpmonster = mData.MonsterPrefab.GetComponent<GUIListPartMonster>();

		lpmonster.attack = _fData.LeaderMonster.Attack;
		lpmonster.hp = _fData.LeaderMonster.Hp;
		lpmonster.cost = _fData.LeaderMonster.Cost;
		lpmonster.level = _fData.LeaderMonster.Level;
		lpmonster.mp = _fData.LeaderMonster.Magic;
		lpmonster.race = _fData.LeaderMonster.Tribe;
		lpmonster.rarity = _fData.LeaderMonster.Rarity;

        userMonsterData monsterData = _fData.LeaderMonster;

        // The level-limit plus badge is shown at offset (32, 35) and scaled 1.4 times to fit this
        // row's icon.
        lpmonster.plus = monsterData.LevelLimitPlus;
        lpmonster.showPLUS = true;

        Vector2 pos = new Vector2(32, 35);
        lpmonster.plusPos(pos);
        Vector2 scale = new Vector2(1.4f, 1.4f);
        lpmonster.plusScale(scale);

		if (friendName != null){
			friendName.text = _fData.UserName;
		}
		if (gsfLevel != null){
			gsfLevel.text = _fData.UserLevel.ToString();
		}
		
		// Only one badge is shown: gachapt0 during a cooldown or when FriendPoint is zero or less,
		// gachapt5 only when there is no cooldown and FriendPoint is positive.
		gachapt0.SetActive(false);
		gachapt5.SetActive(false);
		
		if (_fData.ResetTimeForNext > 0){
			gachapt0.SetActive(true);
		}
		else if (_fData.FriendPoint > 0){
			gachapt5.SetActive(true);
		}
		else{
			gachapt0.SetActive(true);
		}

        // A FriendFlg of 1 gets friend sprites; any other value gets the candidate sprites.
        if (_fData.FriendFlg == 1)
        {
            Ex2DUtil.ChangeSpriteExSprite(panelSpr, "Stage01_Nlist_friend");
            Ex2DUtil.ChangeSpriteExSprite(ficon, "CommonUI01_icon_friend");
            Ex2DUtil.ChangeSpriteExSprite(ftext, "Stage01_Nicon_friend");
        }
        else
        {
            Ex2DUtil.ChangeSpriteExSprite(panelSpr, "Stage01_Nlist_friendcandidate");
            Ex2DUtil.ChangeSpriteExSprite(ficon, "CommonUI01_icon_friend_koho");
            Ex2DUtil.ChangeSpriteExSprite(ftext, "Stage01_Nicon_friendcandidate");
        }

        if (profcomment != null){
            string cmt = _fData.Description;
            // Only the first 10 characters fit: a 14-character comment is cut to its first 10.
            if (cmt.Length > 10)
            {
                cmt = cmt.Substring(0, 10);
            }
			profcomment.text = cmt;
		}
	}
    protected override void Awake()
    {
        base.Awake();

        // The panel sprite sits on the row object itself; every other widget comes from InitChild.
        panelSpr = gameObject.GetComponent<exSprite>();
    }
	/// <summary>
	/// Each child is matched by name; for most names the null check keeps the first match, but
	/// "name" has no such check, so a later child with that name replaces the earlier one.
	/// </summary>
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
        if (tran.name == "name")
        {
            friendName = tran.gameObject.GetComponent<GameStringsFont>();
        }
		else if (monsterPlaceholder == null && tran.name == "monster"){
			monsterPlaceholder = tran.gameObject;
		}
        else if (gsfLevel == null && tran.name == "Lv2")
        {
            gsfLevel = tran.GetComponent<exSpriteFont>();
        }
        else if (gachapt0 == null && tran.name == "gachapt0")
        {
            gachapt0 = tran.gameObject;
            gachapt0.SetActive(false);
        }
        else if (gachapt5 == null && tran.name == "gachapt5")
        {
            gachapt5 = tran.gameObject;
            gachapt5.SetActive(false);
        }
        else if (gachapt10 == null && tran.name == "gachapt10")
        {
            gachapt10 = tran.gameObject;
            gachapt10.SetActive(false);
        }
        else if (waittime == null && tran.name == "waittime")
        {
            waittime = tran.GetComponent<exSpriteFont>();
        }
        else if (profcomment == null && tran.name == "profcomment")
        {
            profcomment = tran.gameObject.GetComponent<GameStringsFont>();
        }
        else if (selisoff == null && tran.name == "selisoff")
        {
            selisoff = tran.gameObject.GetComponent<exSpriteBorder>();
        }
        else if (ficon == null && tran.name == "fIcon")
        {
            ficon = tran.GetComponent<exSprite>();
        }
        else if (ftext == null && tran.name == "ftext")
        {
            ftext = tran.GetComponent<exSprite>();
        }
	}

	public override void OnTouchMoved(Touch touch, Vector2 pos)
	{
		if(!activeCollider){
			return;
		}
        nowPostion = pos;
		base.OnTouchMoved(touch, pos);
	}
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		if(!activeCollider){
			return;
		}
        nowPostion = pos;
		base.OnTouchEnded(touch, pos, flag);
		
		Vector2 moveVec = beganPostion - pos;
		float range = moveVec.magnitude;
		// A release less than 20 units from the start counts as a tap; locked rows ignore it.
		if(range < 20.0f && canChooseFriend)
		{
			if (!GUIScreenStageCommon.isFriendConfirm)
			{
				GUIScreenStageCommon.isFriendConfirm = true;
				FriendConfirmDialog.FriendData = friendData;
				// The callback selects the friend only for button 0, and clears isFriendConfirm
				// for any button so another row can open the dialog again.
				GUIManager.ShowCommonDialog(
					(x) => {
						if (x == 0) { GUIScreenStageCommon.FriendSelected(_fData); }
						else { }
						GUIScreenStageCommon.isFriendConfirm = false;
					},
					true,
					"FriendConfirmDialog", null, null, 0.2f);
			}
		}
	}

    /// <summary>
    /// The overlay refresh runs only about once a second, while resetSecs counts down every frame;
    /// once resetSecs reaches zero or below, the next refresh hides the overlay and unlocks the
    /// row.
    /// </summary>
    protected override void Update()
    {
        base.Update();

        if (!GUIScreenStageCommon.isTutorial && resetSkip < 0.0f)
        {
            if (selisoff != null)
            {
                if (resetSecs > 0)
                {
                    selisoff.gameObject.SetActive(true);
                    waittime.text = timeFormat(resetSecs);
                    canChooseFriend = false;
                }
                else
                {
                    selisoff.gameObject.SetActive(false);
                    waittime.text = "";
                    canChooseFriend = true;
                }
            }
            resetSkip = 1.0f;
        }
        else
        {
            resetSkip -= Time.deltaTime;
        }

        resetSecs -= Time.deltaTime;
    }

    /// <summary>
    /// Clears each ex2D widget that InitChild or Awake found; any that were not found are skipped.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (panelSpr != null) { panelSpr.Clear(); }
        if (ficon != null) { ficon.Clear(); }
        if (ftext != null) { ftext.Clear(); }
        if (waittime != null) { waittime.Clear(); }
        if (gsfLevel != null) { gsfLevel.Clear(); }
        if (selisoff != null) { selisoff.Clear(); }
    }
}
