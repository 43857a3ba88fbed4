/*
 * Shows a dialog that summarizes the monsters MonsterManager currently reports as selected. It
 * builds one row per monster, cloned from a template that matches the active tab, fills five
 * colored plates with per-attribute attack and magic sums, and shows party totals. Awake finds
 * every widget by child name, hides the three row templates and wires the three tab colliders to
 * set buttonNum and call UpdateButton. UpdateButton lights the chosen tab and calls
 * UpdateMonsterPartyParam, which destroys the previous rows, rebuilds them and recomputes the
 * total fields. Show calls UpdateButton first so those totals are current, then writes them into
 * one of two status layouts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GUIScreenMonsterSelectInformation : CommonDialog
{
	/// <summary>
	/// パーティ番号.
	/// </summary>
	public static int partyNum;

	/// <summary>
	/// 赤色・属性攻撃力.
	/// </summary>
	private GameStringsFont REDAP_NUM;

	/// <summary>
	/// 赤色・属性魔法力.
	/// </summary>
	private GameStringsFont REDMP_NUM;

	/// <summary>
	/// 緑色・属性攻撃力.
	/// </summary>
	private GameStringsFont GREENAP_NUM;


	/// <summary>
	/// 緑色・属性魔法力.
	/// </summary>
	private GameStringsFont GREENMP_NUM;



	/// <summary>
	/// 青色・属性攻撃力.
	/// </summary>
	private GameStringsFont BLUEAP_NUM;

	/// <summary>
	/// 青色・属性魔法力.
	/// </summary>
	private GameStringsFont BLUEMP_NUM;

	/// <summary>
	/// 黄色・属性攻撃力.
	/// </summary>
	private GameStringsFont YELLOWAP_NUM;

	/// <summary>
	/// 黄色・属性魔法力.
	/// </summary>
	private GameStringsFont YELLOWMP_NUM;



	/// <summary>
	/// 紫色・属性攻撃力.
	/// </summary>
	private GameStringsFont PURPLEAP_NUM;


	/// <summary>
	/// 紫色・属性魔法力.
	/// </summary>
	private GameStringsFont PURPLEMP_NUM;


	/// <summary>
	/// タイトル.
	/// </summary>
	private GameStringsFont gsfTitle;

	/// <summary>
	/// モンスターステータス.
	/// </summary>
	private GameObject monsterStatus = null;

	/// <summary>
	/// モンスターのアクションスキル.
	/// </summary>
	private GameObject monsterActionSkill = null;

	/// <summary>
	/// モンスターのオートスキル.
	/// </summary>
	private GameObject monsterAutoSkill = null;

	// TOTAL 表示1

	/// <summary>
	/// ステータス表示（非エンドフェイス時１）.
	/// </summary>
	private GameObject STATUS_BASE_0 = null;

	/// <summary>
	/// ステータス表示（非エンドフェイス時２）.
	/// </summary>
	private GameObject STATUS_BASE_1 = null;

	/// <summary>
	/// 合計HPテキスト.
	/// </summary>
	private exSpriteFont t_hp;

	/// <summary>
	/// 合計攻撃力テキスト.
	/// </summary>
	private exSpriteFont t_attack;

	/// <summary>
	/// 合計魔法力テキスト.
	/// </summary>
	private exSpriteFont t_mgk;

	// TOTAL 表示2

	/// <summary>
	/// 合計HP数.
	/// </summary>
	private GameStringsFont gsfTotalHP;

	/// <summary>
	/// 合計コスト数.
	/// </summary>
	private GameStringsFont gsfTotalCost;

	/// <summary>
	/// 最大コスト数.
	/// </summary>
	private GameStringsFont gsfMaxCost;

	/// <summary>
	/// タブボタン.
	/// </summary>
	private GUICollider[] buttonC = new GUICollider[3];

	/// <summary>
	/// タブボタンON.
	/// </summary>
	private GameObject[] buttonOn = new GameObject[3];

	/// <summary>
	/// タブボタンOff.
	/// </summary>
	private GameObject[] buttonOff = new GameObject[3];

	/// <summary>
	/// ボタンのフラグ.
	/// </summary>
	private bool[] buttonF = new bool[3];

	/// <summary>
	/// ボタンをおした状態を保存しておく.
	/// </summary>
	private int buttonNum;

	/// <summary>
	/// パーティ一覧.
	/// </summary>
	private GameObject[] partyMember = new GameObject[5];

	/// <summary>
	/// 合計コスト.
	/// </summary>
	private int totalcost;

	/// <summary>
	/// 合計HP.
	/// </summary>
	private int totalhp;

	/// <summary>
	/// 合計回復.
	/// </summary>
	private int totalrc;

	/// <summary>
	/// 合計マジカ.
	/// </summary>
	private int totalmp;

	/// <summary>
	/// 合計攻撃.
	/// </summary>
	private int totalAttack;


	/// <summary>
	/// Depth-first search below tr for the first descendant named st. Each child is checked and
	/// then searched into before the next sibling is tried. The first name match ends the search
	/// and returns its GameStringsFont, or null if that object has none. Null is also returned when
	/// no descendant matches.
	/// </summary>
	private GameStringsFont SearchSF(Transform tr , string st)
	{
		foreach ( Transform tf in tr)
		{
			if( tf.name == st )
			{
				return tf.GetComponent<GameStringsFont>();
			}
			else
			{
				GameStringsFont found = SearchSF( tf , st );
				if( found != null )
				{
					return found;
				}
			}
		}
		return null;
	}



	/// <summary>
	/// タブボタンを押したとき.
	/// </summary>
	void UpdateButton(  )
	{
		// All three tabs are switched off first so that only the tab at buttonNum ends up lit.
		// buttonNum has to be 0 to 2, and all six On/Off objects have to have been found in Awake,
		// since they are used without null checks.
		buttonOn[0].SetActive( false );
		buttonOn[1].SetActive( false );
		buttonOn[2].SetActive( false );

		buttonOff[0].SetActive( true  );
		buttonOff[1].SetActive( true );
		buttonOff[2].SetActive( true );

		buttonOn[buttonNum].SetActive( true );
		buttonOff[buttonNum].SetActive( false );

		// モンスターの情報をリフレッシュする
		UpdateMonsterPartyParam ();
	}

	/// <summary>
	/// Awake this instance.
	/// </summary>
	override protected void Awake()
	{
		base.Awake();
		// Row slots start empty so UpdateMonsterPartyParam has nothing to destroy on its first
		// run.
		for(int i = 0; i < 5 ; i++ )
		{
			partyMember[i] = null;
		}

		// Only direct children of the dialog are matched by name. Unknown names are ignored, and a
		// child that isn't found leaves its field null.
		foreach (Transform tc in gameObject.transform)
		{
			// タブボタンを検索
			if(tc.name == ("TabButton"))
			{
				foreach (Transform comp in tc)
				{
					// ボタンの本体オブジェクト
					if(comp.name == ("LeftButton"))
					{

						buttonC[0] = comp.GetComponent<GUICollider>();
						if(buttonC[0] != null)
						{

							// The lambda captures this dialog and records its tab index before
							// refreshing. buttonNum therefore also decides which template
							// UpdateMonsterPartyParam clones for each row.
							buttonC[0].onTouchBegan += ( Touch touch, Vector2 pos ) =>
							{
								buttonNum = 0;
								UpdateButton();
							};
						}

						foreach (Transform comp2 in comp)
						{

							// On表示
							if( comp2.name == "On"  )
							{
								buttonOn[0] = comp2.gameObject;
							}
							// Off表示
							else if( comp2.name == "Off"  )
							{
								buttonOff[0] = comp2.gameObject;
							}
						}
					}
					// ボタンの本体オブジェクト
					else if(comp.name == ("CenterButton"))
					{

						buttonC[1] = comp.GetComponent<GUICollider>();
						if(buttonC[1] != null)
						{

							buttonC[1].onTouchBegan += ( Touch touch, Vector2 pos ) =>
							{
								buttonNum = 1;
								UpdateButton();
							};
						}

						foreach (Transform comp2 in comp)
						{

							// On表示
							if( comp2.name == "On"  )
							{
								buttonOn[1] = comp2.gameObject;
							}
							// Off表示
							else if( comp2.name == "Off"  )
							{
								buttonOff[1] = comp2.gameObject;
							}
						}
					}
					// ボタンの本体オブジェクト
					else if(comp.name == ("RightButton"))
					{

						buttonC[2] = comp.GetComponent<GUICollider>();
						if(buttonC[2] != null)
						{

							buttonC[2].onTouchBegan += ( Touch touch, Vector2 pos ) =>
							{
								buttonNum = 2;
								UpdateButton();
							};
						}

						foreach (Transform comp2 in comp)
						{

							// On表示
							if( comp2.name == "On"  )
							{
								buttonOn[2] = comp2.gameObject;
							}
							// Off表示
							else if( comp2.name == "Off"  )
							{
								buttonOff[2] = comp2.gameObject;
							}
						}
					}
				}
			}

			// モンスター編成情報１
			else if(tc.name == ("MonsterStatusPlate"))
			{
				monsterStatus = tc.gameObject;
				// The three plates act only as templates: they stay hidden, and
				// UpdateMonsterPartyParam clones the one matching buttonNum for every row.
				monsterStatus.SetActive(false);
			}
			// モンスター編成情報２
			else if(tc.name == ("MonsterActionSkillPlate"))
			{
				monsterActionSkill = tc.gameObject;
				monsterActionSkill.SetActive(false);
			}

			// モンスター編成情報３
			else if(tc.name == ("MonsterAutoSkillPlate"))
			{
				monsterAutoSkill = tc.gameObject;
				monsterAutoSkill.SetActive(false);
			}

			// 属性ボーナス情報１ -左上
			else if(tc.name == ("PlateRed"))
			{
				// Each colored plate holds an attack label and a magic label, which SearchSF finds
				// anywhere beneath it.
				REDAP_NUM = SearchSF( tc , "ATTACK_NUM"); 
				REDMP_NUM = SearchSF( tc , "MAGIC_NUM");
			}
			// 属性ボーナス情報２ -左下
			else if(tc.name == ("PlateGreen"))
			{
				GREENAP_NUM = SearchSF(tc,"ATTACK_NUM"); 
				GREENMP_NUM = SearchSF(tc,"MAGIC_NUM");
			}
			// 属性ボーナス情報３ -右上
			else if(tc.name == ("PlateBlue"))
			{
				BLUEAP_NUM = SearchSF( tc , "ATTACK_NUM"); 
				BLUEMP_NUM = SearchSF( tc , "MAGIC_NUM");
			}
			// 属性ボーナス情報４ -右下
			else if(tc.name == ("PlateYellow"))
			{
				YELLOWAP_NUM = SearchSF( tc , "ATTACK_NUM"); 
				YELLOWMP_NUM = SearchSF( tc , "MAGIC_NUM");
			}
			// 属性ボーナス情報５ -右上
			else if(tc.name == ("PlatePurple"))
			{
				PURPLEAP_NUM = SearchSF( tc , "ATTACK_NUM"); 
				PURPLEMP_NUM = SearchSF( tc , "MAGIC_NUM");
			}


			// 編成タイトル
			else if(tc.name == ("Title"))
			{
				gsfTitle = tc.gameObject.GetComponent<GameStringsFont>();
			}

			// 非エンドマニー.
			else if(tc.name == ("STATUS_BASE_0"))
			{
				// STATUS_BASE_0 holds the HP, cost and max cost labels used outside the endless
				// party view. STATUS_BASE_1 below holds the HP, attack and magic labels used
				// inside it.
				STATUS_BASE_0 = tc.gameObject;
				foreach (Transform hp in tc)
				{
					// 合計HPテキスト.
					if(hp.name == ("TOTAL_HP"))
					{
						gsfTotalHP = hp.gameObject.GetComponent<GameStringsFont>();
					}
					// 合計コスト.
					if(hp.name == ("TOTAL_COST"))
					{
						gsfTotalCost = hp.gameObject.GetComponent<GameStringsFont>();
					}
					// 最大コスト.
					if(hp.name == ("MAX_COST"))
					{
						gsfMaxCost = hp.gameObject.GetComponent<GameStringsFont>();
					}
				}
			}

			// エンドマニー.
			else if(tc.name == ("STATUS_BASE_1"))
			{
				STATUS_BASE_1 = tc.gameObject;
				foreach (Transform mny in tc)
				{
					if(mny.name == ("t_attack"))
					{
						t_attack = mny.gameObject.GetComponent<exSpriteFont>();
					}

					if(mny.name == ("t_hp"))
					{
						t_hp = mny.gameObject.GetComponent<exSpriteFont>();
					}
					// 合計魔法力.
					if(mny.name == ("t_mgk"))
					{
						t_mgk = mny.gameObject.GetComponent<exSpriteFont>();
					}
				}
			}
		}
	}

	override public void Show( Action<int> f  , float sizeX , float sizeY , float aT )
	{
		base.Show ( f  ,  sizeX  , sizeY , aT  );

		// UpdateButton runs before the totals are written because it calls
		// UpdateMonsterPartyParam, which fills totalhp, totalmp, totalAttack and totalcost.
		// Without it the labels would show the values of the previous refresh, or zero.
		UpdateButton( );

//モンスターステータス情報

		if( GUIViewEndlessPartySet.instance != null  )
		{
			// エンド時表示にする.
			STATUS_BASE_0.SetActive( false );
			// A live GUIViewEndlessPartySet instance selects the endless layout, which shows HP,
			// magic and attack but no cost. Both status bases need to exist, because one is hidden
			// and the other shown.
			STATUS_BASE_1.SetActive( true  );

			// 合計HP.
			if( t_hp != null )
			{
				// Total labels are written only in Show. Tab presses recompute the totals but do
				// not touch these labels.
				t_hp.text = totalhp.ToString();
			}

			// 合計魔法力.
			if( t_mgk != null )
			{
				t_mgk.text = totalmp.ToString();
			}

			if( t_attack != null )
			{
				t_attack.text = totalAttack.ToString();
			}

		}
		else
		{
			// The normal layout shows HP and cost against the user's PartyCostMax from master
			// data.
			STATUS_BASE_1.SetActive( false );
			STATUS_BASE_0.SetActive( true  );

			// 合計HP.
			if( gsfTotalHP != null )
			{
				gsfTotalHP.text = totalhp.ToString();
			}

			// 合計コスト.
			if( gsfTotalCost != null )
			{
				gsfTotalCost.text = totalcost.ToString();
			}

			// 最大コスト.
			if( gsfMaxCost != null )
			{
				gsfMaxCost.text = masterDataManager.Instance.userDataInfo.PartyCostMax.ToString();
			}
		}

		// ソートオーダーをかける（一番前に持ってくる）
		GetComponent<SetSortingOrder> ().SettingSortingOrder (  );

	}

	/// <summary>
	/// モンスターのパーティパラメータ情報を更新.
	/// </summary>
	void UpdateMonsterPartyParam( )
	{

		// 合計値を初期化
		totalcost = 0;
		totalhp = 0;
		totalrc = 0;
		totalmp = 0;
		totalAttack = 0;

		string tmpName = string.Empty;	// 一時保存用の文字列がNullだとエラー
		string tmpEX = string.Empty;	// 一時保存用の文字列がNullだとエラー

		// Rows from the previous refresh are destroyed first, so switching tabs replaces the rows
		// instead of stacking new clones on top of the old ones.
		for(int i=0; i<5 ; i++)
		{
			if( partyMember[i] != null) 
			{
				Destroy( partyMember[i]);
				partyMember[i] = null;
			}
		}

		// Each non-null entry can become one row. If the list is null, no rows are built, the
		// totals stay zero and the plate labels keep their previous text.
		List<MonsterData> md = MonsterManager.GetSelectMonsterList();
		int i2=0;

		if( md !=null)
		{

			int numApR = 0,numMgR=0;	// 赤色.
			int numApG = 0,numMgG=0;	// 緑色.
			int numApB = 0,numMgB=0;	// 青色.
			int numApY = 0,numMgY=0;	// 黄色.
			int numApP = 0,numMgP=0;	// 紫色.

			foreach (MonsterData items in md)
			{
				MonsterParameter monsterParameterTable = null;
				if (items != null) 
				{
					GameObject	status = null;

					if(buttonNum == 0 && monsterStatus != null )
					{
						status =  Instantiate(monsterStatus) as GameObject;
					}
					else if(buttonNum == 1 && monsterActionSkill != null  )	// 便宜上、0,1,2としている
					{
						status =  Instantiate(monsterActionSkill) as GameObject;
					}
					else if(buttonNum == 2 && monsterAutoSkill != null )
					{
						status =  Instantiate(monsterAutoSkill) as GameObject;
					}

					// 表示
					status.SetActive( true );

					partyMember[i2] = status;
				
					if( status != null )
					{
						// The parameter table is looked up only after a row was created, so the
						// totals below include a monster only when it has a row and its table was
						// found.
						monsterParameterTable = MonsterManager.GetMonsterParamByMID(items.monsterId);
						GUIListPartsMonsterPartyInfo listParts_monsterPartyInfo = status.GetComponent<GUIListPartsMonsterPartyInfo>();
						// The clone's children are reset before the row is built from the
						// MonsterData entry.
						listParts_monsterPartyInfo.ResetInitChild( status.transform); 
						listParts_monsterPartyInfo.Build(items);
						// After parenting, the local scale is set back to one so the row keeps its
						// template size under this dialog.
						status.transform.parent = this.transform;

						status.transform.localScale = Vector3.one;
						// Rows stack downward 98 units apart, starting 14 above the status
						// template's y. With the template at y = 100, the first row sits at 114,
						// the second at 16 and the third at -82. z is fixed at -5.
						status.transform.localPosition = new Vector3( 0 , monsterStatus.transform.localPosition.y + 14 -i2*98 , -5.0f);

					}
				
				}
				if (monsterParameterTable != null) 
				{
					totalcost = totalcost + monsterParameterTable.cost;
					// HP, recovery, magic and attack come from the monster id and level through
					// MonsterManager. The per-attribute magic sum below uses the instance's own mp
					// field instead.
					totalhp =  totalhp + MonsterManager.GetHPBy(items.monsterId, items.level);
					totalrc = totalrc +  MonsterManager.GetRecoverBy(items.monsterId, items.level);
					totalmp = totalmp +  MonsterManager.GetMPBy(items.monsterId, items.level);

					// 属性ボーナス情報.
					int proper = 0;
					proper = monsterParameterTable.attr;
					int api = MonsterManager.GetAttackBy(items.monsterId,items.level);
					int mgp = items.mp;

					// i2 counts monsters whose parameter table was found. The first such monster
					// is treated as leader, and its skill name and explanation are read.
					if( i2 == 0 )
					{
						tmpName = MonsterManager.GetLeaderSkillName( items.skillId);
						tmpEX   = MonsterManager.GetLeaderSkillExplain(items.skillId);
					}
					i2++;

					// attr picks the plate: 1 red, 2 blue, 3 green, 4 yellow, 5 purple. Any other
					// value adds only to totalAttack. For example, two attr 1 monsters with attack
					// 100 and 50 give red 150 and add 150 to totalAttack.
					if(proper == 1)
					{
						numApR = numApR + api;
						numMgR = numMgR + mgp;

					}
					else if(proper == 4)
					{
						numApY = numApY + api;
						numMgY = numMgY + mgp;
					}
					else if(proper == 2)
					{
						numApB = numApB + api;
						numMgB = numMgB + mgp;
					}
					else if(proper == 3)
					{
						numApG = numApG + api;
						numMgG = numMgG + mgp;
					}
					else if(proper == 5)
					{
						numApP = numApP + api;
						numMgP = numMgP + mgp;
					}

					// 総合攻撃力
					totalAttack = totalAttack + api;
				}
			}

			// 赤色
			if( REDAP_NUM != null )
			{
				// Plate labels are optional; a label that SearchSF did not find is skipped.
				REDAP_NUM.text = numApR.ToString();
			}
			if( REDMP_NUM != null )
			{
				REDMP_NUM.text = numMgR.ToString();
			}
			// 緑色
			if( GREENAP_NUM != null )
			{
				GREENAP_NUM.text = numApG.ToString();
			}
			if( GREENMP_NUM != null )
			{
				GREENMP_NUM.text = numMgG.ToString();
			}
			// 青色
			if( BLUEAP_NUM != null )
			{
				BLUEAP_NUM.text = numApB.ToString();
			}
			if( BLUEMP_NUM != null )
			{
				BLUEMP_NUM.text = numMgB.ToString();
			}
			// 黄色
			if( YELLOWAP_NUM != null )
			{
				YELLOWAP_NUM.text = numApY.ToString();
			}
			if( YELLOWMP_NUM != null )
			{
				YELLOWMP_NUM.text = numMgY.ToString();
			}
			// 紫色
			if( PURPLEAP_NUM != null )
			{
				PURPLEAP_NUM.text = numApP.ToString();
			}
			if( PURPLEMP_NUM != null )
			{
				PURPLEMP_NUM.text = numMgP.ToString();
			}
		}
	}





}
