/*
 * Builds the gacha result screen: it lays out one icon per drawn monster in rows of five, resizes
 * the result frame to fit them, and offers buttons to draw again. Awake finds the child objects by
 * name under "ResultBase" and wires the four draw buttons to OnClickedOnce or OnClickedSerial.
 * ShowGUI then shifts the frame parts by half the extra height and calls SetAllParam, which picks
 * the button layout from the last gacha's price type and from how many more draws the user can
 * afford. SetAllParam stores the capped series count in the static num_bak, which OnClickedSerial
 * reads. gachaPlaySuccess turns server results into the static lists that GUIScreenAnimation
 * reads, and chooses which animation screen to request.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps references to the result-frame children found in Awake. ShowGUI uses goResultBase,
/// goTitleText, goHasPoint, goHasStone, goGetPoint, goResultWin and the four button transforms
/// without null checks, so the prefab must contain every one of them.
/// </summary>
public class GUIGachaResultItem : GUICommonMultiView {
	// ガチャの支払い種別
	const int PRICE_TYPE_RARE_POINT = 1;
	const int PRICE_TYPE_FRIEND_POINT = 2;

	// 5体ごとに改行するためのピッチ
	float MONSTER_SHOW_PITCH_X = 112f;
	float MONSTER_SHOW_PITCH_Y = 110f;
	int MONSTER_SHOW_LINE_MAX = 5;
	int stair_plus;	//ガチャ結果は一段追加する
	float addSize;	//ガチャ結果表示部分の高さ

	/// <summary>
	/// Series draw count chosen by the last SetAllParam call, already capped to the series maximum.
	/// It is static, so it lives on across screen instances, and OnClickedSerial passes it on as
	/// the draw count.
	/// </summary>
	static int num_bak;
	static System.Action<MonsterData> acv;
	/// <summary>
	/// Holds the gacha description from LastGachaList; it is copied into whichever event-text label
	/// matches the price type.
	/// </summary>
	string strEvent = string.Empty;
	/// <summary>
	/// Downward offset for the event text when the draw button is greyed out, so the text moves
	/// below the single centred button.
	/// </summary>
	float addEventOfs = 36f;

	/// <summary>
	/// Receives every icon root that ShowGUI creates, in draw order; it is rebuilt on each ShowGUI
	/// call.
	/// </summary>
	List<GameObject> goGachaResults;

	// Gacha結果表示パーツ(共通)
	GameObject goResultBase;
	GameObject goResultWin;

	// Gacha所持アイテム表示パーツ
	GameObject goHasPoint;
	exSpriteFont spfHasPoint;
	GameObject goHasStone;
	exSpriteFont spfHasStone;

	// ボタン系
	Transform tmBtnIDX0;
	Transform tmBtnIDX1;
	Transform tmBtnIDX2;
	Transform tmBtnIDX3;
	Transform tmBtnWORLD;
	Transform tmBtnTOP;

	//ボタン1 (通常)
	GameObject goBtnNormal;
	GUICollider colBtnNormal;
	exSprite sprBtnNormal;
	exSpriteFont spfBtnNormalNeedPoint;
	exSpriteFont spfBtnNormalDisableText;
	exSpriteFont spfBtnNormalEventText;
	GameObject goBtnNormalDisable;
	GameStringsFont gsfBtnNormal;
	//ボタン2 (通常・系列)
	GameObject goBtnNormalS;
	GUICollider colBtnNormalMulti;
	exSprite sprBtnNormalMulti;
	exSpriteFont spfBtnNormalNeedPointS;
	exSpriteFont spfBtnNormalAvalableNumS;

	//ボタン3 (レア)
	GameObject goBtnRare;
	GUICollider colBtnRare;
	exSprite sprBtnRare;
	exSpriteFont spfBtnRareNeedStone;
	exSpriteFont spfBtnRareDisableText;
	exSpriteFont spfBtnRareEventText;
	GameObject goBtnRareDisable;
	GameStringsFont gsfBtnRare;
	//ボタン4 (レア・系列)
	GameObject goBtnRareS;
	GUICollider colBtnRareMulti;
	exSprite sprBtnRareMulti;
	exSpriteFont spfBtnRareNeedStoneS;
	exSpriteFont spfBtnRareAvalableNumS;
	//共通パーツ
	GameObject goGetPoint;		//獲得ポイント表示
	exSpriteFont gsfGetPointText;		//獲得ポイント文字列
	GameObject goTitleText;
	GameStringsFont gsfTitleText;

	//最後にポチったボタンに基づき連続ガチャボタン。
	public static bool IsRare(){
		// Static, so any screen can use it; it reads the shared LastGachaList and returns true
		// only for price type 1, the rare-point type.
		if (GUIGachaMain.LastGachaList.PriceType == PRICE_TYPE_RARE_POINT){
			return true;
		}
		return false;
	}
	/// <summary>
	/// Scans only the direct children of "ResultBase" by exact name, so renaming a child in the
	/// prefab leaves its field null. Each button's touch-end handler acts only when the collider
	/// reports flag as true. IDX0 and IDX2 both go to OnClickedOnce, and IDX1 and IDX3 both go to
	/// OnClickedSerial. SetAllParam later decides which pair is visible in the layout.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		foreach(Transform tm in transform){
			if (tm.name == "ResultBase"){
				goResultBase = tm.gameObject;
				foreach(Transform tmResult in tm){
					//ガチャ結果ベースからコンポーネントを探す
					if (tmResult.name == "HasPoint"){
						goHasPoint = tmResult.gameObject;
						foreach(Transform tmPoint in tmResult){
							if (tmPoint.name == "NUM_POINT")
								spfHasPoint = tmPoint.gameObject.GetComponent<exSpriteFont>();
						}
					}
					if (tmResult.name == "HasStone"){
						goHasStone = tmResult.gameObject;
						foreach(Transform tmStone in tmResult){
							if (tmStone.name == "NUM_STONE")
								spfHasStone = tmStone.gameObject.GetComponent<exSpriteFont>();
						}
					}
					if (tmResult.name == "RESULT_WIN")
						goResultWin = tmResult.gameObject;
					if (tmResult.name == "BTN_IDX0"){
						GUICollider gcl = tmResult.GetComponent<GUICollider>();
						if (gcl != null){
							// The handlers are added on every Awake and never removed.
							gcl.onTouchEnded += (Touch touch, Vector2 pos, bool flag)=>{
								if (flag){
									OnClickedOnce();
								}
							};
						}
						tmBtnIDX0 = tmResult;
						goBtnNormal = tmResult.gameObject;
						if (goBtnNormal != null){
							sprBtnNormal = goBtnNormal.GetComponent<exSprite>();
							colBtnNormal = goBtnNormal.GetComponent<GUICollider>();
						}
						foreach(Transform tmButton in tmResult){
							if (tmButton.name == "NUM_TEXT")
								spfBtnNormalNeedPoint = tmButton.gameObject.GetComponent<exSpriteFont>();
							if (tmButton.name == "EVENT_TEXT")
								spfBtnNormalEventText = tmButton.gameObject.GetComponent<exSpriteFont>();
							if (tmButton.name == "DISABLE_TEXT")
								spfBtnNormalDisableText = tmButton.gameObject.GetComponent<exSpriteFont>();
							if (tmButton.name == "SPR_DIS")
								goBtnNormalDisable = tmButton.gameObject;
							if (tmButton.name == "btnText")
								gsfBtnNormal = tmButton.gameObject.GetComponent<GameStringsFont>();
						}
					}
					if (tmResult.name == "BTN_IDX1"){
						GUICollider gcl = tmResult.GetComponent<GUICollider>();
						if (gcl != null){
							gcl.onTouchEnded += (Touch touch, Vector2 pos, bool flag)=>{
								if (flag){
									OnClickedSerial();
								}
							};
						}
						tmBtnIDX1 = tmResult;
						goBtnNormalS = tmResult.gameObject;
						if (goBtnNormalS != null){
							sprBtnNormalMulti = goBtnNormalS.GetComponent<exSprite>();
							colBtnNormalMulti = goBtnNormalS.GetComponent<GUICollider>();
						}
						foreach(Transform tmButton in tmResult){
							if (tmButton.name == "NUM_TEXT")
								spfBtnNormalNeedPointS = tmButton.gameObject.GetComponent<exSpriteFont>();
							if (tmButton.name == "NUM_AVALABLE")
								spfBtnNormalAvalableNumS = tmButton.gameObject.GetComponent<exSpriteFont>();
						}
					}
					if (tmResult.name == "BTN_IDX2"){
						GUICollider gcl = tmResult.GetComponent<GUICollider>();
						if (gcl != null){
							gcl.onTouchEnded += (Touch touch, Vector2 pos, bool flag)=>{
								if (flag){
									OnClickedOnce();
								}
							};
						}
						tmBtnIDX2 = tmResult;
						goBtnRare = tmResult.gameObject;
						if (goBtnRare != null){
							sprBtnRare = goBtnRare.GetComponent<exSprite>();
							colBtnRare = goBtnRare.GetComponent<GUICollider>();
						}
						foreach(Transform tmButton in tmResult){
							if (tmButton.name == "NUM_TEXT")
								spfBtnRareNeedStone = tmButton.gameObject.GetComponent<exSpriteFont>();
							if (tmButton.name == "DISABLE_TEXT")
								spfBtnRareDisableText = tmButton.gameObject.GetComponent<exSpriteFont>();
							if (tmButton.name == "EVENT_TEXT")
								spfBtnRareEventText = tmButton.gameObject.GetComponent<exSpriteFont>();
							if (tmButton.name == "SPR_DIS")
								goBtnRareDisable = tmButton.gameObject;
							if (tmButton.name == "btnText")
								gsfBtnRare = tmButton.gameObject.GetComponent<GameStringsFont>();
						}
					}
					if (tmResult.name == "BTN_IDX3"){
						GUICollider gcl = tmResult.GetComponent<GUICollider>();
						if (gcl != null){
							gcl.onTouchEnded += (Touch touch, Vector2 pos, bool flag)=>{
								if (flag){
									OnClickedSerial();
								}
							};
						}
						tmBtnIDX3 = tmResult;
						goBtnRareS = tmResult.gameObject;
						if (goBtnRareS != null){
							sprBtnRareMulti = goBtnRareS.GetComponent<exSprite>();
							colBtnRareMulti = goBtnRareS.GetComponent<GUICollider>();
						}
						foreach(Transform tmButton in tmResult){
							if (tmButton.name == "NUM_TEXT")
								spfBtnRareNeedStoneS = tmButton.gameObject.GetComponent<exSpriteFont>();
							if (tmButton.name == "NUM_AVALABLE")
								spfBtnRareAvalableNumS = tmButton.gameObject.GetComponent<exSpriteFont>();
						}
					}
					//共通
					if (tmResult.name == "BTN_WORLD")
						tmBtnWORLD = tmResult;
					if (tmResult.name == "BTN_TOP")
						tmBtnTOP = tmResult;
					if (tmResult.name == "TITLE_TEXT"){
						goTitleText = tmResult.gameObject;
						if (tmResult.gameObject != null){
							gsfTitleText = tmResult.gameObject.GetComponent<GameStringsFont>();
						}
					}
					if (tmResult.name == "GET_POINT"){
						goGetPoint = tmResult.gameObject;
						foreach(Transform tmPoint in tmResult){
							if (tmPoint.name == "POINT_NUM")
								gsfGetPointText = tmPoint.gameObject.GetComponent<exSpriteFont>();
						}
					}
				}//end for
			}
		}

	}
	// 残り所持ポイント・石数
	private void SetCommonUI()
	{
		if (GUIManager.IsLoadedGUI("UIGachaMain")){
		}
	
	}
	// GUI初期化
	public override void ShowGUI()
	{
		GUIListPartMonster.SetIconFlashType_NEW();	// GUIに入ったらNEWフラグが発生しないようCollectionViewとして準備する
		GUIFaceIndicator.ShowReturnButton();

		List<MonsterData> monster_datas = GUIGachaMain.GachaMonsterDatas;

		// Number of grid rows beyond the first. Integer division gives full rows, and an exact
		// multiple of five has no partial row, so one is taken away. For example, 7 icons give 1,
		// 10 give 2-1=1, 15 give 2, 100 give 19, and an empty list gives -1.
		stair_plus = (int)(monster_datas.Count /MONSTER_SHOW_LINE_MAX);
		if (monster_datas.Count % MONSTER_SHOW_LINE_MAX == 0) stair_plus -= 1;
		// Extra frame height, e.g. 10 icons give 110 and 100 icons give 2090. With a value of -1
		// it is negative and shrinks the frame.
		addSize = MONSTER_SHOW_PITCH_Y * stair_plus;

		userData user_data = masterDataManager.Instance.userDataInfo;
		int now_gacha_list_price = GUIGachaMain.LastGachaList.Price;
		int pis_series_available = GachaManager.GetGachaAvailableCount(GUIGachaMain.LastGachaList);
		int gacha_price_avaialble_money = GachaManager.GetGachaAvailableCountMoney(GUIGachaMain.LastGachaList);

		// The base moves down by half the added height. stair_plus 2 (11-15 icons) moves it back
		// up 45 only when no single paid draw is affordable, and stair_plus 3 (16-20 icons) always
		// moves it back up 45.
		Vector3 Of = goResultBase.transform.localPosition;
		Of.y -= addSize/2;
		if (stair_plus == 2){
			//下のボタンが●連続の分消えてる場合には元あった位置に配置する
			if (gacha_price_avaialble_money < 1) Of.y +=45;
		}else if (stair_plus == 3){
			Of.y +=45;
		}
		goResultBase.transform.localPosition = Of;

		// The border must already be on ResultBase; the growth of height here is matched by the
		// half-height shifts of the children below.
		exSpriteBorder bd = goResultBase.GetComponent<exSpriteBorder>();
		bd.height += addSize;

		// The title moves up and the point, stone and button parts move down by the same half
		// height, so they stay on opposite edges of the taller frame.
		Of = goTitleText.transform.localPosition;
		Of.y += addSize/2;
		goTitleText.transform.localPosition = Of;
		Of = goHasPoint.transform.localPosition;
		Of.y -= addSize/2;
		if (stair_plus >= 3) Of.y += -8f;	//100系列ガチャの場合には行数が増えて枠にぶつかるので詰める
		goHasPoint.transform.localPosition = Of;
		Of = goHasStone.transform.localPosition;
		Of.y -= addSize/2;
		if (stair_plus >= 3) Of.y += -8f;	//100系列ガチャの場合には行数が増えて枠にぶつかるので詰める
		goHasStone.transform.localPosition = Of;
		Of = goGetPoint.transform.localPosition;
		Of.y -= addSize/2;
		if (stair_plus >= 3) Of.y += -8f;	//100系列ガチャの場合には行数が増えて枠にぶつかるので詰める
		goGetPoint.transform.localPosition = Of;

		// All four buttons shift, including hidden ones, because SetAllParam reads tmBtnIDX0 and
		// tmBtnIDX2 y positions to place the world and top buttons. SetAllParam must therefore run
		// after these shifts.
		Of = tmBtnIDX0.localPosition;
		Of.y -= addSize/2;
		tmBtnIDX0.localPosition = Of;
		Of = tmBtnIDX1.localPosition;
		Of.y -= addSize/2;
		tmBtnIDX1.localPosition = Of;
		Of = tmBtnIDX2.localPosition;
		Of.y -= addSize/2;
		tmBtnIDX2.localPosition = Of;
		Of = tmBtnIDX3.localPosition;
		Of.y -= addSize/2;
		tmBtnIDX3.localPosition = Of;

		SetAllParam();

		goGachaResults = new List<GameObject>();
		//x3,y3初期化
		if (gsfTitleText != null){
			// monsterIDs is set by gachaPlaySuccess; a count above one adds the count to the
			// title, e.g. "10連続ガチャ結果".
			if (1 < GUIScreenAnimation.monsterIDs.Count) gsfTitleText.text = GUIScreenAnimation.monsterIDs.Count +  "連続ガチャ結果";
			else gsfTitleText.text = "ガチャ結果";
		}
		// The x position of the leftmost of five columns: -(112*4/2) = -224, so the columns land
		// at -224, -112, 0, 112 and 224, centred on zero.
		float ox3 = -(MONSTER_SHOW_PITCH_X * 4f/2);		//２でわってるのは長さの半分にするため
		// The first row starts at 60 plus half the extra height, so it stays near the top edge of
		// the grown frame.
		float oy3 = 60.0f + addSize/2;
		for(int i=0; i<monster_datas.Count; ++i){
			// Each icon is reparented under RESULT_WIN and placed by index. For example, i=7 gives
			// column 7%5=2 (x=0) and row 7/5=1, one pitch below oy3.
			MonsterData p_monster = MonsterManager.CreateMonsterIcon (monster_datas [i], goResultWin.transform, false, true, true);
			GameObject monsterBase = p_monster.MonsterPrefab;
			
			goGachaResults.Add(monsterBase);
			monsterBase.transform.parent = goResultWin.transform;
			
			Vector3 pos = monsterBase.transform.localPosition;
			pos.x = ox3+ (MONSTER_SHOW_PITCH_X * (i % MONSTER_SHOW_LINE_MAX));	// 先頭から並べる
			pos.z = -5;	// 少し原点から手前に置く

			float py3 = MONSTER_SHOW_PITCH_Y;
			// The row pitch is cut from 110 to 108 for large grids (stair_plus of 3 or more), so
			// the extra rows fit inside the frame.
			if (stair_plus >= 3) py3 -=2f;	//100系列ガチャの場合には行数が増えて枠にぶつかるので詰める

			pos.y = oy3;
			pos.y -= py3 * (int)(i / MONSTER_SHOW_LINE_MAX);
			
			monsterBase.transform.localPosition = pos;

			// Marks the icon as new when the user's monster store reports this master ID as new.
			if (masterDataManager.Instance.userMonster.IsMonsterNew (monster_datas [i].monsterId)) {
				GUIListPartMonster p_monster_part = monsterBase.GetComponent<GUIListPartMonster> ();
				p_monster_part.newMonster = true;
			}
		}
		
		// CommonUI表示（残り所持ポイント・石）
		SetCommonUI();
		
		// 共通GUI生成
		base.ShowGUI();

		// Replaces the shared static icon-touch handler, so tapping any icon from now on opens the
		// monster information dialog for that monster.
		MonsterManager.monsterIconTouchEnded = delegate(MonsterData monster) {
			GUIScreenMonsterInfoDLG.monsterView = monster;
			GUIMain.ShowCommonDialog(null, "UIMonsterInformationDLG", true);
		};

		if (goResultBase != null){
			//もじサイズとボーダーの高さと違ってくるので最後に調整をいれる
			Vector3 OfBase = goResultBase.transform.localPosition;
			OfBase.y += 60;
			goResultBase.transform.localPosition = OfBase;
		}

		HideOldParts();
		
	}
	/// <summary>
	/// Reads the last gacha's price, the affordable series count and the affordable single-draw
	/// count. It then fills the point and stone labels and sets up one button pair: IDX0/IDX1 for
	/// friend points, IDX2/IDX3 for rare points. In each pair, 0 or fewer series draws gives one
	/// centred button, greyed and without a collider when even one draw is unaffordable. A series
	/// count of 1 gives one centred button, and more gives a left single button and a right series
	/// button.
	/// </summary>
	void SetAllParam(){
		//必要ポイント、石数の読み込みなどなど
		userData user_data = masterDataManager.Instance.userDataInfo;
		int now_gacha_list_price = GUIGachaMain.LastGachaList.Price;
		int pis_series_available = GachaManager.GetGachaAvailableCount(GUIGachaMain.LastGachaList);
		int gacha_price_avaialble_money = GachaManager.GetGachaAvailableCountMoney(GUIGachaMain.LastGachaList);
		int series_gacha_max = 0;

		if (spfHasPoint != null){
			spfHasPoint.text = user_data.FriendPoint.ToString();
		}
		if (spfHasStone != null){
			spfHasStone.text = user_data.Magicstone.ToString();
			// Counts above 999 are shown as "999+", so the label never needs more than four
			// characters.
			if (user_data.Magicstone > 999) spfHasStone.text = "999+";
		}
		// ガチャ回数
		GachaList nlist = GUIGachaMain.LastGachaList;
		Vector3 Of;
		// The matching balance display moves to x=0, and the price type picks the series cap. Any
		// other price type leaves the cap at 0.
		if (nlist.PriceType == PRICE_TYPE_FRIEND_POINT){
			Of = goHasPoint.transform.localPosition;
			Of.x = 0;
			goHasPoint.transform.localPosition = Of;
			series_gacha_max = GUIGachaMain.POINT_GACHA_SERIES_MAX;
		}else if (nlist.PriceType == PRICE_TYPE_RARE_POINT){
			Of = goHasStone.transform.localPosition;
			Of.x = 0;
			goHasStone.transform.localPosition = Of;
			series_gacha_max = GUIGachaMain.RARE_GACHA_SERIES_MAX;
		}

		strEvent = nlist.GachaDescription;

		// Caps the affordable series count, e.g. 30 affordable with a cap of 10 gives 10. With an
		// unknown price type the cap of 0 turns any positive count into 0.
		if (pis_series_available > series_gacha_max){
			pis_series_available = series_gacha_max;
		}
		//Normalガチャ
		//ボタンレイアウト決定。０，１でフレーム・レア時は２、３でフレーム
		if (nlist.PriceType == PRICE_TYPE_FRIEND_POINT){
			if (spfBtnNormalEventText != null){
				spfBtnNormalEventText.text = strEvent;
			}
			if (pis_series_available <= 0){
				// A positive money count means a single draw is still affordable: the button is
				// centred and stays active.
				if (gacha_price_avaialble_money > 0){
					Of = tmBtnIDX0.localPosition;
					Of.x = 0;
					tmBtnIDX0.localPosition = Of;
					spfBtnNormalNeedPoint.text = now_gacha_list_price.ToString();
					Vector2 ofs = new Vector2(0, 0);
					spfBtnNormalEventText.offset = ofs;
				}else{
					// Nothing is affordable: the button is centred, relabelled, its disable marker
					// is centred, its sprite is greyed and its collider is turned off, so taps do
					// nothing.
					Of = tmBtnIDX0.localPosition;
					Of.x = 0;
					tmBtnIDX0.localPosition = Of;
					spfBtnNormalNeedPoint.text = now_gacha_list_price.ToString();
					if (gsfBtnNormal != null){
						gsfBtnNormal.text = "ガチャをする";
					}
					if (goBtnNormalDisable != null){
						Of = goBtnNormalDisable.transform.localPosition;
						Of.x=0;
						goBtnNormalDisable.transform.localPosition = Of;
					}
					Ex2DUtil.ChangeSpriteExSprite(sprBtnNormal, "CommonUI01_btn_glay");
					colBtnNormal.activeCollider = false;
					// Up to 15 icons (stair_plus below 3), the world and top buttons move to 140
					// below the centred button and 100 nearer in z. Larger grids keep their own
					// positions.
					if (stair_plus < 3){
						//ボタン位置が変わるので、「最初に戻る」や「ガチャ終了」も位置を変える
						float ofy1 = tmBtnIDX0.localPosition.y - 140;
						float ofz1 = tmBtnIDX0.localPosition.z - 100;
						Of = tmBtnWORLD.localPosition;
						Of.y = ofy1;
						Of.z = ofz1;
						tmBtnWORLD.localPosition = Of;
						Of = tmBtnTOP.localPosition;
						Of.y = ofy1;
						Of.z = ofz1;
						tmBtnTOP.localPosition = Of;
					}
					
					//SPじゃない時専用
					Vector2 ofs = new Vector2(0, -addEventOfs);
					spfBtnNormalEventText.offset = ofs;
				}
			}else if(pis_series_available == 1){
				// Exactly one series draw is no different from a single draw, so only the single
				// button is shown, centred.
				Of = tmBtnIDX0.localPosition;
				Of.x = 0;
				tmBtnIDX0.localPosition = Of;
				spfBtnNormalNeedPoint.text = now_gacha_list_price.ToString();
				
				Vector2 ofs = new Vector2(0, 0);
				spfBtnNormalEventText.offset = ofs;
			}else{
				// The pair is split to x=-140 and x=140. The series price is the unit price times
				// the count, e.g. 5 points times 10 draws shows 50, and the event text shifts 136
				// to the right.
				Of = tmBtnIDX0.localPosition;
				Of.x = -140;
				tmBtnIDX0.localPosition = Of;
				Of = tmBtnIDX1.localPosition;
				Of.x = 140;
				tmBtnIDX1.localPosition = Of;
				
				spfBtnNormalNeedPoint.text = now_gacha_list_price.ToString();
				
				spfBtnNormalAvalableNumS.text = pis_series_available.ToString()+"連続";
				spfBtnNormalNeedPointS.text = (now_gacha_list_price * pis_series_available).ToString();
				
				Vector2 ofs = new Vector2(136, 0);
				spfBtnNormalEventText.offset = ofs;
			}
		}else if(nlist.PriceType == PRICE_TYPE_RARE_POINT){
			// Same layout as the friend-point branch, applied to the rare buttons IDX2 and IDX3.
			if (spfBtnRareEventText != null){
				spfBtnRareEventText.text = strEvent;
			}
			//獲得ポイント表示位置調整
			if (goGetPoint != null){
				Util.SetLocalX(goGetPoint.transform, 0);
				// Shows the result count times 200, e.g. 10 results show 2000.
				gsfGetPointText.text = ""  + GUIScreenAnimation.monsterIDs.Count * 200;
			}
			if (pis_series_available <= 0){
				if (gacha_price_avaialble_money > 0){
					Of = tmBtnIDX2.localPosition;
					Of.x = 0;
					tmBtnIDX2.localPosition = Of;
					spfBtnRareNeedStone.text = now_gacha_list_price.ToString();
					Vector2 ofs = new Vector2(0, 0);
					spfBtnRareEventText.offset = ofs;
				}else{
					Of = tmBtnIDX2.localPosition;
					Of.x = 0;
					tmBtnIDX2.localPosition = Of;
					spfBtnRareNeedStone.text = now_gacha_list_price.ToString();
					if (gsfBtnRare != null){
						gsfBtnRare.text = "ガチャをする";
					}
					if (goBtnRareDisable != null){
						Of = goBtnRareDisable.transform.localPosition;
						Of.x=0;
						goBtnRareDisable.transform.localPosition = Of;
					}
					Ex2DUtil.ChangeSpriteExSprite(sprBtnRare, "CommonUI01_btn_glay");
					colBtnRare.activeCollider = false;
					
					if (stair_plus < 3){
						//ボタン位置が変わるので、「最初に戻る」や「ガチャ終了」も位置を変える
						float ofy1 = tmBtnIDX2.localPosition.y - 140;
						float ofz1 = tmBtnIDX2.localPosition.z - 100;
						Of = tmBtnWORLD.localPosition;
						Of.y = ofy1;
						Of.z = ofz1;
						tmBtnWORLD.localPosition = Of;
						Of = tmBtnTOP.localPosition;
						Of.y = ofy1;
						Of.z = ofz1;
						tmBtnTOP.localPosition = Of;
					}
					
					//SPじゃない時専用
					Vector2 ofs = new Vector2(0, -addEventOfs);
					spfBtnRareEventText.offset = ofs;
				}
			}else if(pis_series_available == 1){
				Of = tmBtnIDX2.localPosition;
				Of.x = 0;
				tmBtnIDX2.localPosition = Of;
				spfBtnRareNeedStone.text = now_gacha_list_price.ToString();
				Vector2 ofs = new Vector2(0, 0);
				spfBtnRareEventText.offset = ofs;
			}else{
				Of = tmBtnIDX2.localPosition;
				Of.x = -140;
				tmBtnIDX2.localPosition = Of;
				Of = tmBtnIDX3.localPosition;
				Of.x = 140;
				tmBtnIDX3.localPosition = Of;
				
				spfBtnRareNeedStone.text = now_gacha_list_price.ToString();
				
				spfBtnRareAvalableNumS.text = pis_series_available.ToString()+"連続";
				spfBtnRareNeedStoneS.text = (now_gacha_list_price * pis_series_available).ToString();
				
				//SPじゃない時専用
				Vector2 ofs = new Vector2(136, 0);
				spfBtnRareEventText.offset = ofs;
			}
		}

		// Stored only after capping, so a later series tap never asks for more than the series
		// maximum.
		num_bak = pis_series_available;
	}
	//非表示(GUI終了時)
	public override void HideGUI()
	{
		// Teardown is left entirely to the base class.
		base.HideGUI();
	}
	void Update(){
	}
	//ガチャ最初へ戻る
	void RetTop(){
		// Requests the gacha top screen; RetWorld instead goes through the connecting request to
		// world select.
		GUIMain.ReqScreenGacha(false);
	}
	void RetWorld(){
		GUIMain.ConnectReqScreenWorldSelect();
	}
	public static void ReturnFromGachaResult(){
		// Static equivalent of RetTop for callers that hold no instance.
		GUIMain.ReqScreenGacha(false);
	}
	void OnClickedShop()
	{
		GUIMain.ConnectReqScreen("UIShop", 1700, null, false);
	}
	//単発
	void OnClickedOnce()
	{
		// Only rare-point draws are checked against the stone balance here; if stones fall short,
		// the dialog is shown and no draw is requested. Otherwise one draw of the last gacha is
		// requested, with this screen passed along.
		GachaList gachaList = GUIGachaMain.LastGachaList;
		userData user_data = masterDataManager.Instance.userDataInfo;
		if (gachaList.PriceType == PRICE_TYPE_RARE_POINT &&
		    gachaList.Price > user_data.Magicstone) {
			int needStones = gachaList.Price;
			int userStones = user_data.Magicstone;
			//魔法石が足りない場合はショップへの誘導ダイアログを出す
			GUIGachaMain.NoGraphicSHopGoDLG2(needStones, userStones, GUIGachaMain.StoneGachaShopGo);
			return;
		}
		GUIGachaMain.GachaSeriesAgain (1, this);
	}
	//連続
	void OnClickedSerial()
	{
		// Uses the count stored by the last SetAllParam; a count below 1 means the tap does
		// nothing.
		if (num_bak >= 1)
			GUIGachaMain.GachaSeriesAgain (num_bak, this);
	}

	//ガチャ成功時に実行される
	void gachaPlaySuccess()
	{
		// Refreshes monster data first, then fills three lists with one entry per result, in
		// result order. For each result, IDs and rarities come from the first item only;
		// rareDouble is 1 when that result has more than one item and 0 otherwise.
		Singleton<MonsterManager>.Instance.setMonsterManagerData();
		
		List<int> GachaMonsterIDs = new List<int>();
		List<int> GachaMonsterRare = new List<int>();
		List<int> GachaMonsterisRareDouble = new List<int>();
		
		GUIScreenAnimation.rareExtra = false;
		
		for (int resultNo = 0; resultNo < masterDataManager.Instance.gachaData.gachaResults.Length; resultNo++){
			bool rare_double = false;
			for (int resultItemNo = 0; resultItemNo < masterDataManager.Instance.gachaData.gachaResults[resultNo].GachaResultItems.Length; resultItemNo++) {
				
				Debug.Log("GACHA[" + resultNo + "][" + resultItemNo + "]" + masterDataManager.Instance.gachaData.gachaResults[resultNo].GachaResultItems[resultItemNo].UserMonsterId );
				Debug.Log("GACHA[" + resultNo + "][" + resultItemNo + "]" + masterDataManager.Instance.gachaData.gachaResults[resultNo].GachaResultItems[resultItemNo].MonsterMasterId );

				// rare_double is set once any item after the first exists, e.g. a result with 2
				// items gives 1.
				if (resultItemNo > 0) rare_double = true;
				
				if (resultItemNo == 0) {	// 表示はGUIScreenAnimation.cs側で1体目しかしていないので
					int mid = masterDataManager.Instance.gachaData.gachaResults[resultNo].GachaResultItems[resultItemNo].MonsterMasterId;
					GachaMonsterIDs.Add(mid);
					int rare = MonsterManager.GetMonsterParamByMID(mid).rarity;
					GachaMonsterRare.Add(rare);
				}
				
			}
			
			if (rare_double) {
				GachaMonsterisRareDouble.Add(1);
			} else {
				GachaMonsterisRareDouble.Add(0);
			}
		}
		
		// These static lists replace the previous ones; ShowGUI later reads monsterIDs.Count for
		// the title and the points label.
		GUIScreenAnimation.monsterIDs = GachaMonsterIDs;
		GUIScreenAnimation.monsterRares = GachaMonsterRare;
		GUIScreenAnimation.rareDouble = GachaMonsterisRareDouble;
		
		// Normal category requests the normal animation screen; rare, world and event share the
		// rare animation screen. Any other category requests no screen.
		switch((GachaData.GACHA_CATEGORY)GUIGachaMain.LastGachaList.GachaCategory) {
		case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_NORMAL:
			GUIMain.ReqScreen("UIGatchaAnimation", true);
			break;
		case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_RARE:
		case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_WORLD:
		case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_EVENT:
			GUIMain.ReqScreen("UIGatchaRareAnimation", true);
			break;
		}
	}
	
	//ガチャ結果取得に失敗した時に実行される
	void gachaPlayError(Object obj)
	{
		// Shows a communication-error alert; the obj argument is not read.
		GUIGachaMain.NoGraphicAlertDLG("通信エラー", null, "");
	}

	/*以下　UI下書きGUIになかったもの
	*/
	public void HideOldParts(){
	}
}
