/*
 * Draws one row of a dungeon select list from a UserDungeonData record and handles taps on it.
 * InitChild binds child sprites and fonts by exact GameObject name. Assigning stageData then runs
 * RefreshData, which sets each element's visibility, text and colours from the record, the global
 * select type (normal, week or event) and the isShinden flags, and ShowGUI, which attaches the tap
 * handler once. GuerillaSetting switches the row to a countdown layout that Update ticks against
 * Time.time, fading and deactivating the row through iTween once the close time passes. UpdateShow
 * and UpdateHide are iTween value callbacks that slide the row and fade its child sprites,
 * UnlockEnshutu followed by OnFinish plays an unlock effect, and OnDestroy clears every bound
 * element.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Most sprite fields below are set only in InitChild by matching a child's name, so any of them
/// stays null when no child with that name is passed in; most uses check for null before touching
/// them.
/// </summary>
public class GUIListPartsStageDungeon2: GUICollider {
	//index on screen
	public int listIndex;
	
	exSpriteFont DUNG_NAME;
    exSpriteFont DUNG_NAME_CLEAR;
    exSpriteFont DUNG_NAME_EX;
    exSpriteBorder DUNG_NAME_BG;
	exSpriteFont DUNG_NUMBER;
	exSpriteFont DUNG_BATTLE;
	exSpriteFont DUNG_LIFE;
	exSpriteFont RANK_NUMBER;
	exSprite CLEAR_BG;
    exSprite NEW_BG;
	exSprite CLEAR_SHINDEN;
	exSprite GOD_BG;
	exSprite SEAL_BG;
    [SerializeField]
	exSprite GOD_LOCK;
	exSprite EVENT_BG;
	exSprite ZOKUSEI;
	exSpriteFont LOCK_TEXT;

    exSprite RANK1;
    exSprite RANK2;
    exSprite NEWLAB;
    exSprite CLEARLAB;

	/// <summary>
	/// Three slots filled by the children named star1 to star3; RefreshData activates the first
	/// stageData.Star of them, clamped to three.
	/// </summary>
	exSprite[] STAR_ON = new exSprite[3];

    Vector3 dungNumberPos = new Vector3(-219, 32, -12);
    Vector3 dungNamePos = new Vector3(-220.5f, -3.7f, -12);

    GameObject starback;

    exSprite RANK_JUNIOR;
    exSprite RANK_MIDDLE;
    exSprite RANK_SENIOR;
    exSprite RANK_SUPERSENIOR;
    exSprite RANK_ULTIMET;
    exSprite RANK_SUPERULTIMET;
    exSprite RANK_GOD;

    /// <summary>
    /// The count, time and right-hand text are found only by GuerillaSetting inside the group, so
    /// they stay null until it has run; Update writes GUERILLA_TIME every frame while the countdown
    /// is open.
    /// </summary>
    exSpriteFont GUERILLA_COUNT;
    exSpriteFont GUERILLA_TIME;
    GameObject GUERILLA_TEXTRIGHT;
    Transform GUERILLA_GROUPE;
    GameObject GUERRILLA_SHADOW;


    /// <summary>
    /// Stored by GuerillaSetting, handed to GUIScreenStageCommon.ListPartsSelected on a tap and
    /// read every frame in Update; it stays null for rows that never get a countdown.
    /// </summary>
    GuerrillaDungeonInfo guerrillaInfo;

    [SerializeField]
    exSprite EVENT_DIFFICULTY;
    /// <summary>
    /// isEvent and isWeek are overwritten from GUIScreenStageCommon.isNormalSS on each RefreshData,
    /// so values set from outside do not last past the next stageData assignment.
    /// </summary>
    public bool isEvent = false;
    public bool isWeek = false;
    /// <summary>
    /// isShinden and shindenDungeonType are not assigned in this class but are read by RefreshData,
    /// so they need to be set before stageData is assigned for the row to reflect them.
    /// </summary>
    public bool isShinden;
    /// <summary>
    /// This public flag, not the private isGuerilla set by GuerillaSetting, is what makes
    /// UpdateShow and UpdateHide return early.
    /// </summary>
    public bool isGuerrilla;
	public int shindenDungeonType;
    public bool isTransition = false;    //自動遷移中フラグ

	bool isEventTutorial = false;
	bool touchHandlerAdded = false;

    /// <summary>
    /// Six parallel arrays of eight 0–255 channel values, one per channel for the top (_t) and
    /// bottom (_b) of the week name gradient, all indexed by the same
    /// GUIScreenStageSelectWeek.weekIdx.
    /// </summary>
    int[] _r_st_t = new int[] { 0, 236, 239, 229, 235, 239, 239, 239 };
    int[] _g_st_t = new int[] { 0, 229, 231, 239, 239, 239, 236, 236 };
    int[] _b_st_t = new int[] { 0, 239, 216, 239, 206, 229, 220, 220 };
    int[] _r_st_b = new int[] { 0, 196, 234, 80, 199, 234, 233, 233 };
    int[] _g_st_b = new int[] { 0, 80, 109, 232, 234, 232, 194, 194 };
    int[] _b_st_b = new int[] { 0, 234, 78, 234, 79, 80, 73, 73 };

	bool isGuerilla = false;
	/// <summary>
	/// Makes sure Update starts the closing fade only once; GuerillaSetting resets it to false so a
	/// reused row can count down again.
	/// </summary>
	bool isGuerillaHide = false;

    float unlockKill = -1;          //ロック解除行動キル

    /// <summary>
    /// Write-only; the stored isLocked is read only by UpdateShow to halve alpha, and is separate
    /// from stageData.IsLocked, which drives the lock overlay and blocks selection on tap.
    /// </summary>
    public bool IsLocked {
        set { isLocked = value; }
    }

    private bool isLocked = false;

	UserDungeonData _stageData = null;
	/// <summary>
	/// Assigning runs RefreshData and then ShowGUI, so the row is redrawn on every set. The value
	/// must be non-null, because RefreshData reads its fields directly.
	/// </summary>
	public UserDungeonData stageData {
		get {return _stageData;}
		set {
			_stageData = value;
			RefreshData();
			ShowGUI();
		}
	}

	/// <summary>
	/// Together with listIndex these give the resting x of a row in UpdateShow: MarginX + IndentX *
	/// listIndex, so with the defaults row 0 rests at -25 and row 3 at 5.
	/// </summary>
	public float MarginX = -25f;
	public float IndentX = 10f;

	/// <summary>
	/// Calls the base first and then binds at most one field per child, chosen by exact name; a
	/// child with an unmatched name is ignored, and a later child with the same name replaces the
	/// earlier binding.
	/// </summary>
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
		
		if (tran.name == "Name")//ダンジョン名
		{
			DUNG_NAME = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "Name2")//ダンジョン名（クリア時）
		{
			DUNG_NAME_CLEAR = tran.gameObject.GetComponent<exSpriteFont>();
		}
        else if (tran.name == "Name_bg")//ダンジョン名の背景
        {
            DUNG_NAME_BG = tran.gameObject.GetComponent<exSpriteBorder>();
        }
		else if (tran.name == "Number")//ダンジョン番号
		{
			DUNG_NUMBER = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "life2")//残機
		{
			DUNG_LIFE = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "battle2")//クリアーに必要なバトル数
		{
			DUNG_BATTLE = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "borderclear")//クリアー済みダンジョンの背景
		{
			CLEAR_BG = tran.gameObject.GetComponent<exSprite>();
		}
        else if (tran.name == "bordercnew")//未クリア
        {
            NEW_BG = tran.gameObject.GetComponent<exSprite>();
        }
        else if (tran.name == "rankbutton1")
        {
            RANK1 = tran.gameObject.GetComponent<exSprite>();
        }
        else if (tran.name == "rankbutton2")
        {
            RANK2 = tran.gameObject.GetComponent<exSprite>();
        }
        else if (tran.name == "new")
        {
            NEWLAB = tran.gameObject.GetComponent<exSprite>();
        }
        else if (tran.name == "cleared")
        {
            CLEARLAB = tran.gameObject.GetComponent<exSprite>();
        }
		else if (tran.name == "rank_number")//クリアー済みダンジョンの評価
		{
			RANK_NUMBER = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "star1")//クリアー済みダンジョンの評価
		{
			STAR_ON[0] = tran.gameObject.GetComponent<exSprite>();
			// The stars start hidden so that none shows until RefreshData turns on the earned
			// ones.
			STAR_ON[0].gameObject.SetActive(false);
		}
		else if (tran.name == "star2")//クリアー済みダンジョンの評価
		{
			STAR_ON[1] = tran.gameObject.GetComponent<exSprite>();
			STAR_ON[1].gameObject.SetActive(false);
		}
		else if (tran.name == "star3")//クリアー済みダンジョンの評価
		{
			STAR_ON[2] = tran.gameObject.GetComponent<exSprite>();
			STAR_ON[2].gameObject.SetActive(false);
		}
        else if (tran.name == "starback")//クリアー済みダンジョンの評価
        {
            this.starback = tran.gameObject; ;
        }
		else if (tran.name == "bordergod")
		{
			GOD_BG = tran.gameObject.GetComponent<exSprite>();
		}
		else if (tran.name == "borderseal")
		{
			SEAL_BG = tran.gameObject.GetComponent<exSprite>();
		}
		else if (tran.name == "borderlock")//ロック表示
		{
			GOD_LOCK = tran.gameObject.GetComponent<exSprite>();
		}
		else if (tran.name == "locktext")//ロック解除条件
		{
			LOCK_TEXT = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "zokusei")//属性
		{
			ZOKUSEI = tran.gameObject.GetComponent<exSprite>();
		}
		else if (tran.name == "bordershindenclear")//新伝クリア
		{
			CLEAR_SHINDEN = tran.gameObject.GetComponent<exSprite>();
		}
		else if (tran.name == "borderevent")//イベントダンジョンの背景
		{
			EVENT_BG = tran.gameObject.GetComponent<exSprite>();
		}
		else if (tran.name == "rank_junior")//序級
		{
			RANK_JUNIOR = tran.gameObject.GetComponent<exSprite>();
		}
		else if (tran.name == "rank_middle")//中級
		{
			RANK_MIDDLE = tran.gameObject.GetComponent<exSprite>();
		}
		else if (tran.name == "rank_senior")//上級
		{
			RANK_SENIOR = tran.gameObject.GetComponent<exSprite>();
		}
		else if (tran.name == "rank_supersenior")//特級
		{
			RANK_SUPERSENIOR = tran.gameObject.GetComponent<exSprite>();
		}
		else if (tran.name == "rank_ultimet")//究極
		{
			RANK_ULTIMET = tran.gameObject.GetComponent<exSprite>();
		}
		else if (tran.name == "rank_superultimet")//超究極
		{
			// Cleared-state backgrounds and name styling begin here. Every background is switched
			// off first, so exactly one of them shows below: event, shinden-clear or the normal
			// clear border.
			RANK_SUPERULTIMET = tran.gameObject.GetComponent<exSprite>();
		}
		else if (tran.name == "rank_god")//神
		{
			RANK_GOD = tran.gameObject.GetComponent<exSprite>();
		}

        else if (tran.name == "guerillagroupe") {   // ゲリラ
            GUERILLA_GROUPE = tran;
            // The countdown group stays hidden until GuerillaSetting activates it; Update only
            // ticks while it is active.
            GUERILLA_GROUPE.gameObject.SetActive(false);
        }
        else if (tran.name == "guerrilla_shadow") {
            GUERRILLA_SHADOW = tran.gameObject;
        }
	}


	/// <summary>
	/// base.ShowGUI runs on every call, but the early return below means later calls add nothing
	/// more.
	/// </summary>
	public override void ShowGUI()
	{
		base.ShowGUI();

		// GetComponent returns the first GUICollider on this GameObject, and the handler is
		// attached to that component.
		GUICollider collider = gameObject.GetComponent<GUICollider>();
		// This handler is added only on the first ShowGUI call, so setting stageData again
		// does not fire the selection and tutorial logic more than once per tap.
		if(touchHandlerAdded) return;
		touchHandlerAdded = true;
		// The handler reads stageData when the tap happens, so it acts on whatever record the row
		// holds then. Its two checks are independent: a tap on an unplayed event row can both
		// select the dungeon and start the tutorial, and the tutorial check looks at neither flg
		// nor the lock.
		collider.onTouchEnded += (_touch, _adjustPosition, flg) => {
			//ロックされていなければ
			if(flg && !stageData.IsLocked && !GUIScreenStageCommon.isInTransition)
				GUIScreenStageCommon.ListPartsSelected(_stageData, null, guerrillaInfo);
			
			//未挑戦イベントのチュートリアル
			if(stageData.BattleNum == 0 && 
			   GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT &&
			   !GUIScreenStageCommon.isInTransition)
			{
				// Setting the flag before the tutorial is created makes further taps skip both
				// branches until OnFinished sets it back to false.
				GUIScreenStageCommon.isInTransition = true;
				GUIMain.CreateTutorialObject();
				// The static path and script name are set before AddComponent, so they are already
				// in place when the new component is created.
				GUITutorialEvent.AssetBundlePath = "Event/TutorialScript";
				GUITutorialEvent.ScriptName = "NotYet";
				GUITutorialEvent tutorial = gameObject.AddComponent<GUITutorialEvent>();
				tutorial.OnFinished += () => GUIScreenStageCommon.isInTransition = false;
			}
		};
	}

	/// <summary>
	/// Turns the row into a limited-time layout. It hides the clear/new backgrounds, labels,
	/// number, rank buttons and star back, then shows the countdown group. It does nothing if the
	/// prefab has no "guerillagroupe" child.
	/// </summary>
	public void GuerillaSetting(GuerrillaDungeonInfo gdInfo) {
		if(GUERILLA_GROUPE != null) {
			isGuerilla = true;
			isGuerillaHide = false;
			if(CLEAR_BG != null) {
				this.CLEAR_BG.gameObject.SetActive(false);
			}
			if(NEW_BG != null) {
                this.NEW_BG.gameObject.SetActive(false);
            }
            if (NEWLAB != null) {
                this.NEWLAB.gameObject.SetActive(false);
            }
            if (CLEARLAB != null) {
                this.CLEARLAB.gameObject.SetActive(false);
            }
            if (DUNG_NUMBER != null) {
                DUNG_NUMBER.gameObject.SetActive(false);
            }
            if (RANK1 != null) {
                RANK1.gameObject.SetActive(false);
            }
            if (RANK2 != null) {
                RANK2.gameObject.SetActive(false);
            }
            if (starback != null) {
                starback.SetActive(false);
            }

			GUERILLA_GROUPE.gameObject.SetActive(true);
			// The countdown texts are looked up only among the direct children of the group. That
			// is why InitChild does not bind them.
			foreach(Transform tran in GUERILLA_GROUPE) {
				if (tran.name == "guerilla_text_count") {
                    GUERILLA_COUNT = tran.gameObject.GetComponent<exSpriteFont>();
					
                }
				else if (tran.name == "guerilla_text_time") {
                    GUERILLA_TIME = tran.gameObject.GetComponent<exSpriteFont>();
                }
				else if (tran.name == "guerilla_text_right") {
					GUERILLA_TEXTRIGHT = tran.gameObject;
				}
			}
			
			// A LimitCount of zero or less hides the right-hand text and the count.
			// GUERILLA_TEXTRIGHT is assumed to exist whenever GUERILLA_COUNT does.
			if(GUERILLA_COUNT != null && gdInfo.LimitCount <= 0) {
				GUERILLA_TEXTRIGHT.SetActive(false);
				GUERILLA_COUNT.gameObject.SetActive(false);
			} else {
			}

			// Stored only when the group exists; without it, guerrillaInfo keeps its earlier value
			// and neither Update nor the tap handler sees gdInfo.
			guerrillaInfo = gdInfo;
		}
    }

	/// <summary>
	/// Rebuilds every visible element from stageData and the current select type. Each element's
	/// active state is set here, so one row object can be refilled for another dungeon.
	/// </summary>
	void RefreshData()
	{
		isWeek = (GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK);
		isEvent = (GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT);

        // On the week screen every rank icon and the tribe icon are hidden first, so at most one
        // rank icon is on after the switch below.
        if (GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK) {
            // DungeonLabel is split at the first '-' only. The part after it picks the week icon,
            // so "3-2" selects "2", and a label with no '-' shows no rank icon.
            string[] temp = stageData.DungeonLabel.Split("-".ToCharArray(), 2);

            if(RANK_JUNIOR != null)
                RANK_JUNIOR.gameObject.SetActive(false);

            if(RANK_MIDDLE != null)
                RANK_MIDDLE.gameObject.SetActive(false);

            if(RANK_SENIOR != null)
                RANK_SENIOR.gameObject.SetActive(false);

            if(RANK_SUPERSENIOR != null)
                RANK_SUPERSENIOR.gameObject.SetActive(false);

            if(RANK_ULTIMET != null)
                RANK_ULTIMET.gameObject.SetActive(false);

            if(RANK_SUPERULTIMET != null)
                RANK_SUPERULTIMET.gameObject.SetActive(false);

            if(RANK_GOD != null)
                RANK_GOD.gameObject.SetActive(false);

            if(ZOKUSEI != null)
                ZOKUSEI.gameObject.SetActive(false);

            if (temp.Length > 1)
            {
                switch (temp[1])
                {
                //１週目
                case "1":
                    // Suffixes "1" to "5" only switch on their icon; the name keeps its position
                    // and the tribe icon stays hidden.
                    RANK_JUNIOR.gameObject.SetActive(true);
                    break;
                //２週目
                case "2":
                    RANK_MIDDLE.gameObject.SetActive(true);
                    break;
                //３週目
                case "3":
                    RANK_SENIOR.gameObject.SetActive(true);
                    break;
                //４週目
                case "4":
                    RANK_SUPERSENIOR.gameObject.SetActive(true);
                    break;
                //５週目
                case "5":
                    RANK_ULTIMET.gameObject.SetActive(true);
                    break;
                //６週目
                case "6":
                    RANK_SUPERULTIMET.gameObject.SetActive(true);

                    // For the sixth and seventh icons, the name and its 316-wide background move
                    // right to make room for the tribe icon.
                    DUNG_NAME.gameObject.transform.localPosition = new Vector3(-126, 32, -12);
                    DUNG_NAME_CLEAR.gameObject.transform.localPosition = new Vector3(-126, 32, -12);
                    DUNG_NAME_BG.gameObject.transform.localPosition = new Vector3(-158, 18, -11);
                    DUNG_NAME_BG.width = 316;

                    if(ZOKUSEI != null)
                        ZOKUSEI.gameObject.SetActive(true);

                    // The tribe icon uses only the first entry of Tribes. A null or empty array
                    // keeps the sprite already set on ZOKUSEI.
                    if(stageData.Tribes != null && stageData.Tribes.Length > 0) {
                        string strZokusei = GetMonsterTribeString(stageData.Tribes[0]);
                        if(strZokusei != null && strZokusei != string.Empty) {
                            Ex2DUtil.ChangeSpriteExSprite(ZOKUSEI, strZokusei);
                        }
                    }
                    break;
                //７週目
                case "7":
                    RANK_GOD.gameObject.SetActive(true);

                    DUNG_NAME.gameObject.transform.localPosition = new Vector3(-126, 32, -12);
                    DUNG_NAME_CLEAR.gameObject.transform.localPosition = new Vector3(-126, 32, -12);
                    DUNG_NAME_BG.gameObject.transform.localPosition = new Vector3(-158, 18, -11);
                    DUNG_NAME_BG.width = 316;

                    if (ZOKUSEI != null)
                        ZOKUSEI.gameObject.SetActive(true);

                    if (stageData.Tribes != null && stageData.Tribes.Length > 0)
                    {
                        string strZokusei = GetMonsterTribeString(stageData.Tribes[0]);
                        if (strZokusei != null && strZokusei != string.Empty)
                        {
                            Ex2DUtil.ChangeSpriteExSprite(ZOKUSEI, strZokusei);
                        }
                    }
                    break;
                // Any suffix other than "1" to "7" leaves all rank icons hidden.
                default:
                    break;
                }
            }
		} else {
            // Outside the week screen the star back is moved to x 214 and the tribe icon is
            // hidden.
            if (starback != null) {
                starback.transform.localPosition = new Vector3(214, 0, -15);
            }
			if(ZOKUSEI != null)
				ZOKUSEI.gameObject.SetActive(false);
		}

		if(isEvent) {
            if (starback != null) {
                starback.SetActive(false);
            }

			// "Junior" is the fallback when the label has no suffix or the suffix is outside 1–5.
			// The result becomes the sprite "Stage02_icon_" + difficulty.
			string difficulty = "Junior";
			
			// For example, label "2-3" splits into "2" and "3", giving "Senior" and the sprite
			// "Stage02_icon_Senior"; a suffix such as "6" keeps the "Junior" fallback.
			string[] temp = stageData.DungeonLabel.Split("-".ToCharArray(), 2);
			
			if (temp.Length > 1)
			{
				switch (temp[1])
				{
				case "1":
					difficulty = "Junior";
					break;
				case "2":
					difficulty = "Middle";
					break;
				case "3":
					difficulty = "Senior";
					break;
				case "4":
					difficulty = "SuperSenior";
					break;
				case "5":
					difficulty = "Ultimet";
					break;
				}
			}
			
			// EVENT_DIFFICULTY is a serialized field and is not bound in InitChild.
			Ex2DUtil.ChangeSpriteExSprite(EVENT_DIFFICULTY, "Stage02_icon_" + difficulty);

            // Only x changes; each label keeps its y and z.
            if(CLEARLAB != null) {
                Vector3 pos = CLEARLAB.transform.localPosition;
                pos.x = -265;
                CLEARLAB.transform.localPosition = pos;
            }

            if(NEWLAB != null) {
                Vector3 pos = NEWLAB.transform.localPosition;
                pos.x = -275;
                NEWLAB.transform.localPosition = pos;
            }
		}

		// A shinden row hides the number and tribe icon after the week branch has run, so these
		// win over the week settings.
		if(isShinden) {
            if(DUNG_NUMBER != null)
                DUNG_NUMBER.gameObject.SetActive(false);

			if(ZOKUSEI != null)
				ZOKUSEI.gameObject.SetActive(false);
        } else {
        }


		// The lock overlay is switched off on each refresh, so a row refilled with an unlocked
		// dungeon drops it; only the locked branches below turn it back on.
		if(GOD_LOCK != null)
			GOD_LOCK.gameObject.SetActive(false);

        if (stageData.IsLocked)
        {
            //クリアー未チェック
            if(NEWLAB != null)
                NEWLAB.gameObject.SetActive(false);

            if(CLEARLAB != null)
                CLEARLAB.gameObject.SetActive(false);

			// 新伝ロック（超究極）
			if(isShinden && shindenDungeonType == 1) {
				if(GOD_LOCK != null)
					GOD_LOCK.gameObject.SetActive(true);
				// The name is cut at its first space, so "Abc Def" gives "Abc"; a name without a
				// space is used whole.
				string dstr = stageData.DungeonName;
				int idx = dstr.IndexOf(" ");
				if(idx != -1) dstr = dstr.Substring(0, idx);
				LOCK_TEXT.text = dstr + "\n超究極級クリアで解除";
				
			}
			
            // イベントロック
            if (isEvent) {
                // クリック時の音抑止
                playSelectSE = false;
                if(GOD_LOCK != null)
                    GOD_LOCK.gameObject.SetActive(true);
                // A locked event dungeon shows "???" only before any battle. Otherwise the lock
                // text is emptied.
                if (stageData.BattleNum == 0)
                {
                    LOCK_TEXT.text = "???";
                }
                else
                {
                    LOCK_TEXT.text = string.Empty;
                }
            }
        }

		if(EVENT_BG != null)
			EVENT_BG.gameObject.SetActive(false);

		if(GOD_BG != null)
			GOD_BG.gameObject.SetActive(false);

		if(SEAL_BG != null)
			SEAL_BG.gameObject.SetActive(false);

		if(CLEAR_SHINDEN != null)
			CLEAR_SHINDEN.gameObject.SetActive(false);

		if(CLEAR_BG != null)
			CLEAR_BG.gameObject.SetActive(false);

		if(NEW_BG != null)
			NEW_BG.gameObject.SetActive(false);

		// The stars are switched off here too, so only the count from the current record shows
		// after the clear branch.
		foreach(exSprite star in STAR_ON) {
			if(star != null) star.gameObject.SetActive(false);
		}

		if (stageData.IsClear)
        {
            // The cleared background follows the order event, then shinden, then the normal clear
            // border.
            if(isEvent) {
                EVENT_BG.gameObject.SetActive(true);
                
            } else if(isShinden) {
                CLEAR_SHINDEN.gameObject.SetActive(true);
            } else {

			    CLEAR_BG.gameObject.SetActive(true);
            }

            if(NEWLAB != null)
                NEWLAB.gameObject.SetActive(false);

		    // In the cleared state the name is drawn with DUNG_NAME_CLEAR, and DUNG_NAME is hidden
		    // just below.
		    if (DUNG_NAME_CLEAR != null)
            {
    			DUNG_NAME_CLEAR.gameObject.SetActive (true);
    			DUNG_NAME_CLEAR.text = stageData.DungeonName;

                if (isWeek)
                {
                    // weekIdx indexes the six colour tables, which have 8 entries. Index 0 gives
                    // black, so weekIdx must be 1–7. For example, weekIdx 2 gives a top colour of
                    // (239,231,216)/255.
                    int tmp = GUIScreenStageSelectWeek.weekIdx;
                    // Each channel is divided by 255f to get Unity's 0–1 range, with alpha fixed
                    // at 1.
                    DUNG_NAME_CLEAR.topColor = new Color(_r_st_t[tmp] / 255f, _g_st_t[tmp] / 255f, _b_st_t[tmp] / 255f, 1);
                    DUNG_NAME_CLEAR.botColor = new Color(_r_st_b[tmp] / 255f, _g_st_b[tmp] / 255f, _b_st_b[tmp] / 255f, 1);
                }
            }
		    if (DUNG_NAME != null)
            {
    			DUNG_NAME.gameObject.SetActive(false);
            }

			// Only non-event rows show a ranking and stars; a cleared event row puts the high star
			// count into RANK_NUMBER instead.
			if(!isEvent) {
				if (RANK_NUMBER != null && stageData.RankAll > 0)
				{
					RANK_NUMBER.gameObject.SetActive(true);
					// Ranks above 9999 show as "圏外" instead of a number. A rank of 0 or less hides
					// the rank text.
					if(stageData.RankAll <= 9999) {
						RANK_NUMBER.scale = Vector3.one * 0.69f;
						RANK_NUMBER.text = stageData.RankAll + "位";
					} else {
						RANK_NUMBER.scale = Vector3.one * 0.69f;
						RANK_NUMBER.text = "圏外";
					}
				} else if(RANK_NUMBER != null) {
					RANK_NUMBER.gameObject.SetActive(false);
				}
			
				//星の初期化
				int cnt = stageData.Star;
				string color = "gold";
				if(cnt > STAR_ON.Length) cnt = STAR_ON.Length;
				for (int i = 0; i < cnt; i++)
				{
					if(i >= STAR_ON.Length) break;
					
					STAR_ON[i].gameObject.SetActive (true);
				}
			} else {
				// Cleared event rows draw the high star count with a yellow-to-orange gradient at
				// 0.69 scale.
				RANK_NUMBER.topColor = Color.yellow;
				RANK_NUMBER.botColor = new Color(1, 0.5f, 0);
				RANK_NUMBER.scale = Vector3.one * 0.69f;
				RANK_NUMBER.text = stageData.HighStarNum.ToString();
			}
		} else {
    		// Uncleared rows: event and shinden rows use the clear-style font for the name, while
    		// normal rows use DUNG_NAME.
    		if (isEvent)
            {
                if(EVENT_BG != null)
                    EVENT_BG.gameObject.SetActive(true);
    			DUNG_NAME.gameObject.SetActive(false);
    			DUNG_NAME_CLEAR.gameObject.SetActive (true);
    			DUNG_NAME_CLEAR.text = stageData.DungeonName;
            } else if(isShinden) {
				// A shindenDungeonType of 0 gets the seal border; any other value gets the god
				// border.
				if(shindenDungeonType == 0) {
                    if(SEAL_BG != null)
                        SEAL_BG.gameObject.SetActive(true);
				} else {
	                if(GOD_BG != null)
                        GOD_BG.gameObject.SetActive(true);
				}
				DUNG_NAME.gameObject.SetActive(false);
    			DUNG_NAME_CLEAR.gameObject.SetActive (true);
    			DUNG_NAME_CLEAR.text = stageData.DungeonName;
            }
            else {
				// Types 5 and 6 choose the seal and god borders for uncleared normal dungeons. Any
				// other type gets the new border.
				if(stageData.Type == 5) {
                    if(SEAL_BG != null)
                        SEAL_BG.gameObject.SetActive(true);
				} else if(stageData.Type == 6) {
                    if(GOD_BG != null)
                        GOD_BG.gameObject.SetActive(true);
				} else {
                    if(NEW_BG != null)
    				    NEW_BG.gameObject.SetActive (true);

				}

			    if (DUNG_NAME != null)
                {
				    DUNG_NAME.gameObject.SetActive (true);
				    DUNG_NAME.text = stageData.DungeonName;

                    //新伝シリーズの名前はグラデーションをかける
                    if (isWeek)
                    {
                        int tmp = GUIScreenStageSelectWeek.weekIdx;
                        DUNG_NAME.topColor = new Color(_r_st_t[tmp] / 255f, _g_st_t[tmp] / 255f, _b_st_t[tmp] / 255f, 1);
                        DUNG_NAME.botColor = new Color(_r_st_b[tmp] / 255f, _g_st_b[tmp] / 255f, _b_st_b[tmp] / 255f, 1);
                    }
                }
			    if (DUNG_NAME_CLEAR != null)
				    DUNG_NAME_CLEAR.gameObject.SetActive (false);
            }

			// The rank text is emptied before the event and non-event cases below decide what to
			// show.
			if(RANK_NUMBER != null)
				RANK_NUMBER.text = string.Empty;
			
			// RefreshData never turns NEWLAB on; it only hides it here when the record is not new,
			// so a new dungeon keeps whatever state the label already had.
			if (!stageData.IsNew)
			{
				if(NEWLAB != null)
					NEWLAB.gameObject.SetActive (false);
			}
			
			if(CLEARLAB != null)
				CLEARLAB.gameObject.SetActive (false);

			// An uncleared event row shows a grey status text in RANK_NUMBER; other uncleared rows
			// hide it.
			if(isEvent) {
				RANK_NUMBER.topColor = Color.grey;
				RANK_NUMBER.botColor = Color.grey;
				RANK_NUMBER.text = "未挑戦";
			} else if(RANK_NUMBER != null)
				RANK_NUMBER.gameObject.SetActive (false);
		}

		if(DUNG_NUMBER != null)
		{
			// The label number is shown only on the normal select screen. Everywhere else it is
			// hidden.
			if(GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.NORMAL)
				DUNG_NUMBER.text = stageData.DungeonLabel;
			else
				DUNG_NUMBER.gameObject.SetActive(false);

		}

		if(DUNG_BATTLE != null)
		{
			//clear battles
			if(stageData.BattleNum > 0)
			{
				DUNG_BATTLE.text = stageData.BattleNum.ToString();
			}
			else
			{
				DUNG_BATTLE.text = "-";
			}
		}
		
		if(DUNG_LIFE != null)
		{
			//life
			if(stageData.Stamina > 0)
			{
				DUNG_LIFE.text = stageData.Stamina.ToString();
			}
			else
			{
				DUNG_LIFE.text = "-";
			}
		}

		if(ZOKUSEI != null) {
		}
				
	}

	/// <summary>
	/// Maps a tribe value to a sprite name. Unknown values and TRIBE_NONE fall back to the beast
	/// sprite.
	/// </summary>
	public static string GetMonsterTribeString(int race) {
		string zoku = "CommonUI01_L_zokusei_beast";

		switch((monsterMasterData.MONSTER_TRIBE)race) {
		case monsterMasterData.MONSTER_TRIBE.TRIBE_NONE:
			zoku = "CommonUI01_L_zokusei_beast";
			break;
		case monsterMasterData.MONSTER_TRIBE.TRIBE_GOD:
			zoku = "CommonUI01_L_zokusei_god";
			break;
		case monsterMasterData.MONSTER_TRIBE.TRIBE_DEVIL:
			zoku = "CommonUI01_L_zokusei_evel";
			break;
		case monsterMasterData.MONSTER_TRIBE.TRIBE_HUMAN:
			zoku = "CommonUI01_L_zokusei_human";
			break;
		case monsterMasterData.MONSTER_TRIBE.TRIBE_BEAST:
			zoku = "CommonUI01_L_zokusei_beast";
			break;
		case monsterMasterData.MONSTER_TRIBE.TRIBE_DRAGON:
			zoku = "CommonUI01_L_zokusei_dragon";
			break;
		case monsterMasterData.MONSTER_TRIBE.TRIBE_NATURE:
			zoku = "CommonUI01_L_zokusei_shizen";
			break;
		default:
			zoku = "CommonUI01_L_zokusei_beast";
			break;
		}

		return zoku;
	}

    // イベントロック解除演出
    public void UnlockEnshutu() {

        Debug.Log("SelectParts UnlockEnshutu");
        if(GOD_LOCK != null)
            GOD_LOCK.gameObject.SetActive(true);
        doUnlockEvent = true;
    }

    /// <summary>
    /// Armed by UnlockEnshutu and cleared by the first OnFinish that follows, so each arming plays
    /// the effect once.
    /// </summary>
    bool doUnlockEvent = false;

    GameObject difGO;
    GameObject unlockGO;

    public void OnFinish() {
        Debug.Log("SelectParts OnFinish! "+ doUnlockEvent);
        // Without a prior UnlockEnshutu, OnFinish only logs.
        if(doUnlockEvent) {
            doUnlockEvent = false;
            
            if(GOD_LOCK != null)
                GOD_LOCK.gameObject.SetActive(false);
            
            // The effect is parented to this row, scaled to 0.7, and destroyed after 3 seconds.
            // OnDestroy also removes it if the row goes away first.
            unlockGO = Instantiate(Resources.Load("WorldMap/sprites/EventUnlock")) as GameObject;
            // Parenting to the row makes the position and 0.7 scale relative to it; z -50 places
            // the effect in front of the row's sprites.
            unlockGO.transform.parent = transform;
            unlockGO.transform.localPosition = new Vector3(0, 0, -50);
            unlockGO.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

            Debug.Log("SelectParts OnFinish! "+ doUnlockEvent);
            // Once Unity has destroyed the effect, unlockGO compares equal to null, so OnDestroy
            // skips it.
            Destroy(unlockGO, 3);
        }
    }
    
    protected override void Update() {
        base.Update();
    
        // Elapsed seconds are Time.time - GetTime truncated to int. For example, with GetTime 100,
        // Time.time 112.7 and OpenRemainingTime 10, elapsed is 12 and 10 - 12 is at most 0, so the
        // window is open. A CloseRemainingTime of 200 then leaves 188 seconds, shown as "03:08".
        if(GUERILLA_GROUPE != null && GUERILLA_GROUPE.gameObject.activeSelf && guerrillaInfo != null &&
                guerrillaInfo.OpenRemainingTime - (int)(Time.time - guerrillaInfo.GetTime) <= 0) {
            int remaining = guerrillaInfo.CloseRemainingTime - (int)(Time.time - guerrillaInfo.GetTime);
            // This recomputes the same value as remaining; while it is positive the time text is
            // refreshed every frame.
            if(guerrillaInfo.CloseRemainingTime - (int)(Time.time - guerrillaInfo.GetTime) > 0) {
                int min = remaining / 60;
                int sec = remaining % 60;
                GUERILLA_TIME.text = min.ToString("00") + ":" + sec.ToString("00");
            }
            else if(!isGuerillaHide) {
                isGuerillaHide = true;
                GUERILLA_TIME.text = "00:00";

                // The keys are iTween's own option names, and the callbacks are looked up by
                // method name on this GameObject, so renaming UpdateHide or GuerillaFinishHide
                // breaks the tween.
                Hashtable ht = new Hashtable();
                ht.Add("oncompletetarget", gameObject);
                ht.Add("oncomplete", "GuerillaFinishHide");
                ht.Add("easetype", "easeOutSine");
                ht.Add("time", 0.2f);
                ht.Add("delay", 0.1f);
                ht.Add("from", 0f);
                ht.Add("to", 1f);
                ht.Add("onupdate", "UpdateHide");
                ht.Add("onupdatetarget", this.gameObject);
                iTween.ValueTo(gameObject, ht);
            }
        }
    }
    
    /// <summary>
    /// The unlock effect is destroyed first if it still exists, and then every bound element is
    /// cleared.
    /// </summary>
    protected override void OnDestroy()
	{
		base.OnDestroy();
		
		if (unlockGO != null) {
			Destroy(unlockGO);
			unlockGO = null;
		}
		
		goClear();
	}
	
	/// <summary>
	/// Calls Clear on each bound element that is not null, and Util.Clear on the countdown group.
	/// </summary>
	void goClear () {
		if(DUNG_NAME != null)	DUNG_NAME.Clear();
	    if(DUNG_NAME_CLEAR != null)	DUNG_NAME_CLEAR.Clear();
	    if(DUNG_NAME_BG != null)	DUNG_NAME_BG.Clear();
		if(DUNG_NUMBER != null)
	    	DUNG_NUMBER.Clear();
	    if(DUNG_LIFE != null)
	    	DUNG_LIFE.Clear();
	    if(DUNG_BATTLE != null)
	    	DUNG_BATTLE.Clear();
	    if(CLEAR_BG != null)
	    	CLEAR_BG.Clear();
        if(NEW_BG != null)
	    	NEW_BG.Clear();
	    if(RANK1 != null)
	    	RANK1.Clear();
	    if(RANK2 != null)
	    	RANK2.Clear();
	    if(NEWLAB != null)
	    	NEWLAB.Clear();
	    if(CLEARLAB != null)
	    	CLEARLAB.Clear();
	    if(RANK_NUMBER != null)
	    	RANK_NUMBER.Clear();
		foreach(exSprite tempSprite in STAR_ON) {
			if(tempSprite != null) {
				tempSprite.Clear();
			}
		}
		if(GOD_BG != null) GOD_BG.Clear();
		if(SEAL_BG != null) SEAL_BG.Clear();
		if(GOD_LOCK != null) GOD_LOCK.Clear();
		if(LOCK_TEXT != null) LOCK_TEXT.Clear();
		if(ZOKUSEI != null) ZOKUSEI.Clear();
		if(CLEAR_SHINDEN != null) CLEAR_SHINDEN.Clear();
		if(EVENT_BG != null) EVENT_BG.Clear();

		if(RANK_JUNIOR != null) RANK_JUNIOR.Clear();
		if(RANK_MIDDLE != null) RANK_MIDDLE.Clear();
		if(RANK_SENIOR != null) RANK_SENIOR.Clear();
		if(RANK_SUPERSENIOR != null) RANK_SUPERSENIOR.Clear();
		if(RANK_ULTIMET != null) RANK_ULTIMET.Clear();
		if(RANK_SUPERULTIMET != null) RANK_SUPERULTIMET.Clear();
		if(RANK_GOD != null) RANK_GOD.Clear();

		if(GUERILLA_GROUPE != null) Util.Clear(GUERILLA_GROUPE);
	}



    #region iTween
    /// <summary>
    /// iTween callback for fading in with val from 0 to 1. Locked rows stop at half alpha. Outside
    /// the week screen, the row slides 30 units in from the left to MarginX + IndentX * listIndex.
    /// </summary>
    public void UpdateShow(float val)
	{
		if(isGuerrilla)
			return;
		
		// A locked row fades in only to half alpha: a val of 1 becomes 0.5.
		if(isLocked)
			val *= 0.5f;

		Vector3 pos = this.gameObject.transform.position;
		if(GUIScreenStageCommon.isNormalSS != GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK) {
			// For example, with MarginX -25, IndentX 10 and listIndex 2, the row moves from x -25
			// to x -5 as val goes 0 to 1.
			pos.x = -30 * (1-val) + (MarginX + IndentX * listIndex);
			this.gameObject.transform.position = pos;
		}

		// 子オブジェクトのスプライトを取得してアルファを設定する
		exSpriteBorder[] sprng = this.transform.GetComponentsInChildren<exSpriteBorder>();
		
		foreach(exSpriteBorder sp in sprng) {
			// The tint's RGB is kept and only alpha is replaced.
			Color spcol = new Color(sp.color.r, sp.color.g, sp.color.b, val );
			sp.color = spcol;
		}
			
		// 子オブジェクトのスプライトを取得してアルファを設定する
		exSprite[] spr = this.transform.GetComponentsInChildren<exSprite>();
		
		foreach(exSprite sp in spr) {
			Color spcol = new Color(sp.color.r, sp.color.g, sp.color.b, val );
			sp.color = spcol;
		}			
			
		// 子オブジェクトのスプライトを取得してアルファを設定する
		exSpriteFont[] sprf = this.transform.GetComponentsInChildren<exSpriteFont>();

		foreach(exSpriteFont sp in sprf) {
			// Inactive or disabled fonts are skipped, so hidden labels keep their own alpha.
			if(sp.gameObject.activeSelf && sp.enabled) {
				Color topCol = new Color(sp.topColor.r, sp.topColor.g, sp.topColor.b, val );
				Color botCol = new Color(sp.botColor.r, sp.botColor.g, sp.botColor.b, val );
				sp.topColor = topCol;
				sp.botColor = botCol;
			}
		}
	}
		
    /// <summary>
    /// Reverse of UpdateShow. Alpha goes to 1 - val, and border and sprite tints are reset to
    /// white. The slide uses a fixed 10, not IndentX, so the two only line up while IndentX is 10.
    /// </summary>
    public void UpdateHide(float val)
	{
		if(isGuerrilla)
			return;

		Vector3 pos = this.gameObject.transform.position;
		if(GUIScreenStageCommon.isNormalSS != GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK) {
			// For example, with MarginX -25 and listIndex 2, x goes from -5 to -35 as val goes
			// from 0 to 1.
			pos.x = -30 * val + (MarginX + 10 * listIndex);
			this.gameObject.transform.position = pos;
		}

		// 子オブジェクトのスプライトを取得してアルファを設定する
		exSpriteBorder[] sprng = this.transform.GetComponentsInChildren<exSpriteBorder>();
		
		foreach(exSpriteBorder sp in sprng) {
			// Unlike UpdateShow, borders and sprites are reset to a white tint, so any earlier
			// colour on them is lost during the fade-out.
			sp.color = new Color( 1f, 1f, 1f, 1-val );
		}
		
		// 子オブジェクトのスプライトを取得してアルファを設定する
		exSprite[] spr = this.transform.GetComponentsInChildren<exSprite>();
		
		foreach(exSprite sp in spr) {
			sp.color = new Color( 1f, 1f, 1f, 1-val );
		}
		
		// 子オブジェクトのスプライトを取得してアルファを設定する
		exSpriteFont[] sprf = this.transform.GetComponentsInChildren<exSpriteFont>();

		foreach(exSpriteFont sp in sprf) {
			if(sp.gameObject.activeSelf && sp.enabled) {
				Color topCol = new Color(sp.topColor.r, sp.topColor.g, sp.topColor.b, 1-val );
				Color botCol = new Color(sp.botColor.r, sp.botColor.g, sp.botColor.b, 1-val );
				sp.topColor = topCol;
				sp.botColor = botCol;
			}
		}
	}

	/// <summary>
	/// Reached only by name through the iTween oncomplete option set in Update; it deactivates the
	/// whole row, which stops Update as well.
	/// </summary>
	private void GuerillaFinishHide() {
		this.gameObject.SetActive(false);
	}

    #endregion

	/// <summary>
	/// Moves the shadow to 122 when a life row is shown and to 84 otherwise. GUERRILLA_SHADOW must
	/// have been found in InitChild.
	/// </summary>
	public void UpdateShadowPos(bool isLife) {
		if(isLife) {
			GUERRILLA_SHADOW.transform.localPosition = new Vector3(0, 122, -2);
		} else {
			GUERRILLA_SHADOW.transform.localPosition = new Vector3(0, 84, -2);
		}
	}


    /// <summary>
    /// Gives every MeshRenderer under the row a new material copy that uses the grayscale shader;
    /// each call makes fresh copies.
    /// </summary>
    public void SetGrayScale() {
        Material tempMaterial;
		// Shader.Find looks the shader up by name at runtime, so it must be included in the build.
		Shader tempShader = Shader.Find("Custom/Alpha Blended Grayscale");
		
		// Inactive children are included. Each renderer gets its own material copy, so other
		// objects sharing the material keep their colours.
		MeshRenderer[] tempMeshRenderer = this.gameObject.transform.GetComponentsInChildren<MeshRenderer>(true);
		foreach(MeshRenderer render in tempMeshRenderer) {
			tempMaterial = new Material(render.material);
			tempMaterial.shader = tempShader;
			render.material = tempMaterial;
		}
    }

}
