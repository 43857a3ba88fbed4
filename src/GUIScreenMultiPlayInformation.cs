/*
 * Shows the multiplayer party check dialog. The static Show opens the common dialog named
 * MultiPlayInformationDialog and remembers it in activeDialog, while SetMonsterList hands in the
 * party through a static field, so it must be set before the dialog shows. Awake finds child
 * objects by name: three tab buttons with On/Off textures, three template plates, the attack and
 * magic labels of five colour plates, and two status bases. Each tab touch and the instance Show
 * call UpdateButton, which redraws the tabs, clones one row per monster from the current tab's
 * template and sums the party totals. Show then writes those totals into one of the two status
 * bases.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
///  USM2013 マルチプレイのパーティー確認用
///  * 現在のスクロース用ダイアログ
/// </summary>
public class GUIScreenMultiPlayInformation : CommonDialog
{
	//**********************************************
	//** プレイヤーの選択しているパーティ番号.
	//**********************************************
	public static int	partyNum;
	
    // Red モンスターLvsリーダースキル.
	private GameStringsFont		REDAP_NUM;	//Red 攻撃リーダー
	private GameStringsFont		REDMP_NUM;	//Red 魔法リーダー
	
	// Green モンスターLvsリーダースキル.
	private GameStringsFont		GREENAP_NUM;	//Green 攻撃リーダー
	private GameStringsFont		GREENMP_NUM;	//Green 魔法リーダー
	
	// Blue モンスターLvsリーダースキル.
	private GameStringsFont		BLUEAP_NUM;	//Blue 攻撃リーダー
	private GameStringsFont		BLUEMP_NUM;	//Blue 魔法リーダー
	
	// Yellow モンスターLvsリーダースキル.
	private GameStringsFont		YELLOWAP_NUM;	//Yellow 攻撃リーダー
	private GameStringsFont		YELLOWMP_NUM;	//Yellow 魔法リーダー
	
	// Purple モンスターLvsリーダースキル.
	private GameStringsFont		PURPLEAP_NUM;	//Purple 攻撃リーダー
	private GameStringsFont		PURPLEMP_NUM;	//Purple 魔法リーダー

	/* | | モンスターボタン表示. | | */
    private GameStringsFont		gsfTitle;		// ゲームストリングスフォント.
	/// <summary>
	/// The three plates are templates hidden in Awake, and only their clones are shown: the status
	/// plate for tab 0, the action skill plate for tab 1 and the auto skill plate for tab 2.
	/// </summary>
	private GameObject			monsterStatus;  // ステータスプレート.
	private GameObject			monsterActionSkill;	//アクションスキルプレート.
	private GameObject			monsterAutoSkill;	//オートスキルプレート.
	
	//モンスター状態表示参照オブジェクト.
	private GameObject[]		partyMember			= new GameObject[5];
	
	/* | | ボタン処理に必要な。 | | */
	private GUICollider[]		buttonC				= new GUICollider[3];			//ボタンのコライダー.
	/// <summary>
	/// Indexed by tab number: 0 left, 1 centre, 2 right. UpdateButton indexes these with buttonNum
	/// and touches every slot, so all six textures must be found in Awake.
	/// </summary>
	private GameObject[]		buttonOn			= new GameObject[3];			//押された状態のテクスチャ.
	private GameObject[]		buttonOff			= new GameObject[3];			//押されていない状態のテクスチャ.
	private bool[]				buttonF				= new bool[3];
	/// <summary>
	/// Only one dialog is tracked. Each static Show replaces it, and both close paths clear it.
	/// </summary>
	private static GameObject	activeDialog		= null;							//ダイアログ.
	
	/* | | モンスター情報用リスト. | | */
	private static List<MonsterData> m_MonsterList	= null;
	
    /* | | ゲームストリングスフォント. | | */
    private GameStringsFont     gsfTotalHP;     // 合計HPの表示用.
    private GameStringsFont     gsfTotalCost;   // 合計コストの表示用.
    private GameStringsFont     gsfMaxCost;     // 最大コストの表示用.

    /* | | エンドレスボス情報リスト. | | */
    private GameObject          STATUS_BASE_0;
    /// <summary>
    /// STATUS_BASE_1 and its exSpriteFont labels stand in for STATUS_BASE_0 when
    /// GUIViewEndlessPartySet.instance exists. Show activates one of the two and hides the other.
    /// </summary>
    private GameObject          STATUS_BASE_1;
    private exSpriteFont        t_hp;
    private exSpriteFont        t_attack;       
    private exSpriteFont        t_mgk;

	/* | | コストとかそういうのを表示の為の変数. | | */
	private int					totalcost;			//パーティーコスト
	private int					totalhp;			//パーティーヒットポイント.
	private int					totalrc;			//パーティー回復.
	private	int					totalmp;			//パーティー魔法.
	private int					totalAttack;		//パーティー攻撃力の合計.

	/**
	 * パーティー表示No.
	 * */
	private	int					buttonNum			= 0;

	/**
	 * ダイアログを表示.
	 * @param System.Action<int> action
	 * @retuen GameObject
	 */
	public static GameObject Show(System.Action<int> action = null)
	{
		// The returned object is also stored, so that CloseActiveDialog can reach its component
		// later.
		activeDialog = GUIMain.ShowCommonDialog(action, "MultiPlayInformationDialog");
		return activeDialog;
	}

	/**
	 * アクティブなダイアログを閉じます.
	 * @param 	void
	 * @retuen  void
	 */
	public static void CloseActiveDialog()
	{
		if (activeDialog != null)
		{
			GUIScreenMultiPlayInformation gscf	=	activeDialog.GetComponent<GUIScreenMultiPlayInformation>();

			gscf.ClosePanel();
	        // Cleared so that a second call does nothing until Show runs again.
	        activeDialog	=	null;
		}
	}

    /**
     * ×ボタンを押した際の処理.
     */
    private void PushCloseButton()
    {
		base.ClosePanel();		//自分を閉じる処理.
        // Clears the shared reference as well, so CloseActiveDialog will not try to close this
        // dialog again.
        activeDialog		=	null;
    }

	
	/**
	 * ひとつ下の子列も探索する.
	 * @return GameStringsFont
	 */
	private GameStringsFont SearchSF(Transform tr, string st)
	{
		//何かしらの子が存在した場合検索していく作り.
		foreach (Transform _tr in tr)
		{ 
			// Depth first: a child's whole subtree is searched before its next sibling. The first
			// name match ends the search, even if that object has no GameStringsFont, in which
			// case the result is null.
			if (_tr.name == st)	//指定した名前を持つものだけ取り出す.
			{
				return _tr.GetComponent<GameStringsFont>();
			}
			GameStringsFont found = SearchSF(_tr, st);
			if (found != null)
			{
				return found;
			}
		}
		// Reached for a leaf, or when no descendant has the given name.
		return null;
	}

	/**
	 * ボタンを、 初期化する.
	 * */
	private void UpdateButton()
	{
		// Every tab is first set to its Off look, then the selected one is switched on. With
		// buttonNum 1, only buttonOn[1], buttonOff[0] and buttonOff[2] stay visible.
		buttonOn[0].SetActive(false);
		buttonOn[1].SetActive(false);
		buttonOn[2].SetActive(false);
		buttonOff[0].SetActive(true);
		buttonOff[1].SetActive(true);
		buttonOff[2].SetActive(true);
		buttonOn[buttonNum].SetActive(true);
		buttonOff[buttonNum].SetActive(false);
		// The rows are rebuilt on every tab change because each tab clones a different template
		// plate.
		UpdateMonsterPartyParam();
        // Called last, once the new rows are already children of this object.
        this.GetComponent<SetSortingOrder>().SettingSortingOrder();
	}

	/**
	 * パーティのデータ初期化.
	 */
	public static void SetMonsterList(List<MonsterData> list)
	{
		// Only the reference is stored. The rows and totals pick it up at the next UpdateButton,
		// which Show calls.
		m_MonsterList = list;
	}
	
    /**
     * 初期化処理.
     */
    protected override void Awake()
	{
		base.Awake();

		//リストの中身を初期化.
		for(int i = 0; i < 5; i++)
		{
			partyMember[i] = null;
		}

		//オブジェクト内のボタンの参照の登録.
		foreach (Transform tr in this.transform)
		{
			// Only direct children are matched by name here. The tab buttons are looked for one
			// level deeper, under TabButton, and their On and Off textures one level below that.
			if (tr.name == "TabButton")
			{
				foreach (Transform tr2 in tr)
				{
					if (tr2.name == "LeftButton")	//タブボタンの左の設定をする.
					{
						buttonC[0] = tr2.GetComponent<GUICollider>();
						if (buttonC[0] != null)
						{
							// Each tab handler sets the tab index and rebuilds through
							// UpdateButton. The lambda captures this instance, so a touch always
							// rebuilds this dialog.
							buttonC[0].onTouchBegan += (touch, pos) =>
							{
								buttonNum = 0;	//Noを変更.
								UpdateButton();	//ボタンの状態を再初期化する.
							};
						}
						foreach (Transform tr3 in tr2)	//配下の処理.
						{
							if (tr3.name == "On")	//ボタンがおされていた場合のON.
							{
								buttonOn[0] = tr3.gameObject;
							}
							else if (tr3.name == "Off")	//おされてない場合.
							{
								buttonOff[0] = tr3.gameObject;
							}
						}
					}
					else if (tr2.name == "CenterButton")	//タブボタンの真ん中の設定をする.
					{
						buttonC[1] = tr2.GetComponent<GUICollider>();
						if (buttonC[1] != null)
						{
							buttonC[1].onTouchBegan += (touch, pos) =>
							{
								buttonNum = 1;	//Noを変更.
								UpdateButton();	//ボタンの状態を再初期化する.
							};
						}
						foreach (Transform tr3 in tr2)	//配下の処理.
						{
							if (tr3.name == "On")	//ボタンがおされていた場合のON.
							{
								buttonOn[1] = tr3.gameObject;
							}
							else if (tr3.name == "Off")	//おされてない場合.
							{
								buttonOff[1] = tr3.gameObject;
							}
						}
					}
					else if (tr2.name == "RightButton")	//タブボタンの右の設定をする.
					{
						buttonC[2] = tr2.GetComponent<GUICollider>();
						if (buttonC[2] != null)
						{
							buttonC[2].onTouchBegan += (touch, pos) =>
							{
								buttonNum = 2;	//Noを変更.
								UpdateButton();	//ボタンの状態を再初期化する.
							};
						}
						foreach (Transform tr3 in tr2)	//配下の処理.
						{
							if (tr3.name == "On")	//ボタンがおされていた場合のON.
							{
								buttonOn[2] = tr3.gameObject;
							}
							else if (tr3.name == "Off")	//おされてない場合.
							{
								buttonOff[2] = tr3.gameObject;
							}
						}
					}
				}
			}
			/* | | 以下 各表示のステータスプレートの切り替え用処理.| | */
			else if (tr.name == "MonsterStatusPlate")
			{
				monsterStatus = tr.gameObject;
				// The templates are hidden so that only their clones, made in
				// UpdateMonsterPartyParam, appear on screen.
				monsterStatus.SetActive(false);
			}
			else if (tr.name == "MonsterActionSkillPlate")
			{
				monsterActionSkill = tr.gameObject;
				monsterActionSkill.SetActive(false);
			}
			else if (tr.name == "MonsterAutoSkillPlate")
			{
				monsterAutoSkill = tr.gameObject;
				monsterAutoSkill.SetActive(false);
			}
            /* | | 以下 マルチリーダースキル.| | */
            else if (tr.name == "PlateRed")
			{
                // SearchSF looks at any depth under the plate, so ATTACK_NUM and MAGIC_NUM need
                // not be direct children. A label that is not found stays null and is skipped when
                // texts are written.
                REDAP_NUM = SearchSF(tr, "ATTACK_NUM");
				REDMP_NUM = SearchSF(tr, "MAGIC_NUM");
			}
			else if (tr.name == "PlateGreen")
			{
                GREENAP_NUM = SearchSF(tr, "ATTACK_NUM");
                GREENMP_NUM = SearchSF(tr, "MAGIC_NUM");
			}
			else if (tr.name == "PlateBlue")
			{
                BLUEAP_NUM = SearchSF(tr, "ATTACK_NUM");
                BLUEMP_NUM = SearchSF(tr, "MAGIC_NUM");
			}
			else if (tr.name == "PlateYellow")
			{
                YELLOWAP_NUM = SearchSF(tr, "ATTACK_NUM");
                YELLOWMP_NUM = SearchSF(tr, "MAGIC_NUM");
			}
			else if (tr.name == "PlatePurple")
			{
                PURPLEAP_NUM = SearchSF(tr, "ATTACK_NUM");
                PURPLEMP_NUM = SearchSF(tr, "MAGIC_NUM");
			}
            else if (tr.name == "Title")
            {
                gsfTitle = tr.gameObject.GetComponent<GameStringsFont>();
            }
            /* | | 以下ゲームストリングスフォント.| | */
            else if (tr.name == "STATUS_BASE_0")
            {
                STATUS_BASE_0 = tr.gameObject;
                // Both status bases look only at their direct children. A label that is not found
                // stays null and is skipped in Show.
                foreach (Transform tr2 in tr)
                {
                    if (tr2.name == "TOTAL_HP")
                    {
                        gsfTotalHP = tr2.gameObject.GetComponent<GameStringsFont>();
                    }
                    if (tr2.name == "TOTAL_COST")
                    {
                        gsfTotalCost = tr2.gameObject.GetComponent<GameStringsFont>();
                    }
                    if (tr2.name == "MAX_COST")
                    {
                        gsfMaxCost = tr2.gameObject.GetComponent<GameStringsFont>();
                    }
                }
            }
            else if (tr.name == "STATUS_BASE_1")
            {
                STATUS_BASE_1 = tr.gameObject;
                foreach (Transform tr2 in tr)
                {
                    if (tr2.name == "t_attack")
                    {
                        t_attack = tr2.gameObject.GetComponent<exSpriteFont>();
                    }
                    if (tr2.name == "t_hp")
                    {
                        t_hp = tr2.gameObject.GetComponent<exSpriteFont>();
                    }
                    if (tr2.name == "t_mgk")
                    {
                        t_mgk = tr2.gameObject.GetComponent<exSpriteFont>();
                    }
                }

            }
        }
	}

    /**
     * ダイアログ初期化.
     */
    public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
	{
		// base.Show runs first, then UpdateButton rebuilds the rows and fills the totals printed
		// below. Writing the labels before that would print the zeros or previous values.
		base.Show(f, sizeX, sizeY, aT);
		UpdateButton();

        // When the endless party set screen exists, HP, magic and attack totals go to
        // STATUS_BASE_1. Otherwise STATUS_BASE_0 shows HP, cost and the user's maximum party cost.
        if (GUIViewEndlessPartySet.instance != null)
        {
            STATUS_BASE_0.SetActive(false);
            STATUS_BASE_1.SetActive(true);
            if (t_hp != null)
            {
                t_hp.text = totalhp.ToString();
            }
            if (t_mgk != null)
            {
                t_mgk.text = totalmp.ToString();
            }
            if (t_attack != null)
            {
                t_attack.text = totalAttack.ToString();
            }
        }
        else
        {
            STATUS_BASE_1.SetActive(false);
            STATUS_BASE_0.SetActive(true);
            if (gsfTotalHP != null)
            {
                gsfTotalHP.text = totalhp.ToString();
            }
            if (gsfTotalCost != null)
            {
                gsfTotalCost.text = totalcost.ToString();
            }
            if (gsfMaxCost != null)
            {
                gsfMaxCost.text = masterDataManager.Instance.userDataInfo.PartyCostMax.ToString();
            }

        }
	}

	/**
	 * パーティ情報の更新.
	 */
	private void UpdateMonsterPartyParam()
	{
        //総コスト、体力、回復力、魔力.
		totalcost = 0;
		// The totals start from zero on every rebuild, so switching tabs never counts the party
		// twice. They cover only monsters whose master parameters were found and do not depend on
		// the selected tab.
		totalhp = 0;
		totalrc = 0;
		totalmp = 0;
		totalAttack = 0;

        //クリエイター用変数.
		string createrSkillName = string.Empty; 
		// Filled from the first monster whose parameters are found.
		string createrSkillDetail = string.Empty;

		//リストにあるデータを表示用に作り直す.
		for(int i = 0; i < 5; i++)
		{
			// Rows from the previous rebuild are destroyed before new ones are cloned, so rows of
			// the former tab do not stay on screen.
			if (partyMember[i] != null)
			{	
				//いったん削除.
				Destroy(partyMember[i]);
				partyMember[i] = null;
			}
        }

		//計算作業開始.
		int monsterNum = 0;
		// With a null list no rows are made and the totals stay at zero, while the colour labels
		// keep their previous text.
		if (m_MonsterList != null)
		{
			/* | | 各モンスター、合計のデータを計算してゆく作り.| | */
			int		REDAP		= 0;
			int		REDMP		= 0;
			int		GREENAP		= 0;
			int		GREENMP		= 0;
			int		BLUEAP		= 0;
			int		BLUEMP		= 0;
			int		YELLOWAP	= 0;
			int		YELLOWMP	= 0;
			int		PURPLEAP	= 0;
			int		PURPLEMP	= 0;
			// A local count of monsters whose parameters were found, separate from the static
			// field of the same name. It picks each row's slot and height.
			int		partyNum	= 0;
			
			//繰り返し処理ではいる.
			foreach( MonsterData data in m_MonsterList)
			{
				// param stays null for a null entry, which then adds nothing to any total.
				MonsterParameter	param	= null;
				
				if (data != null)
				{
					GameObject		listObj	= null;
					// Template chosen by tab: 0 status, 1 action skill, 2 auto skill.
					if (buttonNum == 0 && monsterStatus != null) //タブ先に合わせた配置にする.
					{
						listObj = Instantiate(monsterStatus) as GameObject;
					}
					else if (buttonNum == 1 && monsterActionSkill != null)
					{
						listObj = Instantiate(monsterActionSkill) as GameObject;
					}
					else if (buttonNum == 2 && monsterAutoSkill != null)
					{
						listObj = Instantiate(monsterAutoSkill) as GameObject;
					}
					listObj.SetActive(true);	//表示.
					// The slot index is the count of earlier monsters with parameters.
					partyMember[partyNum] = listObj;

					if (listObj != null) {
						// マスターデータからモンスター固有のパラメーターを取得.
						param	= MonsterManager.GetMonsterParamByMID(data.monsterId);
						GUIListPartsMonsterPartyInfo	listPartsMonsterPartyInfo	= listObj.GetComponent<GUIListPartsMonsterPartyInfo>();
						listPartsMonsterPartyInfo.ResetInitChild (listObj.transform);
						listPartsMonsterPartyInfo.Build(data);

						/* | | フォーマット,などの設定をする. | | */
						listObj.transform.parent = this.transform;
						listObj.transform.localScale = Vector3.one;
						// Rows stack downward 98 units apart, starting 14 above the status
						// template's y whatever the tab. With the template at y 100, slots 0, 1
						// and 2 land at 114, 16 and -82, at z -5.
						listObj.transform.localPosition = new Vector3(0f, monsterStatus.transform.localPosition.y + 14f - partyNum*98.0f, -5.0f);

					}
				}
				
				// The totals use level-based HP, recovery, magic and attack from MonsterManager,
				// and cost from the master parameters. The colour sums use the same level-based
				// attack but the monster's own mp field.
				if (param != null)		//ステータスを計算をしているだけ.
				{
					/* | | 合計のパラメーター. | | */
					totalcost	+= param.cost;	//パーティのコスト.
					totalhp		+= MonsterManager.GetHPBy(data.monsterId, data.level);	//体力.
					totalrc		+= MonsterManager.GetRecoverBy(data.monsterId, data.level);	//回復.
					totalmp		+= MonsterManager.GetMPBy(data.monsterId, data.level);	//魔力
					int				attr	= param.attr;		//属性取得.
					int				ap		= MonsterManager.GetAttackBy(data.monsterId, data.level);    //攻撃力.
					int				mp		= data.mp;		//魔力.

					/* | | 主人公モンスター(クリエイター自身)の設定. | | */
					if(partyNum == 0)
					{
						// This branch runs only for the first monster with parameters, because
						// partyNum is raised right after it.
						createrSkillName	= MonsterManager.GetLeaderSkillName(data.skillId);
						createrSkillDetail	= MonsterManager.GetLeaderSkillExplain(data.skillId);
					}
					
					/* | | リーダースキルの効果を計算して表示する作り.| | */

					//加算...
					partyNum ++;
					
					//属性ごとに加算していく作り.
					if (attr == 1)	//Red
					{
						// Attribute codes: 1 Red, 2 Blue, 3 Green, 4 Yellow, 5 Purple. Any other
						// code adds only to totalAttack.
						REDAP += ap;
						REDMP += mp;
					}
					else if(attr == 4)	//Yellow
					{
						YELLOWAP += ap;
						YELLOWMP += mp;
					}
					else if(attr == 3)	//Green
					{
						GREENAP += ap;
						GREENMP += mp;
					}
					else if(attr == 2)	//Blue
					{
						BLUEAP += ap;
						BLUEMP += mp;
					}
					else if(attr == 5)	//Purple
					{
						PURPLEAP += ap;
						PURPLEMP += mp;
					}
					// Every monster with parameters adds its attack here, whatever its attribute.
					totalAttack	+= ap;
				}
			}
			/* | | 各属性ごとの数値を出してゆく作り. | | */
			if (REDAP_NUM != null)
			{
				// Each label shows the attack or magic sum of that colour's monsters. A colour
				// with no monsters shows 0.
				REDAP_NUM.text = REDAP.ToString();
			}
			if (REDMP_NUM != null)
			{
				REDMP_NUM.text = REDMP.ToString();
			}
			if (GREENAP_NUM != null)
			{
				GREENAP_NUM.text = GREENAP.ToString();
			}
			if (GREENMP_NUM != null)
			{
				GREENMP_NUM.text = GREENMP.ToString();
			}
			if (BLUEAP_NUM != null)
			{
				BLUEAP_NUM.text = BLUEAP.ToString();
			}
			if (BLUEMP_NUM != null)
			{
				BLUEMP_NUM.text = BLUEMP.ToString();
			}
			if (YELLOWAP_NUM != null)
			{
				YELLOWAP_NUM.text = YELLOWAP.ToString();
			}
			if (YELLOWMP_NUM != null)
			{
				YELLOWMP_NUM.text = YELLOWMP.ToString();
			}
			if (PURPLEAP_NUM != null)
			{
				PURPLEAP_NUM.text = PURPLEAP.ToString();
			}
			if (PURPLEMP_NUM != null)
			{
				PURPLEMP_NUM.text = PURPLEMP.ToString();
			}
		}
    }
}
