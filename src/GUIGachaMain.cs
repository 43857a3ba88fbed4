/*
 * Runs the gacha selection screen. Awake finds named child objects under the top, center and
 * bottom part groups and loads the rare-effect objects. ShowGUI fills in the owned stone and point
 * counts and builds the selection panel from the category list. Update then lays out, every frame,
 * the buttons that fit the entry the panel has selected. Click handlers check the monster count,
 * clamp the number of draws and open a confirm dialog; its callback reads the pressed button and
 * calls requestGachaGetList, using the entry, reply target and draw counts the handler left in
 * static fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GUIGachaMain : GUIScreen
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy. Static handlers such as EggClicked and OnClickedRare
	/// read the selection panel through it, so they need a live screen.
	/// </summary>
	static GUIGachaMain Instance = null;
	/// <summary>
	/// Caps the series size for friend-point draws. For example, an available count of 14 becomes
	/// 10 on the series button and in the confirm dialogs.
	/// </summary>
	static public int POINT_GACHA_SERIES_MAX = 10;
	/// <summary>
	/// The same cap for stone-priced draws, applied in Update and OnClickedRareDirect.
	/// </summary>
	static public int RARE_GACHA_SERIES_MAX = 10;
	
	static private List<MonsterData> gachaMonsterDatas;
	static public List<MonsterData> GachaMonsterDatas {
		get { return gachaMonsterDatas; }
		set { gachaMonsterDatas = value; }
	}

	GameObject	goBanner = null;
	exSprite	sprBanner = null;

	GameObject	goHasStone = null;
	exSpriteFont spfHasStone = null;

	GameObject	goHasPoint = null;
	exSpriteFont spfHasPoint = null;

	GameObject	goBtnRare = null;
	exSpriteFont	spfBtnRareNeedStone = null;
	GameObject	goBtnWorld = null;
	GameObject	goBtnNormal = null;
	GUICollider colBtnNormal = null;
	exSprite	sprBtnNormal = null;
	exSpriteFont	spfBtnNormalNeedPoint = null;
	exSpriteFont	spfBtnNormalEventText = null;
	GameObject	goBtnNormalDisable = null;
	/// <summary>
	/// Sprite index saved when the normal button is greyed out, so the same sprite can be restored
	/// once a draw becomes payable again.
	/// </summary>
	int			idxBtnNormal;
	/// <summary>
	/// Position of the disable cover before it is moved to x 0, restored together with the sprite.
	/// </summary>
	Vector3		posBtnNormalDisable;

	GameObject	goBtnNormalS = null;
	exSpriteFont	spfBtnNormalNeedPointS = null;
	exSpriteFont	spfBtnNormalAvalableNumS = null;
	GameObject	goBtnRareS = null;
	exSpriteFont	spfBtnRareNeedStoneS = null;
	exSpriteFont	spfBtnRareAvalableNumS = null;
	exSpriteFont	spfBtnRareEventText = null;

	/// <summary>
	/// rareEfcOn is true while the light and star are attached to the selected rare entry.
	/// rareEfcScl is their shared x/y scale, eased each frame toward 1 or 0.
	/// </summary>
	private bool	rareEfcOn = false;
	private float	rareEfcScl = 0f;
	private GameObject goRareLight = null;
	private SsSprite SsRareLight = null;
	private GameObject goRareStar = null;
	
	/// <summary>
	/// Parts of the shortfall popup. orgPT_SHORT and orgPT_STARCY hold the positions captured in
	/// Awake, which every tween in this file moves from or back to.
	/// </summary>
	GameObject	goPT_SHORT = null;
	iTweenEx	twPT_SHORT;
	GameObject	goSPR_FUKI = null;
	iTweenEx	twSPR_FUKI;
	GameObject	goSPR_STARCY = null;
	iTweenEx	twSPR_STARCY;
	Vector3		orgPT_SHORT;
	Vector3		orgPT_STARCY;

	GameObject	goPT_SHORT_ICO = null;
	exSprite	spPT_SHORT_ICO;
	/// <summary>
	/// iconCol's alpha is rewritten by InUpdate and OutUpdate. iconCol_off is fully transparent and
	/// hides the icon.
	/// </summary>
	Color		iconCol = new Color(1f, 1f, 1f, 1f);
	Color		iconCol_off = new Color(0f, 0f, 0f, 0f);
	/// <summary>
	/// efcFalseCt counts Update calls for the start-up suppression of the rare effects. ptShortEfc
	/// is true while the popup is shown, ctShortEfc counts consecutive shortfall frames, and
	/// colInit keeps the blink tween from being started twice.
	/// </summary>
	int			efcFalseCt = 0;
	bool		ptShortEfc = false;
	int			ctShortEfc = 0;
	bool		colInit = false;

	GUISelectPanelGachaMain csSelectPanel;
	GameObject	goSelectPanel = null;

	/// <summary>
	/// strEvent is copied from the selected entry's description each frame. addEventOfs is the
	/// vertical shift used when a disabled normal button also carries event text.
	/// </summary>
	private string strEvent = string.Empty;
	private float addEventOfs = 36f;

	protected override void Awake()
	{
		Instance = this;
		base.Awake();

		// Only direct children named TopParts, CenterParts or BottomParts are searched, and only
		// two levels below them. Update uses most of these fields without null checks, so the
		// named objects are expected to be there.
		foreach (Transform trans in this.transform) {
			if (trans.name == "TopParts" || trans.name == "CenterParts" || trans.name == "BottomParts") {
				foreach (Transform trans2 in trans) {
					if (trans2.name == "PT_SHORT") {
						goPT_SHORT = trans2.gameObject;
						twPT_SHORT = goPT_SHORT.GetComponent<iTweenEx> ();
						// The original position is captured before any tween runs, so
						// UpdatePointShort can slide the popup back to it.
						orgPT_SHORT = goPT_SHORT.transform.localPosition;
						foreach (Transform trans3 in trans2) {
							if (trans3.name == "SPR_FUKI") {
								goSPR_FUKI = trans3.gameObject;
								twSPR_FUKI = goSPR_FUKI.GetComponent<iTweenEx> ();
							}
							if (trans3.name == "SPR_STARCY") {
								goSPR_STARCY = trans3.gameObject;
								orgPT_STARCY = goSPR_STARCY.transform.localPosition;
								twSPR_STARCY = goSPR_STARCY.GetComponent<iTweenEx> ();
							}
						}
					}
					if (trans2.name == "SPR_PTSHORT_ICO") {
						goPT_SHORT_ICO = trans2.gameObject;
						spPT_SHORT_ICO = goPT_SHORT_ICO.GetComponent<exSprite> ();
						// The icon starts transparent and only shows once the blink tween started
						// in UpdatePointShort is running.
						spPT_SHORT_ICO.color = iconCol_off;
					}

					if (trans2.name == "BannerWindow") {
						foreach (Transform trans3 in trans2) {
							if (trans3.name == "BANNER") {
								goBanner = trans3.gameObject;
								sprBanner = goBanner.GetComponent<exSprite>();
							}
						}
					}
					if (trans2.name == "HasStone") {
						goHasStone = trans2.gameObject;
						foreach (Transform trans3 in trans2) {
							if (trans3.name == "NUM_STONE") {
								spfHasStone = trans3.gameObject.GetComponent<exSpriteFont>();
							}
						}
					}
					if (trans2.name == "HasPoint") {
						goHasPoint = trans2.gameObject;
						foreach (Transform trans3 in trans2) {
							if (trans3.name == "NUM_POINT") {
								spfHasPoint = trans3.gameObject.GetComponent<exSpriteFont>();
							}
						}
					}

					if (trans2.name == "BtnNormal") {
						goBtnNormal = trans2.gameObject;
						if (goBtnNormal != null) {
							sprBtnNormal = goBtnNormal.GetComponent<exSprite> ();
							colBtnNormal = goBtnNormal.GetComponent<GUICollider> ();
						}
						foreach (Transform trans3 in trans2) {
							if (trans3.name == "NUM_TEXT") {
								spfBtnNormalNeedPoint = trans3.gameObject.GetComponent<exSpriteFont>();
							}
							if (trans3.name == "EVENT_TEXT") {
								spfBtnNormalEventText = trans3.gameObject.GetComponent<exSpriteFont>();
							}
							if (trans3.name == "SPR_DIS") {
								goBtnNormalDisable = trans3.gameObject;
							}
						}
					}
					if (trans2.name == "BtnNormalS") {
						goBtnNormalS = trans2.gameObject;
						foreach (Transform trans3 in trans2) {
							if (trans3.name == "NUM_TEXT") {
								spfBtnNormalNeedPointS = trans3.gameObject.GetComponent<exSpriteFont>();
							}
							if (trans3.name == "NUM_AVALABLE") {
								spfBtnNormalAvalableNumS = trans3.gameObject.GetComponent<exSpriteFont>();
							}
						}
					}

					if (trans2.name == "BtnRare") {
						goBtnRare = trans2.gameObject;
						foreach (Transform trans3 in trans2) {
							if (trans3.name == "NUM_TEXT") {
								spfBtnRareNeedStone = trans3.gameObject.GetComponent<exSpriteFont>();
							}
							if (trans3.name == "EVENT_TEXT") {
								spfBtnRareEventText = trans3.gameObject.GetComponent<exSpriteFont>();
							}
						}
					}
					if (trans2.name == "BtnRareS") {
						goBtnRareS = trans2.gameObject;
						foreach (Transform trans3 in trans2) {
							if (trans3.name == "NUM_TEXT") {
								spfBtnRareNeedStoneS = trans3.gameObject.GetComponent<exSpriteFont>();
							}
							if (trans3.name == "NUM_AVALABLE") {
								spfBtnRareAvalableNumS = trans3.gameObject.GetComponent<exSpriteFont>();
							}
						}
					}
					if (trans2.name == "BtnWorld") {
						goBtnWorld = trans2.gameObject;
					}
				}
			}
		}

        // Both effects are loaded under this screen, parked at z 100000 and deactivated. Update
        // reparents them to the selected rare entry once the panel settles.
        goRareLight = GUIManager.LoadCommonGUI("Gacha/RareEfc01", this.gameObject);
        goRareStar = GUIManager.LoadCommonGUI("Gacha/RareEfc02", this.gameObject);
        if (goRareLight != null) {
            SsRareLight = goRareLight.GetComponent<SsSprite>();
            if (SsRareLight != null) {
                // Rewinds to frame 0 and pauses, so the Play call in Update starts the animation
                // from its beginning.
                SsRareLight.AnimFrame = 0f;
                SsRareLight.Pause();
            }
            goRareLight.transform.localPosition = new Vector3(0f, 0f, 100000f);
            goRareLight.SetActive(false);
            Debug.Log("===========================================FALSE==RARE_LIGHT_98");
        }
        if (goRareStar != null) {
            goRareStar.transform.localPosition = new Vector3(0f, 0f, 100000f);
            goRareStar.SetActive(false);
            Debug.Log("===========================================FALSE==RARE_STAR_98");
        }
	}


	/// <summary>
	/// Clears the static reference that Awake set.
	/// </summary>
	public void OnDestroy(){
		base.OnDestroy ();
		Instance = null;
	}

	/// <summary>
	/// InUpdate and OutUpdate form a ping-pong. Each writes the icon alpha, and when its tween
	/// reports the end value it starts the opposite 0.4 s tween, so once started the icon blinks
	/// without stopping. The loop depends on the last update value being exactly 1 or 0.
	/// </summary>
	private void InUpdate(float value)
	{
		iconCol.a = value;
		spPT_SHORT_ICO.color = iconCol;
		if (value == 1f) {
			iTween.ValueTo(gameObject, iTween.Hash("from", 1D, "to", 0D, "time", 0.4D, "onupdate", "OutUpdate"));
		}
	}
	private void OutUpdate(float value)
	{
		iconCol.a = value;
		spPT_SHORT_ICO.color = iconCol;
		if (value == 0f) {
			iTween.ValueTo(gameObject, iTween.Hash("from", 0D, "to", 1D, "time", 0.4D, "onupdate", "InUpdate"));
		}
	}

	/// <summary>
	/// Moves the sprite to 6 below its original y over 0.6 s and hands off to StarcyCallBackDW,
	/// which moves it to 6 above and hands back. This bobbing continues until the tween's callback
	/// is replaced with null.
	/// </summary>
	private void StarcyCallBackUP(GameObject go)
	{
		this.twSPR_STARCY.Clear();
		this.twSPR_STARCY.Add(iTween.Hash(new object[] {
			"x",
			this.orgPT_STARCY.x,
			"y",
			this.orgPT_STARCY.y-6f,
			"time",
			0.6,
			"easeType",
			"linear"
		}), iTweenEx.iTweenType.MoveTo);
		twSPR_STARCY.CallBack = StarcyCallBackDW;
		twSPR_STARCY.Play (goSPR_STARCY);
	}

	private void StarcyCallBackDW(GameObject go)
	{
		this.twSPR_STARCY.Clear();
		this.twSPR_STARCY.Add(iTween.Hash(new object[] {
			"x",
			this.orgPT_STARCY.x,
			"y",
			this.orgPT_STARCY.y+6f,
			"time",
			0.6,
			"easeType",
			"linear"
		}), iTweenEx.iTweenType.MoveTo);
		twSPR_STARCY.CallBack = StarcyCallBackUP;
		twSPR_STARCY.Play (goSPR_STARCY);
	}

	/// <summary>
	/// Called from Update only while the panel is not scaling. It shows the popup after a shortfall
	/// lasts more than 30 consecutive frames on an entry with price type 2 (friend points, as
	/// GachaSeriesAgain shows). It hides the popup once the shortfall ends and the bubble has
	/// finished growing.
	/// </summary>
	private void UpdatePointShort()
	{
		GachaList gdata = Instance.csSelectPanel.GetSelectedData();
		int ptCt = GachaManager.GetGachaAvailableCountMoney(gdata);
		if ((gdata.PriceType == 2) && (ptCt < 1)) {
			// The counter must pass 30, so the popup appears on the 31st frame in a row with fewer
			// than one payable draw.
			if (++ctShortEfc > 30) {
				if (!ptShortEfc) {
					ptShortEfc = true;
					// Brings the icon on screen, lowered by GUIMain.VerticalSpaceSize. Hiding
					// moves it out to x 2000 instead.
					goPT_SHORT_ICO.transform.localPosition = new Vector3(-255f, -436f - GUIMain.VerticalSpaceSize, -201f);
					// colInit is never reset, so the blink tween is started once per screen and
					// later showings reuse the running loop.
					if (!colInit) {
						spPT_SHORT_ICO.color = iconCol_off;
						iTween.Init (gameObject);
						iTween.ValueTo (gameObject, iTween.Hash ("from", 0D, "to", 1D, "time", 0.4D, "onupdate", "InUpdate"));
						colInit = true;
					}
					twPT_SHORT.Clear ();
					// The popup springs to x 200 at once. The bubble scales to 1 after a 0.2 s
					// delay, and the sprite starts bobbing after 0.3 s.
					twPT_SHORT.Add (iTween.Hash (new object[] {
					"x",
					200,
					"y",
					orgPT_SHORT.y,
					"time",
					0.2f,
					"easeType",
					"spring"
				}), iTweenEx.iTweenType.MoveTo);
					twPT_SHORT.CallBack = null;
					twPT_SHORT.Play (goPT_SHORT);
					twSPR_FUKI.Clear ();
					twSPR_FUKI.Add (iTween.Hash (new object[] {
					"x",
					1D,
					"y",
					1D,
					"time",
					0.2D,
					"easeType",
					"spring",
					"delay",
					0.2D
				}), iTweenEx.iTweenType.ScaleTo);
					twSPR_FUKI.CallBack = null;
					twSPR_FUKI.Play (goSPR_FUKI);
					twSPR_STARCY.Clear ();
					twSPR_STARCY.Add (iTween.Hash (new object[] {
					"x",
					this.orgPT_STARCY.x,
					"y",
					this.orgPT_STARCY.y+6f,
					"time",
					0.6D,
					"easeType",
					"linear",
					"delay",
					0.3D
				}), iTweenEx.iTweenType.MoveTo);
					twSPR_STARCY.CallBack = StarcyCallBackUP;
					twSPR_STARCY.Play (goSPR_STARCY);
				}
			}
		} else {
			if (ptShortEfc) {
				// Hides only once the bubble's scale x is exactly 1. A hide request that arrives
				// while the show tween is still growing it waits for a later frame.
				if (goSPR_FUKI.transform.localScale.x == 1f) {
					ptShortEfc = false;
					twPT_SHORT.Clear ();
					twPT_SHORT.Add (iTween.Hash (new object[] {
					"x",
					orgPT_SHORT.x,
					"y",
					orgPT_SHORT.y,
					"time",
					0.2D,
					"easeType",
					"spring"
				}), iTweenEx.iTweenType.MoveTo);
					twPT_SHORT.CallBack = null;
					twPT_SHORT.Play (goPT_SHORT);
					twSPR_FUKI.Clear ();
					twSPR_FUKI.Add (iTween.Hash (new object[] {
					"x",
					0D,
					"y",
					0D,
					"time",
					0.2D,
					"easeType",
					"spring"
				}), iTweenEx.iTweenType.ScaleTo);
					twSPR_FUKI.CallBack = null;
					twSPR_FUKI.Play (goSPR_FUKI);
					// The icon is moved off screen rather than deactivated, so the blink tween
					// keeps running behind it.
					goPT_SHORT_ICO.transform.localPosition = new Vector3(2000f, 0f, 0f);
					twSPR_STARCY.Clear ();
					twSPR_STARCY.Add (iTween.Hash (new object[] {
					"x",
					this.orgPT_STARCY.x,
					"y",
					this.orgPT_STARCY.y,
					"time",
					0.6D,
					"easeType",
					"linear",
					"delay",
					0.3D
				}), iTweenEx.iTweenType.MoveTo);
					// A null callback ends the bobbing loop after this last tween returns the
					// sprite to its original y.
					twSPR_STARCY.CallBack = null;
					twSPR_STARCY.Play (goSPR_STARCY);
				}
			}
			// Any frame without a shortfall resets the counter, which is what makes the 30 frames
			// consecutive.
			ctShortEfc = 0;
		}
	}

	/// <summary>
	/// Loads the shared parts only when UIGachaMain is loaded, then gives the selection panel the
	/// eggPartsRot child as its selectParts.
	/// </summary>
	void SetCommonUI()
	{
		if (GUIManager.IsLoadedGUI ("UIGachaMain")) {
			GameObject goParts = GUIManager.LoadCommonGUI ("Gacha/Parts", this.gameObject);
			goSelectPanel = GUIManager.LoadCommonGUI ("Gacha/RotSingleSelectListPanel", this.gameObject);
			foreach (Transform trans in goParts.transform) {
				if (trans.gameObject.name == "eggPartsRot") {
					goSelectPanel.GetComponent<GUISelectPanelGachaMain>().selectParts = trans.gameObject;
				}
			}
		}
	}

	public override void ShowGUI()
	{
		SetCommonUI ();

		base.ShowGUI ();

		userData gemData = masterDataManager.Instance.userDataInfo;
		if (spfHasStone != null) {
			// Stone counts above 999 show as "999+", so 1200 displays "999+". Friend points are
			// shown uncapped.
			spfHasStone.text = gemData.Magicstone.ToString ();
			if (gemData.Magicstone > 999) {
				spfHasStone.text = "999+";
			}
		}
		if (spfHasPoint != null) {
			spfHasPoint.text = gemData.FriendPoint.ToString();
		}

        if (goSelectPanel != null) {
			csSelectPanel = goSelectPanel.GetComponent<GUISelectPanelGachaMain>();
			if (csSelectPanel != null) {
				// initLocation is set before AllBuild so the rebuild starts from its initial
				// position.
				csSelectPanel.initLocation = true;
				List<GachaList> list = GachaManager.GetGachaCategoryData();
				csSelectPanel.AllBuild(list);
			}
		}

		GameSoundManager.Instance.playSE (GameSoundManager._SOUND_SE._SOUND_SE_GACHA_APPEAR);
	}

	public override void HideGUI()
	{
		base.HideGUI();
	}
	
	/// <summary>
	/// Every frame all panels and buttons are first parked at x 1000, then only those that fit the
	/// selected entry are moved back on screen. While the panel's ScaleEffect is true nothing is
	/// brought back, so all of them stay hidden.
	/// </summary>
	private void Update()
	{
		GachaList gdata = Instance.csSelectPanel.GetSelectedData ();
		strEvent = gdata.GachaDescription;

		bool effect = Instance.csSelectPanel.ScaleEffect;

		Vector3 v3 = goHasPoint.transform.localPosition;
		v3.x = 1000f;
		goHasPoint.transform.localPosition = v3;

		v3 = goHasStone.transform.localPosition;
		v3.x = 1000f;
		goHasStone.transform.localPosition = v3;

		v3 = goBtnNormal.transform.localPosition;
		v3.x = 1000f;
		goBtnNormal.transform.localPosition = v3;
		v3 = goBtnNormalS.transform.localPosition;
		v3.x = 1000f;
		goBtnNormalS.transform.localPosition = v3;

		v3 = goBtnRare.transform.localPosition;
		v3.x = 1000f;
		goBtnRare.transform.localPosition = v3;
		v3 = goBtnRareS.transform.localPosition;
		v3.x = 1000f;
		goBtnRareS.transform.localPosition = v3;

		v3 = goBtnWorld.transform.localPosition;
		v3.x = 1000f;
		goBtnWorld.transform.localPosition = v3;
		if (!effect) {
			// Category is checked before price type, so a world entry shows only the world button
			// whatever its price type.
			if (gdata.GachaCategory == (int)GachaData.GACHA_CATEGORY.GACHA_CATEGORY_WORLD) {
				// for world
				v3 = goBtnWorld.transform.localPosition;
				v3.x = 0f;
				goBtnWorld.transform.localPosition = v3;
			} else if (gdata.PriceType == (int)GachaData.GACHA_PRICE.GACHA_PRICE_STAR) {
				// for rare
				v3 = goHasStone.transform.localPosition;
				v3.x = 0f;
				goHasStone.transform.localPosition = v3;
				
				// Example: price 5 and an available count of 14, clamped to 10. The single button
				// shows 5, and the series button shows 10 with its suffix and a total of 50.
				int available = GachaManager.GetGachaAvailableCount(gdata);
				if (available > RARE_GACHA_SERIES_MAX) {
					available = RARE_GACHA_SERIES_MAX;
				}
				spfBtnRareNeedStone.text = gdata.Price.ToString();
				spfBtnRareAvalableNumS.text = available.ToString()+"連続";
				spfBtnRareNeedStoneS.text = (gdata.Price*available).ToString();
				if (spfBtnRareEventText != null) {
					spfBtnRareEventText.text = strEvent;
				}
				// With more than one draw, single and series buttons sit at -136 and 136 and the
				// event text shifts 136. Otherwise the single button is centered and the series
				// button stays parked.
				if (available > 1) {
					v3 = goBtnRare.transform.localPosition;
					v3.x = -136f;
					goBtnRare.transform.localPosition = v3;
					v3 = goBtnRareS.transform.localPosition;
					v3.x = 136f;
					goBtnRareS.transform.localPosition = v3;
					Vector2 of = new Vector2(136f, 0);
					spfBtnRareEventText.offset = of;
				} else if (available == 1) {
					v3 = goBtnRare.transform.localPosition;
					v3.x = 0f;
					goBtnRare.transform.localPosition = v3;
					Vector2 of = new Vector2(0, 0);
					spfBtnRareEventText.offset = of;
				} else {
					v3 = goBtnRare.transform.localPosition;
					v3.x = 0f;
					goBtnRare.transform.localPosition = v3;
					Vector2 of = new Vector2(0, 0);
					spfBtnRareEventText.offset = of;
				}
			} else if (gdata.PriceType == (int)GachaData.GACHA_PRICE.GACHA_PRICE_FRIEND) {
				// for normal
				v3 = goHasPoint.transform.localPosition;
				v3.x = 0f;
				goHasPoint.transform.localPosition = v3;
				// A draw that can be paid takes back the button that one which could not be paid
				// greyed, switched off and raised (below).
				if (colBtnNormal != null && !colBtnNormal.activeCollider && GachaManager.GetGachaAvailableCountMoney (gdata) > 0) {
					colBtnNormal.activeCollider = true;
					if (sprBtnNormal != null) {
						sprBtnNormal.SetSprite (sprBtnNormal.atlas, idxBtnNormal);
					}
					if (goBtnNormalDisable != null) {
						goBtnNormalDisable.transform.localPosition = posBtnNormalDisable;
					}
					goBtnNormal.transform.localPosition = colBtnNormal.GetOriginalPos ();
				}
				
				// The draw count here comes from GetGachaAvailableCount, while enabling and
				// greying the button depend on GetGachaAvailableCountMoney.
				int available = GachaManager.GetGachaAvailableCount(gdata);
				if (available > POINT_GACHA_SERIES_MAX) {
					available = POINT_GACHA_SERIES_MAX;
				}
				
				spfBtnNormalNeedPoint.text = gdata.Price.ToString();
				spfBtnNormalAvalableNumS.text = available.ToString()+"連続";
				spfBtnNormalNeedPointS.text = (gdata.Price*available).ToString();
				if (spfBtnNormalEventText != null) {
					spfBtnNormalEventText.text = strEvent;
				}
				if (available > 1) {
					v3 = goBtnNormal.transform.localPosition;
					v3.x = -136f;
					goBtnNormal.transform.localPosition = v3;
					v3 = goBtnNormalS.transform.localPosition;
					v3.x = 136f;
					goBtnNormalS.transform.localPosition = v3;
					Vector2 of = new Vector2(136f, 0);
					spfBtnNormalEventText.offset = of;
				} else if (available == 1) {
					v3 = goBtnNormal.transform.localPosition;
					v3.x = 0f;
					goBtnNormal.transform.localPosition = v3;
					Vector2 of = new Vector2(0, 0);
					spfBtnNormalEventText.offset = of;
				} else {
					// friend point lack
					if (GachaManager.GetGachaAvailableCountMoney (gdata) > 0) {
						v3 = goBtnNormal.transform.localPosition;
						v3.x = 0f;
						goBtnNormal.transform.localPosition = v3;
						Vector2 of = new Vector2(0, 0);
						spfBtnNormalEventText.offset = of;
					} else {
						Vector2 of;
						v3 = goBtnNormal.transform.localPosition;
						v3.x = 0f;
						goBtnNormal.transform.localPosition = v3;
						// The button is greyed and its collider turned off only once, while the
						// collider is still active; its sprite and cover's place are kept for a
						// draw that can be paid, which turns it back on (above).
						if (colBtnNormal != null && colBtnNormal.activeCollider) {
							colBtnNormal.activeCollider = false;
							if (sprBtnNormal != null) {
								idxBtnNormal = sprBtnNormal.index;
								Ex2DUtil.ChangeSpriteExSprite (sprBtnNormal, "CommonUI01_btn_glay");
							}
							if (goBtnNormalDisable != null) {
								posBtnNormalDisable = goBtnNormalDisable.transform.localPosition;
								v3 = goBtnNormalDisable.transform.localPosition;
								v3.x = 0f;
								goBtnNormalDisable.transform.localPosition = v3;
							}
						}
						// With event text, the text drops by addEventOfs and the button rises the
						// same 36 above its collider's original place. For example, an original y
						// of -300 becomes -264.
						of = new Vector2(0, 0);
						spfBtnNormalEventText.offset = of;
						if (strEvent != string.Empty) {
							of = new Vector2(0, 0-addEventOfs);
							spfBtnNormalEventText.offset = of;
							GUICollider gcol = goBtnNormal.GetComponent<GUICollider>();
							if (gcol != null) {
								v3 = gcol.GetOriginalPos();
								v3.x = 0f;
								v3.y = v3.y + addEventOfs;
								goBtnNormal.transform.localPosition = v3;
							}
						}
					}
				}
			} else {
			}
			// The popup logic runs only while the panel is not scaling, the same frames on which
			// buttons are placed.
			UpdatePointShort ();
		}

		GUIListPartsGachaMain selectedParts = Instance.csSelectPanel.GetSelectedParts();
		float dis = Instance.csSelectPanel.GetDisToAdjust();
		// The scale eases by an eighth of the gap each frame: 0, 0.125, 0.234, 0.33 … 0.699,
		// 0.737. The effects therefore attach on about the tenth rare frame, once the panel is
		// also within 0.05 of its resting spot. Attaching sets the scale to 1, where easing keeps
		// it.
		if (gdata.GachaCategory==(int)GachaData.GACHA_CATEGORY.GACHA_CATEGORY_RARE) {
			if (dis < 0.05f && rareEfcScl > 0.7f && !rareEfcOn) {
				if (goRareLight != null) {
					// The light is placed 60 below and 4 in front of the selected parts' origin,
					// the star 10 below and 170 along z.
					goRareLight.transform.parent = selectedParts.transform;
					Vector3 v = new Vector3(0f, 0f, 0f);
					v.x = 0f;
					v.y -= 60f;
					v.z += 4f;
	                goRareLight.transform.localPosition = v;
	                goRareLight.SetActive(true);
                    if (SsRareLight != null) {
                        SsRareLight.Play();
                    }
				}
				if (goRareStar != null) {
					goRareStar.transform.parent = selectedParts.transform;
					Vector3 v = new Vector3(0f, 0f, 0f);
					v.x = 0f;
					v.y -= 10f;
					v.z += 170f;
	                goRareStar.transform.localPosition = v;
	                goRareStar.SetActive(true);
				}
				rareEfcOn = true;
				rareEfcScl = 1f;
			}
			rareEfcScl += (1f-rareEfcScl)/8f;
		}else{
			// The eased shrink only matters while the effects are off. When leaving a rare entry
			// with them on, they are paused, deactivated and rescaled to 0 in this same frame.
			rareEfcScl += (0f-rareEfcScl)/8f;
			if (rareEfcOn) {
				if (goRareLight != null) {
                    if (SsRareLight != null) {
                        SsRareLight.Pause();
                        SsRareLight.AnimFrame = 0f;
                    }
                    goRareLight.SetActive(false);
				}
				if (goRareStar != null) {
	                goRareStar.SetActive(false);
				}
				rareEfcOn = false;
				rareEfcScl = 0f;
			}
		}

		// The scale is written every frame, even while the objects are inactive.
		if (goRareLight != null) {
			Vector3 v = goRareLight.transform.localScale;
			v.x = rareEfcScl;
			v.y = rareEfcScl;
			goRareLight.transform.localScale = v;
		}
		if (goRareStar != null) {
			Vector3 v = goRareStar.transform.localScale;
			v.x = rareEfcScl;
			v.y = rareEfcScl;
			goRareStar.transform.localScale = v;
		}

		// For the first nine frames the effects are forced inactive, whatever the branch above
		// did.
		if (++efcFalseCt < 10) {
			goRareLight.SetActive(false);
			goRareStar.SetActive(false);
		}
	}

	/// <summary>
	/// Ignores entries whose GachaOpen is 0. Normal goes straight to a single-draw dialog, world
	/// opens the world screen, and rare and event go to OnClickedRare; other categories do nothing.
	/// </summary>
	private void OnClicked()
	{
		GachaList gdata = Instance.csSelectPanel.GetSelectedData ();
		if (gdata.GachaOpen == 0) {
			return;
		}
		GachaData.GACHA_CATEGORY category = (GachaData.GACHA_CATEGORY)gdata.GachaCategory;
		switch(category){
			case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_NORMAL:
				OnClickedNormalDirect (gdata, this, false);
				break;
			case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_WORLD:
				OnClickedWorld ();
				break;
			case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_RARE:
			case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_EVENT:
				OnClickedRare (gdata, this);
				break;
		}
	}
	/// <summary>
	/// Series button of a normal entry; passes isSeries true so the clamped count is kept.
	/// </summary>
	private void OnClickedS()
	{
		GachaList gdata = Instance.csSelectPanel.GetSelectedData ();
		OnClickedNormalDirect (gdata, this, true);
	}

	/// <summary>
	/// Series button of a stone entry, confirmed through the rare dialog with the total cost.
	/// </summary>
	private void OnClickedRareSeries()
	{
		GachaList gdata = Instance.csSelectPanel.GetSelectedData ();
		OnClickedRareDirect (gdata, this, true);
	}

	/// <summary>
	/// Acts only when the tapped entry is the same one (by ==) as the panel's selection, so tapping
	/// an off-center egg does nothing here. Normal entries get the two-choice dialog of
	/// OnClickedNormal.
	/// </summary>
	static public void EggClicked(GachaList gdata)
	{
		GachaList gdata2 = Instance.csSelectPanel.GetSelectedData ();
		if (gdata2 == gdata) {
			if (gdata.GachaOpen == 0) {
			} else {
				GachaData.GACHA_CATEGORY category = (GachaData.GACHA_CATEGORY)gdata.GachaCategory;
				switch (category) {
				case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_NORMAL:
					OnClickedNormal (gdata, Instance);
					break;
				case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_WORLD:
					OnClickedWorld ();
					break;
				case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_RARE:
				case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_EVENT:
					OnClickedRare (gdata, Instance);
					break;
				}
			}
		}
	}

	private void OnClickedHistory()
	{
		CMDWebWindow.SetAlertText(string.Empty);
		CMDWebWindow.SetButtonFonts("閉じる", string.Empty, "CANCEL", string.Empty);
		CMDWebWindow.title = "ガチャ履歴";
		CMDWebWindow.url = APIAgent.Instance.GetUrlForGachaHistory ();
		GUIMain.ShowCommonDialog(null, "CMDWebWindow");
	}
	private void OnClickedGoShop()
	{
		GameSoundManager.Instance.playSE (GameSoundManager._SOUND_SE._SOUND_SE_OK);
		GUIMain.ConnectReqScreen("UIShop", APIAccessId.SHOP_GET_LIST, null, false);
	}

	/// <summary>
	/// Set by each click handler before its dialog opens and read by the dialog callbacks and
	/// requestGachaGetList. LastComponent is the object that receives the API reply.
	/// </summary>
	static private GachaList lastGachaList = null;
	static public GachaList LastGachaList {
		get { return lastGachaList; }
		set { lastGachaList = value; }
	}
	static private Component lastComponent = null;
	static public Component LastComponent {
		get { return lastComponent; }
		set { lastComponent = value; }
	}

	/// <summary>
	/// Records the entry, refuses when monster storage is full, clamps the count, then opens the
	/// dialog whose button 0 draws one and button 1 draws normal_num_bak.
	/// </summary>
	static public void OnClickedNormal(GachaList gdata, Component c)
	{
		LastGachaList = gdata;
		LastComponent = c;
		
		userData gemData = masterDataManager.Instance.userDataInfo;
		int need = gdata.Price;
		int available = GachaManager.GetGachaAvailableCount(gdata);
		int hasPoint = gemData.FriendPoint;

		if (MonsterManager.GetMonsterCount () >= MonsterManager.MonsterNumMax) {
			// The full-storage message goes through the generic confirm dialog, lowered and
			// enlarged by 26; GachaMonsterSellGo handles its buttons.
			NoGraphicConfirmDLG2("モンスター所持数が上限に達しているため\n\r実行できません。", GachaMonsterSellGo, "合成・売却へ", 26f);
			return;
		}

		if (available > POINT_GACHA_SERIES_MAX) {
			available = POINT_GACHA_SERIES_MAX;
		}

		if (available < 1) {
			// スローするのはフレンドポイント不足！
			NoGraphicAlertDLG("フレンドPtが足りません。", null);
		} else {
			normal_num_bak = available;
			NoGraphicConfirmNormalDLG(need, available, hasPoint, PointGachaSeries);
		}
	}

	/// <summary>
	/// Unlike OnClickedNormal, storage is checked before anything is read, and a non-series click
	/// forces the count to 1 so the dialog confirms one draw.
	/// </summary>
	static public void OnClickedNormalDirect(GachaList gdata, Component c, bool isSeries)
	{
		LastGachaList = gdata;
		LastComponent = c;
		
		if (MonsterManager.GetMonsterCount () >= MonsterManager.MonsterNumMax) {
			NoGraphicMonsterMaxDLG(MonsterManager.GetMonsterCount (), MonsterManager.MonsterNumMax, GachaShopGo);
			return;
		}

		userData gemData = masterDataManager.Instance.userDataInfo;
		int need = gdata.Price;
		int available = GachaManager.GetGachaAvailableCount(gdata);
		int hasPoint = gemData.FriendPoint;
		
		if (available > POINT_GACHA_SERIES_MAX) {
			available = POINT_GACHA_SERIES_MAX;
		}
		
		if (available < 1) {
			// スローするのはフレンドポイント不足！
			NoGraphicAlertDLG("フレンドPtが足りません。", null);
		} else {
			if (!isSeries) {
				available = 1;
			}
			normal_num_bak = available;
			NoGraphicConfirmNormalDLG_S(need, available, hasPoint, PointGachaSeries_S);
		}
	}

	/// <summary>
	/// The dialog receives the total cost. For example, a price of 5 with rare_num_bak 10 shows 50
	/// stones needed.
	/// </summary>
	static public void OnClickedRareDirect(GachaList gdata, Component c, bool isSeries)
	{
		LastGachaList = gdata;
		LastComponent = c;
		
		if (MonsterManager.GetMonsterCount () >= MonsterManager.MonsterNumMax) {
			NoGraphicMonsterMaxDLG(MonsterManager.GetMonsterCount (), MonsterManager.MonsterNumMax, GachaShopGo);
			return;
		}

		userData gemData = masterDataManager.Instance.userDataInfo;
		int need = gdata.Price;
		int available = GachaManager.GetGachaAvailableCount(gdata);
		int hasPoint = gemData.Magicstone;
		
		if (available > RARE_GACHA_SERIES_MAX) {
			available = RARE_GACHA_SERIES_MAX;
		}
		
		if (available < 1) {
			// スローするのはストーン不足！
			NoGraphicSHopGoDLG2(need, hasPoint, StoneGachaShopGo);
		} else {
			if (!isSeries) {
				available = 1;
			}
			rare_num_bak = available;
			NoGraphicConfirmRareDLG(need*rare_num_bak, hasPoint, StoneGachaSeries);
		}
	}

	static private void OnClickedWorld()
	{
		GUIMain.ReqScreen("UIGachaWorld");
	}

	/// <summary>
	/// In tutorial sequence 80 this skips the dialog: the two-argument OnClickedRareDirect requests
	/// one draw and the sequence moves to 81. gachaPlaySuccess then moves it to 83, and
	/// gachaPlayError resets it to 0.
	/// </summary>
	static public void OnClickedRare(GachaList gdata, Component c)
	{
		GUITutorialGachaMain gtut = Instance.gameObject.GetComponent<GUITutorialGachaMain>();
		if (gtut != null && GUITutorialGachaMain.Sequence == 80) {
			// チュートリアル中
			OnClickedRareDirect( gdata, c );
			GUITutorialGachaMain.Sequence = 81;
			return;
		}

		LastGachaList = gdata;
		LastComponent = c;
		
		userData gemData = masterDataManager.Instance.userDataInfo;
		int need = gdata.Price;
		int available = GachaManager.GetGachaAvailableCount(gdata);
		int hasPoint = gemData.Magicstone;
		
		// Here the storage check comes after LastGachaList and LastComponent are set.
		if (MonsterManager.GetMonsterCount () >= MonsterManager.MonsterNumMax) {
			NoGraphicMonsterMaxDLG(MonsterManager.GetMonsterCount (), MonsterManager.MonsterNumMax, GachaShopGo);
			return;
		}

		if (available < 1) {
			// スローするのはストーン不足！
			NoGraphicSHopGoDLG2(need, hasPoint, StoneGachaShopGo);
		} else {
			GachaData.GACHA_CATEGORY category = (GachaData.GACHA_CATEGORY)gdata.GachaCategory;
			switch(category) {
			case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_RARE:
			case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_EVENT:
				// Rare and event entries confirm a single draw through StoneGachaOnce; world
				// entries use a dialog that also shows the entry name.
				NoGraphicConfirmRareDLG(need, hasPoint, StoneGachaOnce);
				break;
			case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_WORLD:
				NoGraphicConfirmWorldDLG(gdata.GachaName, need, hasPoint, StoneGachaOnce);
				break;
			}
		}
	}
		
	/// <summary>
	/// Sends one draw with no confirm dialog. While the tutorial gacha flag is set, it sends even
	/// when the available count is below 1.
	/// </summary>
	static public void OnClickedRareDirect(GachaList gdata, Component c)
	{
		LastGachaList = gdata;
		LastComponent = c;
		
		userData gemData = masterDataManager.Instance.userDataInfo;
		int need = gdata.Price;
		int available = GachaManager.GetGachaAvailableCount(gdata);
		int hasPoint = gemData.Magicstone;
		
		if (MonsterManager.GetMonsterCount () >= MonsterManager.MonsterNumMax) {
			NoGraphicMonsterMaxDLG(MonsterManager.GetMonsterCount (), MonsterManager.MonsterNumMax, GachaShopGo);
			return;
		}

        if (masterDataManager.Instance.tutorialData.IsTutorialGacha)
        {
            int id = LastGachaList.GachaThemeId;
            int num = 1;
            requestGachaGetList(id, num);
        }
        else if (available < 1)
        {
            // スローするのはストーン不足！
            NoGraphicSHopGoDLG2(need, hasPoint, StoneGachaShopGo);
        }
        else
        {
            int id = LastGachaList.GachaThemeId;
            int num = 1;
            requestGachaGetList(id, num);
        }
	}

	/// <summary>
	/// Opens the detail page of the first banner item in the gacha data.
	/// </summary>
	private void OnClickedBanner()
	{
		GachaData data = masterDataManager.Instance.gachaData;

		CMDWebWindow.SetAlertText(string.Empty);
		CMDWebWindow.SetButtonFonts("閉じる", string.Empty, "CANCEL", string.Empty);
		CMDWebWindow.title = "キャンペーン情報";
		CMDWebWindow.url = APIAgent.Instance.GetUrlForGachaBannerDetail (data.gachaBannerItems[0].GachaBannerId);
		GUIMain.ShowCommonDialog(null, "CMDWebWindowGacha");
	}

	/// <summary>
	/// Cancel branches call this, and its body is empty, so cancelling sends no request.
	/// </summary>
	static private void ReturnToMenu(int dmy = 0)
	{
	}

	/// <summary>
	/// Draw count chosen before the dialog opened; read by the normal confirm callbacks when they
	/// send the request.
	/// </summary>
	static private int normal_num_bak = 0;
	/// <summary>
	/// Ignores idx and reads the pressed button from the dialog class: 0 is a single draw, 1 is
	/// normal_num_bak draws, 2 is cancel.
	/// </summary>
	static private void PointGachaSeries(int idx)
	{
		int btn_idx = CMDConfirmNormalGacha.GetBtnIDX();
		if (btn_idx == 0) {
			int id = LastGachaList.GachaThemeId;
			int num = 1;
			requestGachaGetList(id, num);
		} else if (btn_idx == 1) {
			int id = LastGachaList.GachaThemeId;
			int num = normal_num_bak;
			requestGachaGetList(id, num);
		} else if (btn_idx == 2) {
			// キャンセル
			ReturnToMenu();
		}
	}
	/// <summary>
	/// For the one-choice dialog, 0 confirms normal_num_bak draws and 1 cancels.
	/// </summary>
	static private void PointGachaSeries_S(int idx)
	{
		int btn_idx = CMDConfirmNormalGachaS.GetBtnIDX();
		if (btn_idx == 0) {
			int id = LastGachaList.GachaThemeId;
			int num = normal_num_bak;
			requestGachaGetList(id, num);
		} else if (btn_idx == 1) {
			// キャンセル
			ReturnToMenu();
		}
	}
	static private void PointGachaSeriesDirect()
	{
		int id = LastGachaList.GachaThemeId;
		int num = normal_num_bak;
		requestGachaGetList(id, num);
	}

	/// <summary>
	/// Repeats the last entry with num draws and makes c the reply target. Price type 2 uses friend
	/// points and the S dialog; price type 1 uses stones and the rare dialog with total need*num.
	/// Other price types open nothing.
	/// </summary>
	static public void GachaSeriesAgain(int num, Component c)
	{
		if (MonsterManager.GetMonsterCount () >= MonsterManager.MonsterNumMax) {
			NoGraphicMonsterMaxDLG(MonsterManager.GetMonsterCount (), MonsterManager.MonsterNumMax, GachaShopGo);
			return;
		}

		int id = LastGachaList.GachaThemeId;
		LastComponent = c;
		if (LastGachaList.PriceType == 2) {
			normal_num_bak = num;
		}
		if (LastGachaList.PriceType == 1) {
			rare_num_bak = num;
		}

		userData gemData = masterDataManager.Instance.userDataInfo;
		int need = LastGachaList.Price;
		int hasPoint = gemData.FriendPoint;
		if (LastGachaList.PriceType == 2) {
			hasPoint = gemData.FriendPoint;
		}
		if (LastGachaList.PriceType == 1) {
			hasPoint = gemData.Magicstone;
		}
		if (LastGachaList.PriceType == 2) {
			NoGraphicConfirmNormalDLG_S (need, num, hasPoint, PointGachaSeries_S);
		}
		if (LastGachaList.PriceType == 1) {
			NoGraphicConfirmRareDLG (need*num, hasPoint, StoneGachaSeries);
		}
	}

	/// <summary>
	/// Button 0 of the stone-shortfall dialog opens the shop.
	/// </summary>
	static public void StoneGachaShopGo(int idx)
	{
		int btn_idx = CMDConfirmRareGacha.GetBtnIDX();
		if (btn_idx == 0) {
			GUIMain.ConnectReqScreen("UIShop", APIAccessId.SHOP_GET_LIST, null, false);
		} else if (btn_idx == 1) {
			// キャンセル
		}
	}
	/// <summary>
	/// Buttons of the storage-full dialog: 0 opens the monster top screen, 1 opens the composition
	/// confirmation, 2 opens selling, and 3 does nothing.
	/// </summary>
	static private void GachaShopGo(int idx)
	{
		int btn_idx = CMDConfirmMonsterMax.GetBtnIDX();
		if (btn_idx == 0) {
			GUIMain.ReqScreen("UIMonsterTop");
		} else if (btn_idx == 1) {
			// When no composition target is set, the first monster of the first party becomes it
			// before the screen is requested.
			if (MonsterManager.monsterDataComposition == null) {
				List<MonsterParty> monsterParty = MonsterManager.GetMonsterParty ();
				MonsterParty currentParty = monsterParty [0];
				MonsterManager.monsterDataComposition = currentParty.monsterData [0];
			}
			GUIMain.ReqScreen("UIMonsterCompositionConfirmation");
		} else if (btn_idx == 2) {
			GUIMain.ReqScreen("UIMonsterSell");
        } else if (btn_idx == 3) {
        }
	}
	/// <summary>
	/// Unlike the other callbacks, this one uses idx directly instead of asking the dialog class
	/// for its button.
	/// </summary>
	static private void GachaMonsterSellGo(int idx)
	{
		if (idx == 0) {
			GUIMain.ReqScreen("UIMonsterTop");
		} else if (idx == 1) {
			ReturnToMenu ();
		}
	}

	static private void StoneGachaOnce(int idx)
	{
		int btn_idx = CMDConfirmRareGacha.GetBtnIDX();
		if (btn_idx == 0) {
			int id = LastGachaList.GachaThemeId;
			int num = 1;
			requestGachaGetList(id, num);
		} else if (btn_idx == 1) {
			ReturnToMenu();
		}
	}

	/// <summary>
	/// Stone series count saved before the dialog; read by StoneGachaSeries.
	/// </summary>
	static int rare_num_bak = 0;
	static private void StoneGachaSeries(int idx)
	{
		int btn_idx = CMDConfirmRareGacha.GetBtnIDX();
		if (btn_idx == 0) {
			int id = LastGachaList.GachaThemeId;
			int num = rare_num_bak;
			requestGachaGetList(id, num);
		} else if (btn_idx == 1) {
			// キャンセル
			ReturnToMenu();
		}
	}


	/// <summary>
	/// Sends a GACHA_PLAY request with the theme id and draw count, naming gachaPlaySuccess and
	/// gachaPlayError as the reply methods on LastComponent.
	/// </summary>
	static private void requestGachaGetList(int id, int num)
	{
		APIAccessParameter param = new APIAccessParameter ();
		param.m_nGachaId = id;
		param.m_nGachaPlayNum = num;
		APIAgent.Instance.Access(
			APIAccessId.GACHA_PLAY, 
			LastComponent, 
			"gachaPlaySuccess", 
			"gachaPlayError", 
			param
			);
	}

	/// <summary>
	/// Refreshes monster data, then builds one entry per result from only its first item: master
	/// id, rarity and offset. The rareDouble code is 1 when the result has more than one item, else
	/// 3 when that monster's race is TRIBE_GOD, else 0. For example, results [A], [B,C], [god] give
	/// 0, 1, 3.
	/// </summary>
	private void gachaPlaySuccess()
	{
		Singleton<MonsterManager>.Instance.setMonsterManagerData();

		List<int> monsterIDs = new List<int>();
		List<int> monsterRares = new List<int>();
		List<int> rareDoubles = new List<int>();
		List<Vector2> offset = new List<Vector2>();
		// Reset on every success, so no earlier draw's value carries over.
		GUIScreenAnimation.rareExtra = false;
		for (int idx=0; idx<masterDataManager.Instance.gachaData.gachaResults.Length; idx++) {
			bool dbl = false;
			bool ext = false;
			for (int num=0; num<masterDataManager.Instance.gachaData.gachaResults[idx].GachaResultItems.Length; num++) {
				Debug.Log ("GACHA["+idx+"]["+num+"]"+masterDataManager.Instance.gachaData.gachaResults[idx].GachaResultItems[num].UserMonsterId);
				Debug.Log ("GACHA["+idx+"]["+num+"]"+masterDataManager.Instance.gachaData.gachaResults[idx].GachaResultItems[num].MonsterMasterId);
				if (num > 0) {
					dbl = true;
				}
				if (num == 0) {
					int monsterMasterId = masterDataManager.Instance.gachaData.gachaResults[idx].GachaResultItems[num].MonsterMasterId;
					monsterIDs.Add(monsterMasterId);
					int rare = MonsterManager.GetMonsterParamByMID(monsterMasterId).rarity;
					monsterRares.Add(rare);
					Vector2 v2 = new Vector2(masterDataManager.Instance.gachaData.gachaResults[idx].GachaResultItems[num].MonsterOfsX,
					                         masterDataManager.Instance.gachaData.gachaResults[idx].GachaResultItems[num].MonsterOfsY);
					offset.Add(v2);
					int race = MonsterManager.GetMonsterParamByMID(monsterMasterId).race;
					if (race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_GOD) {
						ext = true;
					}
				}
			}
			if (dbl) {
				rareDoubles.Add (1);
			} else if (ext) {
				rareDoubles.Add (3);
			} else {
				rareDoubles.Add (0);
			}
		}
		GUIScreenAnimation.monsterIDs = monsterIDs;
		GUIScreenAnimation.monsterRares = monsterRares;
		GUIScreenAnimation.rareDouble = rareDoubles;
		GUIScreenAnimation.monsterOffsets = offset;

		GUITutorialGachaMain gtut = gameObject.GetComponent<GUITutorialGachaMain>();
		if (gtut != null) {
			// Tutorial steps 81 and 82 advance to 83 once a draw has succeeded.
			if (GUITutorialGachaMain.Sequence == 81 || GUITutorialGachaMain.Sequence == 82) {
				GUITutorialGachaMain.Sequence = 83;
			}
		}

		// The animation screen is chosen from LastGachaList, not the panel's current selection.
		// Normal uses the plain animation; rare, world and event use the rare one.
		GachaData.GACHA_CATEGORY category = (GachaData.GACHA_CATEGORY)LastGachaList.GachaCategory;
		switch (category) {
			case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_NORMAL:
				GUIMain.ReqScreen("UIGatchaAnimation");
				break;
			case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_RARE:
			case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_WORLD:
			case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_EVENT:
				GUIMain.ReqScreen("UIGatchaRareAnimation");
				break;
		}
		// Clears the tutorial gacha flag after the first successful draw, so later draws in
		// OnClickedRareDirect go back through the availability check.
		if (masterDataManager.Instance.tutorialData.IsTutorialGacha) {
			masterDataManager.Instance.tutorialData.SetTutorialGachaEnd();
		}
	}
	
	private void gachaPlayError(UnityEngine.Object obj)
	{
		// A failed request during tutorial steps 81 or 82 resets the tutorial sequence to 0 before
		// the error alert is shown.
		GUITutorialGachaMain gtut = gameObject.GetComponent<GUITutorialGachaMain>();
		if (gtut != null) {
			if (GUITutorialGachaMain.Sequence == 81 || GUITutorialGachaMain.Sequence == 82) {
				GUITutorialGachaMain.Sequence = 0;
			}
		}
		NoGraphicAlertDLG("通信エラー", null);
	}		



	//=====================
	static public void NoGraphicAlertDLG(string txt, System.Action<int> act, string btnTxt = "")
	{
		// Each NoGraphic helper sets static text on a dialog class and then opens the named prefab
		// with the callback. Callbacks read the pressed button back from that same class.
		CMDWindowAlert.SetAlertText(txt);
		CMDWindowAlert.SetTextOffset(0f, 0f);
		CMDWindowAlert.SetButtonFonts(btnTxt, string.Empty, "CANCEL", string.Empty);
		GUIMain.ShowCommonDialog(act, "CMDWindowAlert");
	}

	static public void NoGraphicConfirmDLG2(string txt, System.Action<int> act, string goTxt, float addY = 0f)
	{
		// Lowers the text by addY and grows the window by the same amount, which makes room for
		// the two-line storage message.
		CMDWindowAlert.SetAlertText(txt);
		CMDWindowAlert.SetTextOffset(0f, -addY);
		CMDWindowAlert.SetAddHeight(addY);
		CMDWindowAlert.SetButtonFonts(goTxt, string.Empty, "CANCEL", string.Empty);
		GUIMain.ShowCommonDialog(act, "CMDWindowConfirm");
	}

	static public void NoGraphicConfirmNormalDLG(int needPoint, int avalableCt, int hasPoint, System.Action<int> act)
	{
		CMDConfirmNormalGacha.SetAlertText(string.Empty);
		CMDConfirmNormalGacha.SetAllFonts(needPoint, avalableCt, hasPoint);
		GUIMain.ShowCommonDialog(act, "CMDConfirmNormalGacha2");
	}

	static public void NoGraphicConfirmNormalDLG_S(int needPoint, int avalableCt, int hasPoint, System.Action<int> act)
	{
		CMDConfirmNormalGachaS.SetAllFonts(needPoint, avalableCt, hasPoint, "ノーマルガチャ");
		GUIMain.ShowCommonDialog(act, "CMDConfirmNormalGachaS");
	}

	static public void NoGraphicConfirmRareDLG(int needStone, int hasStone, System.Action<int> act)
	{
		CMDConfirmRareGacha.SetAlertText(string.Empty);
		CMDConfirmRareGacha.SetAllFonts(needStone, hasStone, "レアガチャ");
		GUIMain.ShowCommonDialog(act, "CMDConfirmRareGacha2");
	}

	static public void NoGraphicSHopGoDLG2(int needStone, int hasStone, System.Action<int> act)
	{
		CMDConfirmRareGacha.SetAlertText(string.Empty);
		CMDConfirmRareGacha.SetAllFonts(needStone, hasStone, "レアガチャ");
		GUIMain.ShowCommonDialog(act, "CMDShopGoRareGacha2");
	}

	static public void NoGraphicMonsterMaxDLG(int monsterCount, int monsterNumMax, System.Action<int> act)
	{
		CMDConfirmMonsterMax.SetAlertText(string.Empty);
		CMDConfirmMonsterMax.SetAllFonts(monsterCount, monsterNumMax);
		GUIMain.ShowCommonDialog(act, "CMDConfirmMonsterMax");
	}

	static public void NoGraphicConfirmWorldDLG(string name, int needStone, int hasStone, System.Action<int> act)
	{
		CMDConfirmWorldGacha.SetAlertText(string.Empty);
		CMDConfirmWorldGacha.SetAllFonts(name, needStone, hasStone);
		GUIMain.ShowCommonDialog(act, "CMDConfirmWorldGacha2");
	}

}
