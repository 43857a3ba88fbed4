/*
 * Builds the result screen shown after a gacha draw and the buttons for drawing again. Awake finds
 * the child objects by name once and keeps them in fields. ShowGUI then stretches the panel to fit
 * the drawn monsters, lays out one icon per monster in rows of five, and calls SetAllParam to fill
 * in balances and set up the buttons for the point list (PriceType 2) or the stone list (PriceType
 * 1). Button taps go to OnClickedOnce or OnClickedSerial, and the serial count reaches them
 * through the static num_bak set by SetAllParam. gachaPlaySuccess turns the server results into
 * GUIScreenAnimation's lists and opens the animation screen for the list's category.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GUIGachaResult : GUIScreen
{
	/// <summary>
	/// Holds the icon objects created in ShowGUI, which replaces it with a new list on every call.
	/// </summary>
	private List<GameObject> goGachaResults;

	private GameObject goResultBase;

	private GameObject goResultWin;

	private GameObject goHasPoint;

	private exSpriteFont spfHasPoint;

	private GameObject goHasStone;

	private exSpriteFont spfHasStone;

	/// <summary>
	/// Per Awake, IDX0 and IDX1 are the point single and serial buttons, and IDX2 and IDX3 are the
	/// stone single and serial buttons.
	/// </summary>
	private Transform tmBtnIDX0;

	private Transform tmBtnIDX1;

	private Transform tmBtnIDX2;

	private Transform tmBtnIDX3;

	private Transform tmBtnWORLD;

	private Transform tmBtnTOP;

	private GameObject goBtnNormal;

	private GUICollider colBtnNormal;

	private exSprite sprBtnNormal;

	private exSpriteFont spfBtnNormalNeedPoint;

	private exSpriteFont spfBtnNormalDisableText;

	private exSpriteFont spfBtnNormalEventText;

	private GameObject goBtnNormalDisable;

	private GameStringsFont gsfBtnNormal;

	private GameObject goBtnNormalS;

	private exSpriteFont spfBtnNormalNeedPointS;

	private exSpriteFont spfBtnNormalAvalableNumS;

	private GameObject goBtnRare;

	private GUICollider colBtnRare;

	private exSprite sprBtnRare;

	private exSpriteFont spfBtnRareNeedStone;

	private exSpriteFont spfBtnRareDisableText;

	private exSpriteFont spfBtnRareEventText;

	private GameObject goBtnRareDisable;

	private GameStringsFont gsfBtnRare;

	private GameObject goBtnRareS;

	private exSpriteFont spfBtnRareNeedStoneS;

	private exSpriteFont spfBtnRareAvalableNumS;

	private GameObject goTitleText;

	private GameStringsFont gsfTitleText;

	/// <summary>
	/// Icons sit 112 units apart across and 110 down, with MONSTER_SHOW_LINE_MAX of them per row.
	/// </summary>
	private float MONSTER_SHOW_PITCH_X = 112f;

	private float MONSTER_SHOW_PITCH_Y = 110f;

	private int MONSTER_SHOW_LINE_MAX = 5;

	private string strEvent = string.Empty;

	/// <summary>
	/// Counts the icon rows beyond the first. ShowGUI computes it, and both ShowGUI and SetAllParam
	/// branch on it for layout.
	/// </summary>
	private int stair_plus;

	/// <summary>
	/// Moves the event text down by this amount when the draw button is grayed out.
	/// </summary>
	private float addEventOfs = 36f;

	/// <summary>
	/// Extra panel height, equal to stair_plus rows of MONSTER_SHOW_PITCH_Y.
	/// </summary>
	private float addSize;

	/// <summary>
	/// Static, so every instance shares it. It holds the clamped serial count from the last
	/// SetAllParam, and OnClickedSerial reads it.
	/// </summary>
	private static int num_bak;

	/// <summary>
	/// Returns true only for PriceType 1, the stone-priced list.
	/// </summary>
	public static bool IsRare()
	{
		if (GUIGachaMain.LastGachaList.PriceType == 1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Searches only two levels below this object, plus one more under the chosen children, and
	/// matches names exactly. A child that is not found leaves its field null. The checks are
	/// separate ifs, so each child is tested against every name. Both single buttons (IDX0, IDX2)
	/// route to OnClickedOnce, and both serial buttons (IDX1, IDX3) route to OnClickedSerial.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		foreach (Transform child in base.transform)
		{
			if (child.name == "ResultBase")
			{
				goResultBase = child.gameObject;
				foreach (Transform baseChild in child)
				{
					if (baseChild.name == "HasPoint")
					{
						goHasPoint = baseChild.gameObject;
						foreach (Transform partChild in baseChild)
						{
							if (partChild.name == "NUM_POINT")
							{
								spfHasPoint = partChild.gameObject.GetComponent<exSpriteFont>();
							}
						}
					}
					if (baseChild.name == "HasStone")
					{
						goHasStone = baseChild.gameObject;
						foreach (Transform partChild in baseChild)
						{
							if (partChild.name == "NUM_STONE")
							{
								spfHasStone = partChild.gameObject.GetComponent<exSpriteFont>();
							}
						}
					}
					if (baseChild.name == "RESULT_WIN")
					{
						goResultWin = baseChild.gameObject;
					}
					if (baseChild.name == "BTN_IDX0")
					{
						GUICollider buttonCollider = baseChild.GetComponent<GUICollider>();
						if (buttonCollider != null)
						{
							// The click handler runs only when the touch-ended callback passes
							// true as its third argument.
							buttonCollider.onTouchEnded += delegate(Touch touch, Vector2 pos, bool flag)
							{
								if (flag)
								{
									OnClickedOnce();
								}
							};
						}
						tmBtnIDX0 = baseChild;
						goBtnNormal = baseChild.gameObject;
						if (goBtnNormal != null)
						{
							sprBtnNormal = goBtnNormal.GetComponent<exSprite>();
							colBtnNormal = goBtnNormal.GetComponent<GUICollider>();
						}
						foreach (Transform partChild in baseChild)
						{
							if (partChild.name == "NUM_TEXT")
							{
								spfBtnNormalNeedPoint = partChild.gameObject.GetComponent<exSpriteFont>();
							}
							if (partChild.name == "EVENT_TEXT")
							{
								spfBtnNormalEventText = partChild.gameObject.GetComponent<exSpriteFont>();
							}
							if (partChild.name == "DISABLE_TEXT")
							{
								spfBtnNormalDisableText = partChild.gameObject.GetComponent<exSpriteFont>();
							}
							if (partChild.name == "SPR_DIS")
							{
								goBtnNormalDisable = partChild.gameObject;
							}
							if (partChild.name == "btnText")
							{
								gsfBtnNormal = partChild.gameObject.GetComponent<GameStringsFont>();
							}
						}
					}
					if (baseChild.name == "BTN_IDX1")
					{
						GUICollider buttonCollider = baseChild.GetComponent<GUICollider>();
						if (buttonCollider != null)
						{
							buttonCollider.onTouchEnded += delegate(Touch touch, Vector2 pos, bool flag)
							{
								if (flag)
								{
									OnClickedSerial();
								}
							};
						}
						tmBtnIDX1 = baseChild;
						goBtnNormalS = baseChild.gameObject;
						foreach (Transform partChild in baseChild)
						{
							if (partChild.name == "NUM_TEXT")
							{
								spfBtnNormalNeedPointS = partChild.gameObject.GetComponent<exSpriteFont>();
							}
							if (partChild.name == "NUM_AVALABLE")
							{
								spfBtnNormalAvalableNumS = partChild.gameObject.GetComponent<exSpriteFont>();
							}
						}
					}
					if (baseChild.name == "BTN_IDX2")
					{
						GUICollider buttonCollider = baseChild.GetComponent<GUICollider>();
						if (buttonCollider != null)
						{
							buttonCollider.onTouchEnded += delegate(Touch touch, Vector2 pos, bool flag)
							{
								if (flag)
								{
									OnClickedOnce();
								}
							};
						}
						tmBtnIDX2 = baseChild;
						goBtnRare = baseChild.gameObject;
						if (goBtnRare != null)
						{
							sprBtnRare = goBtnRare.GetComponent<exSprite>();
							colBtnRare = goBtnRare.GetComponent<GUICollider>();
						}
						foreach (Transform partChild in baseChild)
						{
							if (partChild.name == "NUM_TEXT")
							{
								spfBtnRareNeedStone = partChild.gameObject.GetComponent<exSpriteFont>();
							}
							if (partChild.name == "DISABLE_TEXT")
							{
								spfBtnRareDisableText = partChild.gameObject.GetComponent<exSpriteFont>();
							}
							if (partChild.name == "EVENT_TEXT")
							{
								spfBtnRareEventText = partChild.gameObject.GetComponent<exSpriteFont>();
							}
							if (partChild.name == "SPR_DIS")
							{
								goBtnRareDisable = partChild.gameObject;
							}
							if (partChild.name == "btnText")
							{
								gsfBtnRare = partChild.gameObject.GetComponent<GameStringsFont>();
							}
						}
					}
					if (baseChild.name == "BTN_IDX3")
					{
						GUICollider buttonCollider = baseChild.GetComponent<GUICollider>();
						if (buttonCollider != null)
						{
							buttonCollider.onTouchEnded += delegate(Touch touch, Vector2 pos, bool flag)
							{
								if (flag)
								{
									OnClickedSerial();
								}
							};
						}
						tmBtnIDX3 = baseChild;
						goBtnRareS = baseChild.gameObject;
						foreach (Transform partChild in baseChild)
						{
							if (partChild.name == "NUM_TEXT")
							{
								spfBtnRareNeedStoneS = partChild.gameObject.GetComponent<exSpriteFont>();
							}
							if (partChild.name == "NUM_AVALABLE")
							{
								spfBtnRareAvalableNumS = partChild.gameObject.GetComponent<exSpriteFont>();
							}
						}
					}
					if (baseChild.name == "BTN_WORLD")
					{
						tmBtnWORLD = baseChild;
					}
					if (baseChild.name == "BTN_TOP")
					{
						tmBtnTOP = baseChild;
					}
					if (baseChild.name == "TITLE_TEXT")
					{
						goTitleText = baseChild.gameObject;
						if (baseChild.gameObject != null)
						{
							gsfTitleText = baseChild.gameObject.GetComponent<GameStringsFont>();
						}
					}
				}
			}
		}
	}

	private void SetCommonUI()
	{
		if (GUIManager.IsLoadedGUI("UIGachaMain"))
		{
		}
	}

	/// <summary>
	/// Must follow Awake, because it uses the cached transforms without null checks.
	/// </summary>
	public override void ShowGUI()
	{
		GUIListPartMonster.SetIconFlashType_NEW();
		GUIFaceIndicator.ShowReturnButton();
		List<MonsterData> gachaMonsterDatas = GUIGachaMain.GachaMonsterDatas;
		// Rows beyond the first, for example: 5 monsters gives 0, 6 gives 1, 10 gives 5/5=2 then 1
		// after the decrement, and 11 gives 2. An empty list gives -1, so addSize becomes -110.
		stair_plus = gachaMonsterDatas.Count / MONSTER_SHOW_LINE_MAX;
		if (gachaMonsterDatas.Count % MONSTER_SHOW_LINE_MAX == 0)
		{
			stair_plus--;
		}
		addSize = MONSTER_SHOW_PITCH_Y * stair_plus;
		userData userDataInfo = masterDataManager.Instance.userDataInfo;
		int price = GUIGachaMain.LastGachaList.Price;
		int gachaAvailableCount = GachaManager.GetGachaAvailableCount(GUIGachaMain.LastGachaList);
		int gachaAvailableCountMoney = GachaManager.GetGachaAvailableCountMoney(GUIGachaMain.LastGachaList);
		Vector3 localPosition = goResultBase.transform.localPosition;
		// The panel's centre moves down by half the added height, and its border grows by the full
		// amount below.
		localPosition.y -= addSize / 2f;
		// These extra 45-unit lifts apply at two extra rows only when no money draws remain, and
		// always at three extra rows.
		if (stair_plus == 2)
		{
			if (gachaAvailableCountMoney < 1)
			{
				localPosition.y += 45f;
			}
		}
		else if (stair_plus == 3)
		{
			localPosition.y += 45f;
		}
		goResultBase.transform.localPosition = localPosition;
		exSpriteBorder resultBaseBorder = goResultBase.GetComponent<exSpriteBorder>();
		resultBaseBorder.height += addSize;
		localPosition = goTitleText.transform.localPosition;
		// The title is a child of the panel. Moving it up by half cancels the panel's downward
		// half-shift, so the title keeps its place on screen.
		localPosition.y += addSize / 2f;
		goTitleText.transform.localPosition = localPosition;
		localPosition = goHasPoint.transform.localPosition;
		// The balance displays and the buttons move down by half again within the panel, so on
		// screen they drop by the full addSize and stay below the grown area.
		localPosition.y -= addSize / 2f;
		if (stair_plus >= 3)
		{
			localPosition.y -= 8f;
		}
		goHasPoint.transform.localPosition = localPosition;
		localPosition = goHasStone.transform.localPosition;
		localPosition.y -= addSize / 2f;
		if (stair_plus >= 3)
		{
			localPosition.y -= 8f;
		}
		goHasStone.transform.localPosition = localPosition;
		localPosition = tmBtnIDX0.localPosition;
		localPosition.y -= addSize / 2f;
		tmBtnIDX0.localPosition = localPosition;
		localPosition = tmBtnIDX1.localPosition;
		localPosition.y -= addSize / 2f;
		tmBtnIDX1.localPosition = localPosition;
		localPosition = tmBtnIDX2.localPosition;
		localPosition.y -= addSize / 2f;
		tmBtnIDX2.localPosition = localPosition;
		localPosition = tmBtnIDX3.localPosition;
		localPosition.y -= addSize / 2f;
		tmBtnIDX3.localPosition = localPosition;
		// Runs after the buttons have been moved, because SetAllParam places BTN_WORLD and BTN_TOP
		// relative to the buttons' new y.
		SetAllParam();
		goGachaResults = new List<GameObject>();
		if (gsfTitleText != null)
		{
			// The count in the title comes from GUIScreenAnimation.monsterIDs, not from
			// gachaMonsterDatas.
			gsfTitleText.text = GUIScreenAnimation.monsterIDs.Count + "連続ガチャ結果";
		}
		int firstRowCount = gachaMonsterDatas.Count;
		if (firstRowCount > MONSTER_SHOW_LINE_MAX)
		{
			firstRowCount = MONSTER_SHOW_LINE_MAX;
		}
		// The x of the leftmost column is -112*4/2 = -224. Columns at -224, -112, 0, 112 and 224
		// centre a row of five on 0.
		float rowLeftX = 0f - MONSTER_SHOW_PITCH_X * 4f / 2f;
		// The top row rises with half the extra height. For example, stair_plus 1 gives 60 + 55 =
		// 115.
		float topRowY = 60f + addSize / 2f;
		if (stair_plus >= 3)
		{
		}
		for (int i = 0; i < gachaMonsterDatas.Count; i++)
		{
			MonsterData monsterData = MonsterManager.CreateMonsterIcon(gachaMonsterDatas[i], goResultWin.transform, false, true, true);
			GameObject monsterPrefab = monsterData.MonsterPrefab;
			goGachaResults.Add(monsterPrefab);
			monsterPrefab.transform.parent = goResultWin.transform;
			Vector3 iconPosition = monsterPrefab.transform.localPosition;
			// Example for i = 7: column 7 % 5 = 2 gives x = -224 + 224 = 0, and row 7 / 5 = 1
			// gives y = topRowY - 110. The row step is 108 when there are three or more extra
			// rows.
			iconPosition.x = rowLeftX + MONSTER_SHOW_PITCH_X * (float)(i % MONSTER_SHOW_LINE_MAX);
			// A z of -5 puts the icons in front of the result window.
			iconPosition.z = -5f;
			float rowPitch = MONSTER_SHOW_PITCH_Y;
			if (stair_plus >= 3)
			{
				rowPitch -= 2f;
			}
			iconPosition.y = topRowY;
			iconPosition.y -= rowPitch * (float)(i / MONSTER_SHOW_LINE_MAX);
			monsterPrefab.transform.localPosition = iconPosition;
			// Flags icons for monsters the user's monster data reports as new.
			if (masterDataManager.Instance.userMonster.IsMonsterNew(gachaMonsterDatas[i].monsterId))
			{
				monsterPrefab.GetComponent<GUIListPartMonster>().newMonster = true;
			}
		}
		SetCommonUI();
		base.ShowGUI();
		// Assigns a static delegate, which replaces any earlier handler. Tapping any monster icon
		// then opens the information dialog for that monster.
		MonsterManager.monsterIconTouchEnded = delegate(MonsterData monster)
		{
			GUIScreenMonsterInfoDLG.monsterView = monster;
			GUIMain.ShowCommonDialog(null, "UIMonsterInformationDLG");
		};
		// Raises the whole panel by 60 after base.ShowGUI, on top of the earlier layout shifts.
		if (goResultBase != null)
		{
			Vector3 resultBasePosition = goResultBase.transform.localPosition;
			resultBasePosition.y += 60f;
			goResultBase.transform.localPosition = resultBasePosition;
		}
	}

	/// <summary>
	/// Fills in the balances and sets up the draw-again buttons. A point list uses IDX0/IDX1 and a
	/// stone list uses IDX2/IDX3. Each has three cases: no draws available, exactly one, or more
	/// than one.
	/// </summary>
	private void SetAllParam()
	{
		userData userDataInfo = masterDataManager.Instance.userDataInfo;
		int price = GUIGachaMain.LastGachaList.Price;
		int gachaAvailableCount = GachaManager.GetGachaAvailableCount(GUIGachaMain.LastGachaList);
		int gachaAvailableCountMoney = GachaManager.GetGachaAvailableCountMoney(GUIGachaMain.LastGachaList);
		int seriesMax = 0;
		if (spfHasPoint != null)
		{
			// Shows the friend point balance in full, while stones are capped just below.
			spfHasPoint.text = userDataInfo.FriendPoint.ToString();
		}
		if (spfHasStone != null)
		{
			spfHasStone.text = userDataInfo.Magicstone.ToString();
			// A stone balance above 999 is shown as "999+" so the number keeps a fixed width.
			if (userDataInfo.Magicstone > 999)
			{
				spfHasStone.text = "999+";
			}
		}
		GachaList lastGachaList = GUIGachaMain.LastGachaList;
		if (lastGachaList.PriceType == 2)
		{
			Vector3 localPosition = goHasPoint.transform.localPosition;
			localPosition.x = 0f;
			goHasPoint.transform.localPosition = localPosition;
			// Caps a serial draw to the series maximum for this price type. For a price type other
			// than 1 or 2, seriesMax stays 0, so the count is clamped to 0.
			seriesMax = GUIGachaMain.POINT_GACHA_SERIES_MAX;
		}
		else if (lastGachaList.PriceType == 1)
		{
			Vector3 localPosition = goHasStone.transform.localPosition;
			localPosition.x = 0f;
			goHasStone.transform.localPosition = localPosition;
			seriesMax = GUIGachaMain.RARE_GACHA_SERIES_MAX;
		}
		strEvent = lastGachaList.GachaDescription;
		// Caps the serial count at the series maximum. The money-based count is not capped and is
		// used only to choose the layout.
		if (gachaAvailableCount > seriesMax)
		{
			gachaAvailableCount = seriesMax;
		}
		if (lastGachaList.PriceType == 2)
		{
			if (spfBtnNormalEventText != null)
			{
				spfBtnNormalEventText.text = strEvent;
			}
			// With no draws available, the single button is centred. If money draws remain it
			// stays usable. Otherwise it turns gray, its collider is switched off, its label
			// changes, and the event text drops by addEventOfs.
			if (gachaAvailableCount <= 0)
			{
				if (gachaAvailableCountMoney > 0)
				{
					Vector3 buttonPosition = tmBtnIDX0.localPosition;
					buttonPosition.x = 0f;
					tmBtnIDX0.localPosition = buttonPosition;
					spfBtnNormalNeedPoint.text = price.ToString();
					spfBtnNormalEventText.offset = new Vector2(0f, 0f);
				}
				else
				{
					Vector3 buttonPosition = tmBtnIDX0.localPosition;
					buttonPosition.x = 0f;
					tmBtnIDX0.localPosition = buttonPosition;
					spfBtnNormalNeedPoint.text = price.ToString();
					if (gsfBtnNormal != null)
					{
						gsfBtnNormal.text = "ガチャをする";
					}
					if (goBtnNormalDisable != null)
					{
						Vector3 disabledPosition = goBtnNormalDisable.transform.localPosition;
						disabledPosition.x = 0f;
						goBtnNormalDisable.transform.localPosition = disabledPosition;
					}
					Ex2DUtil.ChangeSpriteExSprite(sprBtnNormal, "CommonUI01_btn_glay");
					colBtnNormal.activeCollider = false;
					// With fewer than three extra rows, BTN_WORLD and BTN_TOP are moved 140 below
					// the disabled button and 100 nearer on z. Otherwise they keep their
					// positions.
					if (stair_plus < 3)
					{
						Vector3 navPosition = tmBtnWORLD.localPosition;
						navPosition.y = tmBtnIDX0.localPosition.y - 140f;
						navPosition.z = tmBtnIDX0.localPosition.z - 100f;
						tmBtnWORLD.localPosition = navPosition;
						navPosition = tmBtnTOP.localPosition;
						navPosition.y = tmBtnIDX0.localPosition.y - 140f;
						navPosition.z = tmBtnIDX0.localPosition.z - 100f;
						tmBtnTOP.localPosition = navPosition;
					}
					spfBtnNormalEventText.offset = new Vector2(0f, 0f - addEventOfs);
				}
			}
			else if (gachaAvailableCount == 1)
			{
				// With exactly one draw available, only the centred single button is set up.
				Vector3 buttonPosition = tmBtnIDX0.localPosition;
				buttonPosition.x = 0f;
				tmBtnIDX0.localPosition = buttonPosition;
				spfBtnNormalNeedPoint.text = price.ToString();
				spfBtnNormalEventText.offset = new Vector2(0f, 0f);
			}
			else
			{
				// With more than one draw, the single and serial buttons sit side by side at -140
				// and 140. The serial button shows the count and the total cost, for example 5
				// draws at 300 each shows 1500.
				Vector3 buttonPosition = tmBtnIDX0.localPosition;
				buttonPosition.x = -140f;
				tmBtnIDX0.localPosition = buttonPosition;
				buttonPosition = tmBtnIDX1.localPosition;
				buttonPosition.x = 140f;
				tmBtnIDX1.localPosition = buttonPosition;
				spfBtnNormalNeedPoint.text = price.ToString();
				spfBtnNormalAvalableNumS.text = gachaAvailableCount + "連続";
				spfBtnNormalNeedPointS.text = (gachaAvailableCount * price).ToString();
				// Moves the event text 136 to the right, over the serial button.
				spfBtnNormalEventText.offset = new Vector2(136f, 0f);
			}
		}
		else if (lastGachaList.PriceType == 1)
		{
			if (spfBtnRareEventText != null)
			{
				spfBtnRareEventText.text = strEvent;
			}
			// Mirrors the point-list cases above, using the stone buttons.
			if (gachaAvailableCount <= 0)
			{
				if (gachaAvailableCountMoney > 0)
				{
					Vector3 buttonPosition = tmBtnIDX2.localPosition;
					buttonPosition.x = 0f;
					tmBtnIDX2.localPosition = buttonPosition;
					spfBtnRareNeedStone.text = price.ToString();
					spfBtnRareEventText.offset = new Vector2(0f, 0f);
				}
				else
				{
					Vector3 buttonPosition = tmBtnIDX2.localPosition;
					buttonPosition.x = 0f;
					tmBtnIDX2.localPosition = buttonPosition;
					spfBtnRareNeedStone.text = price.ToString();
					if (gsfBtnRare != null)
					{
						gsfBtnRare.text = "ガチャをする";
					}
					if (goBtnRareDisable != null)
					{
						Vector3 disabledPosition = goBtnRareDisable.transform.localPosition;
						disabledPosition.x = 0f;
						goBtnRareDisable.transform.localPosition = disabledPosition;
					}
					Ex2DUtil.ChangeSpriteExSprite(sprBtnRare, "CommonUI01_btn_glay");
					colBtnRare.activeCollider = false;
					if (stair_plus < 3)
					{
						Vector3 navPosition = tmBtnWORLD.localPosition;
						navPosition.y = tmBtnIDX2.localPosition.y - 140f;
						navPosition.z = tmBtnIDX2.localPosition.z - 100f;
						tmBtnWORLD.localPosition = navPosition;
						navPosition = tmBtnTOP.localPosition;
						navPosition.y = tmBtnIDX2.localPosition.y - 140f;
						navPosition.z = tmBtnIDX2.localPosition.z - 100f;
						tmBtnTOP.localPosition = navPosition;
					}
					spfBtnRareEventText.offset = new Vector2(0f, 0f - addEventOfs);
				}
			}
			else if (gachaAvailableCount == 1)
			{
				Vector3 buttonPosition = tmBtnIDX2.localPosition;
				buttonPosition.x = 0f;
				tmBtnIDX2.localPosition = buttonPosition;
				spfBtnRareNeedStone.text = price.ToString();
				spfBtnRareEventText.offset = new Vector2(0f, 0f);
			}
			else
			{
				Vector3 buttonPosition = tmBtnIDX2.localPosition;
				buttonPosition.x = -140f;
				tmBtnIDX2.localPosition = buttonPosition;
				buttonPosition = tmBtnIDX3.localPosition;
				buttonPosition.x = 140f;
				tmBtnIDX3.localPosition = buttonPosition;
				spfBtnRareNeedStone.text = price.ToString();
				spfBtnRareAvalableNumS.text = gachaAvailableCount + "連続";
				spfBtnRareNeedStoneS.text = (gachaAvailableCount * price).ToString();
				spfBtnRareEventText.offset = new Vector2(136f, 0f);
			}
		}
		// Stores the clamped count, which can still be zero or negative. OnClickedSerial ignores
		// those values.
		num_bak = gachaAvailableCount;
	}

	public override void HideGUI()
	{
		base.HideGUI();
	}

	private void Update()
	{
	}

	/// <summary>
	/// Returns to the gacha screen, passing false.
	/// </summary>
	private void RetTop()
	{
		GUIMain.ReqScreenGacha(false);
	}

	private void RetWorld()
	{
		GUIMain.ConnectReqScreenWorldSelect();
	}

	/// <summary>
	/// Static, so other screens can call it without an instance. It does the same as RetTop.
	/// </summary>
	public static void ReturnFromGachaResult()
	{
		GUIMain.ReqScreenGacha(false);
	}

	private void OnClickedShop()
	{
		GUIMain.ConnectReqScreen("UIShop", 1700, null, false);
	}

	/// <summary>
	/// For a stone-priced list whose price exceeds the stone balance, opens the shop prompt with
	/// the needed and current amounts instead of drawing. Every other case, including point lists,
	/// requests one more draw with no balance check here.
	/// </summary>
	private void OnClickedOnce()
	{
		GachaList lastGachaList = GUIGachaMain.LastGachaList;
		userData userDataInfo = masterDataManager.Instance.userDataInfo;
		if (lastGachaList.PriceType == 1 && lastGachaList.Price > userDataInfo.Magicstone)
		{
			int needAmount = lastGachaList.Price;
			int current = userDataInfo.Magicstone;
			GUIGachaMain.NoGraphicSHopGoDLG2(needAmount, current, GUIGachaMain.StoneGachaShopGo);
		}
		else
		{
			GUIGachaMain.GachaSeriesAgain(1, this);
		}
	}

	private void OnClickedSerial()
	{
		// Draws again only when SetAllParam left at least one serial draw available.
		if (num_bak >= 1)
		{
			GUIGachaMain.GachaSeriesAgain(num_bak, this);
		}
	}

	/// <summary>
	/// Reloads monster manager data, then builds three parallel lists with one entry per result.
	/// Each entry holds the first item's monster master ID, that monster's rarity, and 1 if the
	/// result has more than one item or 0 if not.
	/// </summary>
	private void gachaPlaySuccess()
	{
		Singleton<MonsterManager>.Instance.setMonsterManagerData();
		List<int> monsterIDs = new List<int>();
		List<int> monsterRares = new List<int>();
		List<int> rareDouble = new List<int>();
		GUIScreenAnimation.rareExtra = false;
		for (int i = 0; i < masterDataManager.Instance.gachaData.gachaResults.Length; i++)
		{
			bool isRareDouble = false;
			for (int j = 0; j < masterDataManager.Instance.gachaData.gachaResults[i].GachaResultItems.Length; j++)
			{
				Debug.Log("GACHA[" + i + "][" + j + "]" + masterDataManager.Instance.gachaData.gachaResults[i].GachaResultItems[j].UserMonsterId);
				Debug.Log("GACHA[" + i + "][" + j + "]" + masterDataManager.Instance.gachaData.gachaResults[i].GachaResultItems[j].MonsterMasterId);
				// Only the first item's ID and rarity are recorded. For example, a result with two
				// items adds one ID and marks rareDouble 1.
				if (j > 0)
				{
					isRareDouble = true;
				}
				if (j == 0)
				{
					int monsterMasterId = masterDataManager.Instance.gachaData.gachaResults[i].GachaResultItems[j].MonsterMasterId;
					monsterIDs.Add(monsterMasterId);
					int rarity = MonsterManager.GetMonsterParamByMID(monsterMasterId).rarity;
					monsterRares.Add(rarity);
				}
			}
			if (isRareDouble)
			{
				rareDouble.Add(1);
			}
			else
			{
				rareDouble.Add(0);
			}
		}
		GUIScreenAnimation.monsterIDs = monsterIDs;
		GUIScreenAnimation.monsterRares = monsterRares;
		GUIScreenAnimation.rareDouble = rareDouble;
		// The normal category opens the plain animation, and the rare, world and event categories
		// open the rare animation. Any other category opens neither screen.
		switch ((GachaData.GACHA_CATEGORY)GUIGachaMain.LastGachaList.GachaCategory)
		{
		case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_NORMAL:
			GUIMain.ReqScreen("UIGatchaAnimation");
			break;
		case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_RARE:
		case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_WORLD:
		case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_EVENT:
			GUIMain.ReqScreen("UIGatchaRareAnimation");
			break;
		}
	}

	/// <summary>
	/// Shows a communication error alert, whatever object is passed in.
	/// </summary>
	private void gachaPlayError(UnityEngine.Object obj)
	{
		GUIGachaMain.NoGraphicAlertDLG("通信エラー", null);
	}
}
