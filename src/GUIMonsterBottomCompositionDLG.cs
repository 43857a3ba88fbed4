/*
 * Drives the bottom panel of the enhance-composition list. Awake caches named text, warning and
 * button objects and hooks the select button. It also takes a one-time snapshot of the enhance
 * material list. Every frame, Update writes the owned count and total cost, then ShowParam
 * recomputes the gold and experience needed from the current selection. ShowParam also shows or
 * hides the rarity, limit and gold warnings, recolours the numbers and shows the select button
 * only when enhancing is possible. Pressing select either opens a plus-total dialog or closes the
 * list screen directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIMonsterBottomCompositionDLG : Singleton<GUIMonsterBottomCompositionDLG>
{
	GUIScreenMonsterCompositionListDLG	screenMonsterCompositionList;
	Transform						selectButton;
	GUICollider						selectButtonCollider;

	public bool stayUp = false;
	Vector3							originalPos;
	
	// warning rare3
	GameObject warningRare3;
	/// <summary>
	/// Blink effects on WARNING_RARE3's TITLE_1 and TITLE_2; ShowParam uses them without null
	/// checks whenever warningRare3 was found.
	/// </summary>
	GUIStringFont_Blink	sfbT1 = null;
	GUIStringFont_Blink	sfbT2 = null;

	GameObject warningEnhance;
	GameStringsFont	gsfWarningEnhance = null;
	exSpriteFont	exfWarningEnhance = null;
	GameStringsFont	gsfCoinNum = null;
	exSpriteFont	spfCoinNum = null;
	GameStringsFont	gsfExpNum = null;
	exSpriteFont	spfExpNum = null;
	GUIStringFont_Blink	sfbCoinNum = null;
	
	GameObject goSelectButton 		= null ;	
	GameObject warningMax 			= null ;
	GUIStringFont_Blink				sfbWarningMax = null;
	GameStringsFont					gsfWarningMax = null;

	/// <summary>
	/// True when the player's gold covers the gold the current selection needs; set again on each
	/// ShowParam call.
	/// </summary>
	bool enableEnhance = true;

	/// <summary>
	/// White is the default, green marks a nonzero experience gain, and orange marks a gold cost or
	/// a shortage of gold.
	/// </summary>
	Color	wcol = new Color(1f, 1f, 1f, 1f);
	Color	gcol = new Color(0.2f, 0.902f, 0.53f, 1.0f);
	Color	ocol = new Color(1f, 0.537f, 0.212f, 1.0f);

	GameStringsFont		OWN_NUM = null ;
	GameStringsFont		SELL_NUM = null ;
	GameStringsFont		COST_NUM = null ;

	/// <summary>
	/// Searches depth first through the whole subtree, visiting children before the node itself. If
	/// several nodes share one of the names, the one visited last wins.
	/// </summary>
	void SearchString( Transform tran )
	{
		foreach ( Transform t in tran ) 
		{
			SearchString(t);
		}	

		if ( tran.name == "OWN_NUM" )
			OWN_NUM = tran.GetComponent<GameStringsFont>() ;
		else if ( tran.name == "SELL_NUM" )
			SELL_NUM = tran.GetComponent<GameStringsFont>() ;
		else if ( tran.name == "COST_NUM" )
			COST_NUM = tran.GetComponent<GameStringsFont>() ;
	}
	
	/// <summary>
	/// Sums the plus value of every selected monster. With no selection it returns 0; with pluses
	/// 2, 0 and 3 it returns 5.
	/// </summary>
	int GetPlusEggNum() 
	{
		int trgPlus = 0;
		List<MonsterData> mds = MonsterManager.GetSelectMonsterList( );
		for (int i = 0; i < mds.Count; i++)
		{				
			trgPlus += mds[i].plus;
		}	
		return trgPlus;
	}
	
	void Awake()
	{
		screenMonsterCompositionList = transform.parent.GetComponent<GUIScreenMonsterCompositionListDLG>();
		originalPos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
		SearchString( transform );

		foreach (Transform tran in transform)
		{
			if ( tran.name == "SelectButton")
			{				
				goSelectButton = tran.gameObject ;
				selectButton = tran;
				selectButtonCollider = selectButton.GetComponent<GUICollider>();
				if (selectButtonCollider != null)
				{
					// Acts only when the touch ends with flag set. If the selected materials carry
					// plus values, for example a total of 5 on a target with plus 10, plusTotal
					// becomes 15 and the plus dialog opens. The list screen then closes only if
					// the dialog returns 0. With no plus values it closes at once.
					selectButtonCollider.onTouchEnded += delegate(Touch t, Vector2 pos, bool flag)
					{
						if (flag)
						{
							int numBoard = GetPlusEggNum(  );
							if ( numBoard > 0 )
							{
								MonsterEnhancePlusDialog.plusTotal = numBoard + MonsterManager.monsterDataComposition.plus ;
								GUIMain.ShowCommonDialog( (x) => 
								{
									if ( x == 0 )
									{
										GUIScreenMonsterCompositionListDLG.instance.DoOnClose();											
									}
								}, "MonsterEnhancePlusDialog", true ) ;	
							}
							else
							{
								GUIScreenMonsterCompositionListDLG.instance.DoOnClose();											
							}
						}
					};
				}
			}
			if ( tran.name == "WARNING_ENHANCE")
			{				
				warningEnhance = tran.gameObject ;
				gsfWarningEnhance = tran.gameObject.GetComponent<GameStringsFont>();
				exfWarningEnhance = tran.gameObject.GetComponent<exSpriteFont> ();
			}
			if ( tran.name == "WARNING_RARE3")
			{
				warningRare3 = tran.gameObject ;
				foreach (Transform tran2 in tran)
				{
					if ( tran2.name == "TITLE_1")
					{				
						sfbT1 = tran2.gameObject.GetComponent<GUIStringFont_Blink>();
					}	
					if ( tran2.name == "TITLE_2")
					{				
						sfbT2 = tran2.gameObject.GetComponent<GUIStringFont_Blink>();
					}		
				}
			}
			if ( tran.name == "WARNING_MAX" )
			{				
				warningMax = tran.gameObject ;
				sfbWarningMax = tran.gameObject.GetComponent<GUIStringFont_Blink>();
				gsfWarningMax = tran.gameObject.GetComponent<GameStringsFont>();		
			}
			
			if ( tran.name == "EXP_USECOIN" )
			{
				foreach (Transform tran2 in tran)
				{
					if ( tran2.name == "COIN_NUM")
					{				
						gsfCoinNum = tran2.gameObject.GetComponent<GameStringsFont>();
						spfCoinNum = tran2.gameObject.GetComponent<exSpriteFont> ();
						sfbCoinNum = tran2.gameObject.GetComponent<GUIStringFont_Blink>();
					}		
					if ( tran2.name == "EXP_NUM")
					{				
						gsfExpNum = tran2.gameObject.GetComponent<GameStringsFont>();
						spfExpNum = tran2.gameObject.GetComponent<exSpriteFont> ();
					}
				}
			}
		}
		// Taken once here; ShowParam reads its Count to detect that no material monsters exist, so
		// later changes to the roster are not reflected until this object wakes again.
		mdsEnhance = MonsterManager.GetMonsterList( MonsterSelectBehaviour.EnhanceAll, false );		
	}
	
	List<MonsterData>	mdsEnhance = null;
	
	void ShowParam()
	{
		Vector3	newPos;

		// Each pass adds gold and experience per selected monster, using the target's attribute
		// for experience, and counts materials of rarity 3 or above.
		List<MonsterData> mds = MonsterManager.GetSelectMonsterList( );

		int needCoin = 0;
		int needExp = 0;
		int rare3 = 0;
		for (int i = 0; i < mds.Count; i++)
		{				
			MonsterParameter param	= MonsterManager.GetMonsterParamByMID(mds[i].monsterId);
			MonsterParameter trgParam = MonsterManager.GetMonsterParamByMID( MonsterManager.monsterDataComposition.monsterId );
			needCoin += MonsterManager.GetEnhancePrice(mds[i].monsterId, mds[i].level);
			needExp += MonsterManager.GetEnhanceExp(mds[i].monsterId, mds[i].level, trgParam.attr);
			
			if ( param.rarity >= 3 )
			{
				rare3++;
			}
		}

		// Gold equal to the need is enough: with 500 owned and 500 needed enhancing is enabled,
		// with 499 it is not. An empty selection needs 0, so the flag is true.
		int hasCoin = masterDataManager.Instance.userDataInfo.Gamemoney;
		if ( hasCoin >= needCoin )
		{
			enableEnhance = true;
		}
		else
		{
			enableEnhance = false;
		}
				
		// warning rare3
		if (warningRare3 != null)
		{
			// Any rarity-3-or-higher material shows the rare warning with both titles blinking.
			if ( rare3 > 0 )
			{
				warningRare3.SetActive(true);
				sfbT1.IsPlay = true ;
				sfbT2.IsPlay = true; 
			}
			else
			{
				sfbT1.IsPlay = false ;
				sfbT2.IsPlay = false; 
				warningRare3.SetActive(false);
			}
					
		}

		// warning max
		if (warningMax != null)
		{
			bool overOverRare = false ;
			
			// In EnhanceAll mode with no material monsters, the max warning shows the no-materials
			// message at y 20, the enhance warning is hidden, and overOverRare skips the other
			// limit checks.
			if (GUIScreenMonsterCompositionListDLG.SelectBehavior == MonsterSelectBehaviour.EnhanceAll) 
			{
				if (mdsEnhance.Count == 0 && gsfWarningMax != null) 
				{
					gsfWarningMax.text = "素材モンスターを持っていません";
					warningMax.SetActive (true);
					sfbWarningMax.IsPlay = true;
					overOverRare = true;
					newPos = warningMax.transform.localPosition;
					newPos.y = 20.0f;
					warningMax.transform.localPosition = newPos;

					warningEnhance.SetActive (false);
				}
			}
				
			// Limit warnings in priority order: selection count at its cap, then all remaining
			// entries dimmed (split by plus cap, target level cap, or neither), then the plus cap
			// alone. If none holds, the warning is hidden.
			if ( !overOverRare )
			{
				if ( MonsterManager.IsSelectMax( ) )
				{
					gsfWarningMax.text = "選択が最大30に達していて選択できません" ;
					warningMax.SetActive(true);
					sfbWarningMax.IsPlay = true;			
				}
				else if ( MonsterManager.IsNoSelectAllDimm( ) )
				{
					if ( MonsterManager.IsSelectLevelMax( ) )
					{
						if ( MonsterManager.IsSelectPlusMax() && !MonsterManager.IsTrgPlusMax( ) )
						{
							gsfWarningMax.text = "限界突破に達しているため選択できません" ;
							warningMax.SetActive(true);
							sfbWarningMax.IsPlay = true;							
						}
						else if ( !MonsterManager.IsTrgLevelMax( ) )
						{
							gsfWarningMax.text = "Lv.MAXに達しているため選択できません" ;
							warningMax.SetActive(true);
							sfbWarningMax.IsPlay = true;							
						}
						else
						{
							gsfWarningMax.text = "これ以上選択できません" ;
							warningMax.SetActive(true);
							sfbWarningMax.IsPlay = true;							
						}
					}
					else
					{
						gsfWarningMax.text = "これ以上選択できません" ;
						warningMax.SetActive(true);
						sfbWarningMax.IsPlay = true;						
					}
				}
				else if ( MonsterManager.IsSelectPlusMax() && !MonsterManager.IsTrgPlusMax( ) )
				{
					gsfWarningMax.text = "限界突破に達しています" ;
					warningMax.SetActive(true);
					sfbWarningMax.IsPlay = true;							
				}
				else
				{
					warningMax.SetActive(false);		
					sfbWarningMax.IsPlay = false;
				}
			}
		}
		


		// warning enhance
		if (warningEnhance != null)
		{
			// The enhance message is raised to y 66 while the rare warning can show, otherwise it
			// sits at y 46.
			if ( rare3 > 0 )
			{
				newPos = warningEnhance.transform.localPosition;
				newPos.y = 66;
				warningEnhance.transform.localPosition = newPos;
			}
			else
			{
				newPos = warningEnhance.transform.localPosition;
				newPos.y = 46 ;
				warningEnhance.transform.localPosition = newPos;
			}
		}
		
		if ( gsfCoinNum != null )
		{
			gsfCoinNum.text = needCoin.ToString(); 
		}
		
		if ( sfbCoinNum != null )
		{
			// The coin figure blinks only when gold is short.
			if ( enableEnhance )
			{
				sfbCoinNum.IsPlay = false; 
			}
			else
			{
				sfbCoinNum.IsPlay = true; 
			}
		}
		
		if ( gsfExpNum != null )
		{
			gsfExpNum.text = needExp.ToString(); 
		}
		
		if ( spfExpNum != null )
		{	
			// A nonzero experience gain turns the experience figure green and shows either the
			// confirm text in white or the gold shortage text in orange. A zero gain shows the
			// select prompt in white. exfWarningEnhance is used whenever gsfWarningEnhance exists.
			if ( needExp > 0 )
			{
				spfExpNum.topColor = gcol; 
				spfExpNum.botColor = gcol; 
				if ( gsfWarningEnhance != null )
				{
					if ( enableEnhance )
					{
						exfWarningEnhance.topColor = wcol; 
						exfWarningEnhance.botColor = wcol; 
						gsfWarningEnhance.text = "このモンスターを強化合成します。よろしいですか？" ;
					}
					else
					{
						exfWarningEnhance.topColor = ocol; 
						exfWarningEnhance.botColor = ocol; 
						gsfWarningEnhance.text = "強化に必要なゴールドが足りません" ;
					}
				}
			}
			else
			{
				spfExpNum.topColor = wcol; 
				spfExpNum.botColor = wcol; 
				if ( gsfWarningEnhance != null )
				{
					exfWarningEnhance.topColor = wcol; 
					exfWarningEnhance.botColor = wcol; 
					gsfWarningEnhance.text = "合成するモンスターを選択してください。";
				}
			}
		}

		if ( spfCoinNum != null )
		{	
			if ( needCoin > 0 )
			{
				spfCoinNum.topColor = ocol; 
				spfCoinNum.botColor = ocol; 
			}
			else
			{
				spfCoinNum.topColor = wcol; 
				spfCoinNum.botColor = wcol; 
			}
		}
		


		if ( goSelectButton != null )
		{
			// The select button appears only with at least one selection and enough gold.
			if ( mds.Count > 0 && enableEnhance )			
			{
				goSelectButton.SetActive( true ) ;
			}
			else
			{
				goSelectButton.SetActive( false ) ;			
			}
		}
	}

	void Start()
	{
	}
	
	/// <summary>
	/// Runs every frame. Owned count is shown as count/max, and cost sums each owned monster's
	/// parameter cost, for example 5 + 8 + 12 shown as 25/max. Then ShowParam refreshes all
	/// warnings.
	/// </summary>
	void Update()
	{
		if ( OWN_NUM != null )
		{
			OWN_NUM.text = MonsterManager.GetMonsterList( MonsterSelectBehaviour.All, false ).Count.ToString() + "/" + MonsterManager.MonsterNumMax.ToString();
		}

		if ( COST_NUM != null )
		{
			int cost = 0 ;
			List<MonsterData> mds = MonsterManager.GetMonsterList( MonsterSelectBehaviour.All, false ) ;
			foreach( MonsterData md in mds )
			{
				cost += MonsterManager.GetMonsterParamByMID( md.monsterId ).cost ;
			}
			COST_NUM.text = cost + "/" + MonsterManager.MonsterCostMax;
		}

		ShowParam();
	}
}
