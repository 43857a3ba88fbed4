/*
 * Runs a paged shop with two tabs, star pieces and gold, showing six items per page in three
 * panels (current, previous, next) that a drag panel slides between. Each frame Update reads the
 * page counts from the master shop data and sets the arrows, page dots and tab buttons. It also
 * moves the page index when the drag panel reports a finished slide, then refills all three
 * panels. Filling a panel rebuilds a ListedShopData list whose entries match its visible slots,
 * and the purchase buttons read those lists by slot index. requestShopData confirms in a dialog,
 * then calls the store or an API and holds m_bSealButton until a callback clears it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GUIScreenShop : GUIScreen
{
	/// <summary>
	/// Set in Awake, so it points at the most recently awakened shop screen.
	/// </summary>
	public static GUIScreenShop instance;

	private const int TEMP_STARDATA_NUM = 27;
	private const int TEMP_ITEMDATA_NUM = 13;

	const float fSLIDE_SPEED = 25f;

	const float fPAGE_XPOS_NOW = -27.0f;
	const float fPAGE_XPOS_PREV = -27.0f-628.0f;
	const float fPAGE_XPOS_NEXT = -27.0f+636.0f;

	/// <summary>
	/// When false, Update hides every page dot and never updates the drag panel, but the page can
	/// still change through the reach-end flag.
	/// </summary>
	public bool IsUseDragPanel = true;

	[HideInInspector]
	public GameObject ListArrowNext;
	[HideInInspector]
	public GameObject ListArrowPrev;
	[HideInInspector]
	public GameObject ListPageNow;
	[HideInInspector]
	public GameObject ListPagePrev;
	[HideInInspector]
	public GameObject ListPageNext;
	[HideInInspector]
	public GameObject ButtonStar;
	[HideInInspector]
	public GameObject ButtonStarOff;
	[HideInInspector]
	public GameObject ButtonGold;
	[HideInInspector]
	public GameObject ButtonGoldOff;

	/// <summary>
	/// Direct children whose names contain "PageDot", in transform order; dot i stands for page i.
	/// </summary>
	List<GameObject> m_pPageDots;

	/// <summary>
	/// These three arrays are indexed by an eSHOP_MODE value cast to int, so each tab keeps its own
	/// item count, current page and page count.
	/// </summary>
	int[] m_sItemNum;		// アイテム
	int[] m_sPageNow;
	int[] m_sPageNum;
	const int sITEM_PER_PAGE = 6;
	const int sPAGE_NUM_MAX = 5;		// 最大ページ数

	/// <summary>
	/// Holds an eSHOP_MODE value as int and is used directly as the index into the per-tab arrays;
	/// it starts at 0, the star piece tab.
	/// </summary>
	int m_eModeNow;

	/// <summary>
	/// Makes the first-sale check in LateUpdate run once per instance.
	/// </summary>
	bool m_bCallFirstDialog;

	TortadorDragPanel m_TortadorDragPanel;

	// 取得idとmasterdataのid対応テーブルを作ろう
	List<ListedShopData> m_pAssetIdListNow;
	/// <summary>
	/// Each list is rebuilt by ShowItemInPanel for the panel of the same kind, one entry per
	/// visible slot in order, and requestShopData reads them by slot.
	/// </summary>
	List<ListedShopData> m_pAssetIdListPrev;
	List<ListedShopData> m_pAssetIdListNext;

	// ストア表示用品物値段記録
	public int SelectedStarPrice;
	/// <summary>
	/// Written by requestShopData for the selected item; for star pieces the price is the numeric
	/// sPrice, which ShowItemInPanel stores as 0.
	/// </summary>
	public int SelectedGoldNum; 
	public int SelectedGoldPrice;
	public int SelectedStarNum;

	/// <summary>
	/// Frames counted while the screen's in-effect runs before the drag panel is allowed to update.
	/// </summary>
	int m_sWaitNow;
	int m_sWaitMax = 65;

	// プロダクトID
	string m_sProductId;

	// 取得中封印
	bool m_bSealButton;

	/// <summary>
	/// Chooses the _NEO texture folder, for star piece images only.
	/// </summary>
	public bool IsUseEX;

	public int m_nAgeType = 3;

	/// <summary>
	/// AGE_CHECK is passed by the current-page buttons and requestShopData treats it as NOW.
	/// </summary>
	public enum ePAGETYPE{
		NOW=0,
		PREV,
		NEXT,
		AGE_CHECK,
		MAX,
	}

	private enum eSHOP_MODE{
		eSHOP_STARPIECE=0,
		eSHOP_GOLD,
		eSHOP_MAX,
	}

	// ----------------------------------
	// GameObject methods
	protected override void Awake(){
		instance = this;
		base.Awake();

		// Sized by eSHOP_MAX, so two entries; the page count starts at 1 until Update computes it.
		m_sItemNum = new int[(int)eSHOP_MODE.eSHOP_MAX];
		m_sPageNow = new int[(int)eSHOP_MODE.eSHOP_MAX];
		m_sPageNum = new int[(int)eSHOP_MODE.eSHOP_MAX];

		for(int i = 0; i < (int)eSHOP_MODE.eSHOP_MAX; i++){
			m_sItemNum[i] = 0;
			m_sPageNow[i] = 0;
			m_sPageNum[i] = 1;
		}

		m_pPageDots = new List<GameObject>();

		// Only direct children are searched, not deeper descendants.
		foreach (Transform child in transform) {
		    if (child.name.Contains( "PageDot" ) ){
		    	m_pPageDots.Add(child.gameObject);
		    }
		}

		// ドラッグ用コンポーネント設定
		m_TortadorDragPanel = new TortadorDragPanel();
		m_TortadorDragPanel.Init(ListPageNow, ListPageNext, ListPagePrev);
		m_TortadorDragPanel.SetParameter( 250.0f, 200.0f, 0.3f);

		// A missing tab button is only logged; Update checks each one for null before use.
		if( (null==ButtonStar) || (null==ButtonGold) || (null==ButtonStarOff) || (null==ButtonGoldOff) ){
			Debug.Log( "--[TORTADOR] GUIScreenShop::Button is NULL " );
		}


		m_pAssetIdListNow = new List<ListedShopData>();
		m_pAssetIdListPrev = new List<ListedShopData>();
		m_pAssetIdListNext = new List<ListedShopData>();


		// Called here and again in HideGUI.
		APIAgent.Instance.RetryTransaction();

		m_bSealButton = false;
		m_bCallFirstDialog = false;
	}

	public override void ShowGUI() {
		GUIFaceIndicator.HideReturnButton();
		base.ShowGUI();
	}

	public override void HideGUI() {
		base.HideGUI();
		APIAgent.Instance.RetryTransaction();
	}


	public void Update()
	{
		// Read every frame, so the counts and pages follow any change to the master shop data.
		ShopData pShopData = masterDataManager.Instance.shopData;

		m_sItemNum[0] = pShopData.shopStarPieceUserDataArray.Length;
		m_sItemNum[1] = pShopData.shopGameMoneyUserDataArray.Length;

		for(int i = 0; i < (int)eSHOP_MODE.eSHOP_MAX; i++){
			// Ceiling division by six: 13 items give 13/6 = 2 with remainder 1, so 3 pages; 12
			// items give exactly 2.
			m_sPageNum[i] = (int)(m_sItemNum[i]/sITEM_PER_PAGE);
			if( (m_sItemNum[i]%sITEM_PER_PAGE) > 0 ){
				m_sPageNum[i]++;
			}
		}

		if (ListArrowNext) {
			// The next arrow hides on the last page and the prev arrow hides on the first page.
			if( m_sPageNow[m_eModeNow] >= (m_sPageNum[m_eModeNow]-1) ){
				ListArrowNext.SetActive(false);
			} else {
				ListArrowNext.SetActive(true);
			}
		}
		if (ListArrowPrev) {
			if( m_sPageNow[m_eModeNow] <= 0 ){
				ListArrowPrev.SetActive(false);
			} else {
				ListArrowPrev.SetActive(true);
			}
		}

		if( IsUseDragPanel ){
			// ページャーの制御
			for( int i=0; i<m_pPageDots.Count; ++i ){
				// Dots past the page count are hidden; on the shown ones the child named
				// "PageSelect" is active only for the current page.
				if( i < m_sPageNum[m_eModeNow] ){
					m_pPageDots[i].SetActive(true);
					
					foreach( Transform SelectTrans in m_pPageDots[i].transform ){
			    		if( SelectTrans.name == "PageSelect"){
		    				GameObject pSelected = SelectTrans.gameObject;
		    				if(i==m_sPageNow[m_eModeNow]){
		    					pSelected.SetActive(true);
		    				} else {
		    					pSelected.SetActive(false);
		    				}
		    			}
		    		}
				} else {
					m_pPageDots[i].SetActive(false);
				}
			}

			// ドラッグパネルの制御
			if( screenInEffect != ScreenChangeEffect.None ){
				// The wait scales with the effect time: an effectInTime of 0.1667 gives 65 frames,
				// and 0.3334 gives 130.
				float AnimTime = m_sWaitMax * (effectInTime/0.1667f);
				if( m_sWaitNow >= (int)AnimTime ){
					m_TortadorDragPanel.Update();
				} else {
					m_sWaitNow++;
				}
			} else {
				m_TortadorDragPanel.Update();
			}

		} else {
			for( int i=0; i<m_pPageDots.Count; ++i ){
				m_pPageDots[i].SetActive(false);	
			}
		}

		// ページがいちをスライドした終点位置をみて、描画内容を入れ替え
		// 右にスライド終了
		if( m_TortadorDragPanel.GetReachEndFlag()==0 ){
			m_sPageNow[m_eModeNow]++;
			m_sPageNow[m_eModeNow] = Mathf.Min( m_sPageNum[m_eModeNow]-1, m_sPageNow[m_eModeNow] );
		}
		// 左にスライド終了
		if( m_TortadorDragPanel.GetReachEndFlag()==1 ){
			m_sPageNow[m_eModeNow]--;
			m_sPageNow[m_eModeNow] = Mathf.Max( 0, m_sPageNow[m_eModeNow] );
		}

		// The two flags follow the page position: both off for a single page, only the first on
		// the first page, only the second on the last, and both in between.
		if( m_sPageNow[m_eModeNow]==0 && m_sPageNum[m_eModeNow]==1 ){
			// ページが１個しかない
			m_TortadorDragPanel.SetEnableAnim( false, false );
		} else if( m_sPageNow[m_eModeNow] == (0) ){
			// ページがいちば左
			m_TortadorDragPanel.SetEnableAnim( true, false );
		} else if( m_sPageNow[m_eModeNow] == (m_sPageNum[m_eModeNow]-1) ){
			// ページがいちば右
			m_TortadorDragPanel.SetEnableAnim( false, true );
		} else {
			m_TortadorDragPanel.SetEnableAnim( true, true );
		}
		// ------------------------------
		// パネル描画
		// ------------------------------
		ShowItemInPanel( ListPageNow,  m_sPageNow[m_eModeNow], 		m_sPageNum[m_eModeNow], m_sItemNum[m_eModeNow], ePAGETYPE.NOW );
		ShowItemInPanel( ListPagePrev, m_sPageNow[m_eModeNow]-1, 	m_sPageNum[m_eModeNow], m_sItemNum[m_eModeNow], ePAGETYPE.PREV );
		ShowItemInPanel( ListPageNext, m_sPageNow[m_eModeNow]+1, 	m_sPageNum[m_eModeNow], m_sItemNum[m_eModeNow], ePAGETYPE.NEXT );

		// -------------------
		// タブ切り撮り表示
		// -------------------
		if( m_eModeNow == (int)eSHOP_MODE.eSHOP_STARPIECE ){
			if( ButtonStar ){
				ButtonStar.SetActive(true);
			}
			if( ButtonStarOff ){
				ButtonStarOff.SetActive(false);
			}
			if( ButtonGold ){
				ButtonGold.SetActive(false);
			}
			if( ButtonGoldOff ){
				ButtonGoldOff.SetActive(true);
			}
		} else if( m_eModeNow == (int)eSHOP_MODE.eSHOP_GOLD ){
			if( ButtonStar ){
				ButtonStar.SetActive(false);
			}
			if( ButtonStarOff ){
				ButtonStarOff.SetActive(true);
			}
			if( ButtonGold ){
				ButtonGold.SetActive(true);
			}
			if( ButtonGoldOff ){
				ButtonGoldOff.SetActive(false);
			}
		}
	}

	public void LateUpdate()
	{
    	// Only the first call goes on; the flag is set before the dialog so the dialog shows at
    	// most once.
    	if( m_bCallFirstDialog )return;

    	m_bCallFirstDialog = true;

    	ShopData pShopData = masterDataManager.Instance.shopData;

    	// On YES the first-sale item is bought through the store by product id or through API 1701
    	// by asset id; both report back by method name.
    	if( pShopData.IsFirstSaleValid ){
    		GUIMain.ShowCommonDialog( (int i) => {
    		if( i == (int)eCOMMON_BUTTON.YES ){
    			if (APIAgent.Instance.IsUseStorePurchase){
    				// ストア購入
    				APIAgent.Instance.AccessPurchase( pShopData.shopStarPieceUserDataForFirst.ProductId, this, "purchaseSuccess_First", "purchaseError" );
    			} else {
		    		APIAccessParameter pParam = new APIAccessParameter();
			        pParam.m_nShopAssetIdForPurchase = pShopData.shopStarPieceUserDataForFirst.ShopAssetId;
    				APIAgent.Instance.Access( 1701, this, "purchaseSuccess_First", "purchaseError", pParam, false, false );
    			}
	        }
    		}, "ShopFirstDialog", true );
    	}
	}

	// ----------------------------------
	// member methods
	void ShowItemInPanel(GameObject pPanel, int sPageId, int sPageNum, int sItemNum, ePAGETYPE ePageType )
	{
		// Fills one panel with the items of page sPageId for the current tab and rebuilds the
		// asset list named by ePageType.
		if(pPanel!=null){
			ShopData pShopData = masterDataManager.Instance.shopData;

			List<GameObject> pUnitList = new List<GameObject>();
			List<GameObject> pPackStarList = new List<GameObject>();
			List<GameObject> pPackGoldList = new List<GameObject>();
			List<GameObject> pItemColList = new List<GameObject>();
			List<GameStringsFont> pPackStarSelfList = new List<GameStringsFont>();
			List<GameStringsFont> pPackGoldSelfList = new List<GameStringsFont>();
			List<GameStringsFont> pPackStarPriceList = new List<GameStringsFont>();
			List<GameStringsFont> pPackGoldPriceList = new List<GameStringsFont>();

			// Units are found by name, and the collider, star pack and gold pack lists line up by
			// unit order only if every unit has all three children.
			foreach (Transform child in pPanel.transform) {
			    if (child.name.Contains( "Unit" ) ){
			    	pUnitList.Add(child.gameObject);
			    	foreach( Transform childUnit in child ){
			    		if( childUnit.name == "ITEM_COLLIDER"){
			    			pItemColList.Add(childUnit.gameObject);
			    		} else
			    		if( childUnit.name == "Pack_star"){
			    			pPackStarList.Add(childUnit.gameObject);
			    			pPackStarSelfList.Add( childUnit.FindChild("V_SELF").GetComponent<GameStringsFont>() );
			    			pPackStarPriceList.Add( childUnit.FindChild("V_PRICE").GetComponent<GameStringsFont>() );
			    		} else
			    		if( childUnit.name == "Pack_gold"){
			    			pPackGoldList.Add(childUnit.gameObject);
			    			pPackGoldSelfList.Add( childUnit.FindChild("V_SELF").GetComponent<GameStringsFont>() );
			    			pPackGoldPriceList.Add( childUnit.FindChild("V_PRICE").GetComponent<GameStringsFont>() );
			    		}
			    	}
			    }
			}

			// Hiding every unit first leaves blank slots on a short last page and a fully blank
			// panel for an out-of-range page.
			for(int i = 0; i < pUnitList.Count; i++){
				pUnitList[i].SetActive(false);
			}

			// Returning here happens before the clear below, so the matching asset list keeps its
			// earlier entries.
			if( sPageId < 0 || sPageId >= sPageNum ){
				return;
			}

			int sHeadIndexNow;
			int sTailIndexNow;

			// For 13 items on page 2, head is 12 and tail is min(17, 12) = 12, so one unit is
			// filled.
			GetItemId_HeadTail(sPageId, sPageNum, sItemNum, out sHeadIndexNow, out sTailIndexNow);

			// 現在のpageリストをクリア
			if( ePageType == ePAGETYPE.NOW ){
				m_pAssetIdListNow.Clear();
			} else if( ePageType == ePAGETYPE.NEXT ){
				m_pAssetIdListNext.Clear();
			} else if( ePageType == ePAGETYPE.PREV ){
				m_pAssetIdListPrev.Clear();
			}

		// 現ページ描画
			for(int i = 0; i < ((sTailIndexNow - sHeadIndexNow)+1); i++){
				pUnitList[i].SetActive(true);

				if( m_eModeNow == (int)eSHOP_MODE.eSHOP_STARPIECE ){
					// SPページ状態に設定
					pPackStarList[i].SetActive(true);
					pPackGoldList[i].SetActive(false);

					// SP描画
					pPackStarSelfList[i].text = pShopData.shopStarPieceUserDataArray[i+sHeadIndexNow].StarPieceNum.ToString();
					pPackStarPriceList[i].text = pShopData.shopStarPieceUserDataArray[i+sHeadIndexNow].Price;

					// itemData描画
					string sTexName = string.Empty;
					if( IsUseEX ){
						// The texture number is the 1-based index over the whole array, written in
						// two digits: item index 12 loads starpiece_13.
						sTexName = string.Format( "Images/ShopTmp/_NEO/starpiece_{0:00}", ((i+sHeadIndexNow)+1) );
					} else {
						sTexName = string.Format( "Images/ShopTmp/starpiece_{0:00}", ((i+sHeadIndexNow)+1) );	
					}
					// Texture2Dにキャストしてからテクスチャ（かえってきた）を料する
					Texture pTex = (Texture2D)Resources.Load(sTexName, typeof(Texture));
					// A missing texture ends the fill here, so later units stay hidden and the
					// asset list stops short.
					if( null == pTex ){
						Debug.Log( "--[TORTADOR] GUIMonsterConfirmationBasePanel::nullTexture =" + sTexName );
						return;
					}
					pItemColList[i].renderer.material.mainTexture = pTex;

					// ただしいGetIdリストにアセットID追加.
					ListedShopData pShopData_Listed;
					pShopData_Listed = new ListedShopData();
					pShopData_Listed.sAssetId = pShopData.shopStarPieceUserDataArray[i+sHeadIndexNow].ShopAssetId;
					// Star entries keep the price only as a string; sPrice stays 0.
					pShopData_Listed.sPrice = 0;
					pShopData_Listed.pPriceStr = pShopData.shopStarPieceUserDataArray[i+sHeadIndexNow].Price;
					pShopData_Listed.sGetNum = pShopData.shopStarPieceUserDataArray[i+sHeadIndexNow].StarPieceNum;

					if( ePageType == ePAGETYPE.NOW ){
						m_pAssetIdListNow.Add(pShopData_Listed);
					} else if( ePageType == ePAGETYPE.NEXT ){
						m_pAssetIdListNext.Add(pShopData_Listed);
					} else if( ePageType == ePAGETYPE.PREV ){
						m_pAssetIdListPrev.Add(pShopData_Listed);
					}
				} else if( m_eModeNow == (int)eSHOP_MODE.eSHOP_GOLD ){
					// GMページ状態に設定
					pPackStarList[i].SetActive(false);
					pPackGoldList[i].SetActive(true);
					
					// GM描画
					pPackGoldSelfList[i].text = pShopData.shopGameMoneyUserDataArray[i+sHeadIndexNow].GameMoneyNum.ToString();
					pPackGoldPriceList[i].text = pShopData.shopGameMoneyUserDataArray[i+sHeadIndexNow].Price.ToString();
					
					// itemData描画
					string sTexName = string.Format( "Images/ShopTmp/gold_{0:00}", ((i+sHeadIndexNow)+1) );
					// Texture2Dにキャストしてからテクスチャ（かえってきた）を料する
					Texture pTex = (Texture2D)Resources.Load(sTexName, typeof(Texture));
					if( null == pTex ){
						Debug.Log( "--[TORTADOR] GUIMonsterConfirmationBasePanel::nullTexture =" + sTexName );
						return;
					}
					pItemColList[i].renderer.material.mainTexture = pTex;

					// ただしいGetIdリストにアセットID追加.
					ListedShopData pShopData_Listed;
					pShopData_Listed = new ListedShopData();
					pShopData_Listed.sAssetId = pShopData.shopGameMoneyUserDataArray[i+sHeadIndexNow].ShopAssetId;
					// Gold entries keep a numeric price, which requestShopData compares with the
					// star piece balance.
					pShopData_Listed.sPrice = pShopData.shopGameMoneyUserDataArray[i+sHeadIndexNow].Price;
					pShopData_Listed.pPriceStr = pShopData.shopGameMoneyUserDataArray[i+sHeadIndexNow].Price.ToString();
					pShopData_Listed.sGetNum = pShopData.shopGameMoneyUserDataArray[i+sHeadIndexNow].GameMoneyNum;

					if( ePageType == ePAGETYPE.NOW ){
						m_pAssetIdListNow.Add(pShopData_Listed);
					} else if( ePageType == ePAGETYPE.NEXT ){
						m_pAssetIdListNext.Add(pShopData_Listed);
					} else if( ePageType == ePAGETYPE.PREV ){
						m_pAssetIdListPrev.Add(pShopData_Listed);
					}
				}

			}
		}
	}

	// ヘッドと終点指定関数
	void GetItemId_HeadTail(int sPageId, int sPageNum, int sItemNum, out int sHead, out int sTail)
	{
		// An invalid page is only logged, and head and tail are still computed from it.
		if( sPageId < 0 || sPageId >= sPageNum ){
			Debug.Log( "--[TORTADOR] Page Id Invalid!!_n Page-Id: "+sPageId + " Page-Num: " + sPageNum );
		}

		// Page 1 covers indices 6 to 11; the tail is cut back to the last item when fewer remain.
		sHead = sPageId*sITEM_PER_PAGE;
		sTail = sHead+(sITEM_PER_PAGE-1);
		if( sTail >= sItemNum ){
			sTail = sItemNum-1;
		}

		return;
	}

	// ----------------------------------
	// アニメーション
	public void ChangePage_Next()
	{
		// Only starts the animation; the page index changes later, when Update sees the drag
		// panel's reach-end flag.
		m_TortadorDragPanel.TriggerAnim(TortadorDragPanel.eANIM_TYPE.NEXT);
	}
	public void ChangePage_Prev()
	{
		m_TortadorDragPanel.TriggerAnim(TortadorDragPanel.eANIM_TYPE.PREV);
	}


	// ----------------------------------
	// ボタン制御
	public void ChangeShop_Star()
	{
		// Each tab keeps its own page index, so switching back returns to the page last shown on
		// that tab.
		m_eModeNow = (int)eSHOP_MODE.eSHOP_STARPIECE;
		m_TortadorDragPanel.ResetPanel();
	}

	public void ChangeShop_Gold()
	{
		m_eModeNow = (int)eSHOP_MODE.eSHOP_GOLD;
		m_TortadorDragPanel.ResetPanel();
	}

	// ----------------------------------
	// サーバーリクエスト
	// 購入ボタンを押すとき
	public void Button_PurchaseNow_0()
	{
		// Each button stands for a fixed slot (0 to 5) on its panel; the index must be below the
		// size of that panel's asset list.
		requestShopData( ePAGETYPE.AGE_CHECK, 0 );
	}
	public void Button_PurchaseNow_1()
	{
		requestShopData( ePAGETYPE.AGE_CHECK, 1 );
	}
	public void Button_PurchaseNow_2()
	{
		requestShopData( ePAGETYPE.AGE_CHECK, 2 );
	}
	public void Button_PurchaseNow_3()
	{
		requestShopData( ePAGETYPE.AGE_CHECK, 3 );
	}
	public void Button_PurchaseNow_4()
	{
		requestShopData( ePAGETYPE.AGE_CHECK, 4 );
	}
	public void Button_PurchaseNow_5()
	{
		requestShopData( ePAGETYPE.AGE_CHECK, 5 );
	}
	
	public void Button_PurchasePrev_0()
	{
		requestShopData( ePAGETYPE.PREV, 0 );
	}	
	public void Button_PurchasePrev_1()
	{
		requestShopData( ePAGETYPE.PREV, 1 );
	}
	public void Button_PurchasePrev_2()
	{
		requestShopData( ePAGETYPE.PREV, 2 );
	}
	public void Button_PurchasePrev_3()
	{
		requestShopData( ePAGETYPE.PREV, 3 );
	}
	public void Button_PurchasePrev_4()
	{
		requestShopData( ePAGETYPE.PREV, 4 );
	}
	public void Button_PurchasePrev_5()
	{
		requestShopData( ePAGETYPE.PREV, 5 );
	}

	public void Button_PurchaseNext_0()
	{
		requestShopData( ePAGETYPE.NEXT, 0 );
	}
	public void Button_PurchaseNext_1()
	{
		requestShopData( ePAGETYPE.NEXT, 1 );
	}
	public void Button_PurchaseNext_2()
	{
		requestShopData( ePAGETYPE.NEXT, 2 );
	}
	public void Button_PurchaseNext_3()
	{
		requestShopData( ePAGETYPE.NEXT, 3 );
	}
	public void Button_PurchaseNext_4()
	{
		requestShopData( ePAGETYPE.NEXT, 4 );
	}
	public void Button_PurchaseNext_5()
	{
		requestShopData( ePAGETYPE.NEXT, 5 );
	}
	
	public void requestShopData(ePAGETYPE ePage, int sItemIndex)
	{
		// While a purchase is in flight, every request is ignored.
		if( m_bSealButton ){
			return;
		}

		if( ePage == ePAGETYPE.AGE_CHECK ){
			ePage = ePAGETYPE.NOW;
		}

		// api送信に必要な変数を用意
		int sStarPiece = masterDataManager.Instance.userDataInfo.Magicstone;
		int sPriceNow = 0;
		string sPriceNow_Str = string.Empty;
		int sGetNum = 0;

		APIAccessParameter pParam = new APIAccessParameter();
		if( ePage == ePAGETYPE.NOW ){
			pParam.m_nShopAssetIdForPurchase = m_pAssetIdListNow[sItemIndex].sAssetId;
			pParam.m_nShopAssetIdForExchange = m_pAssetIdListNow[sItemIndex].sAssetId;
			sPriceNow = m_pAssetIdListNow[sItemIndex].sPrice;
			sPriceNow_Str = m_pAssetIdListNow[sItemIndex].pPriceStr;
			sGetNum = m_pAssetIdListNow[sItemIndex].sGetNum;
		} else if( ePage == ePAGETYPE.NEXT ){
			pParam.m_nShopAssetIdForPurchase = m_pAssetIdListNext[sItemIndex].sAssetId;
			pParam.m_nShopAssetIdForExchange = m_pAssetIdListNext[sItemIndex].sAssetId;
			sPriceNow = m_pAssetIdListNext[sItemIndex].sPrice;
			sPriceNow_Str = m_pAssetIdListNext[sItemIndex].pPriceStr;
			sGetNum = m_pAssetIdListNext[sItemIndex].sGetNum;
		} else if( ePage == ePAGETYPE.PREV ){
			pParam.m_nShopAssetIdForPurchase = m_pAssetIdListPrev[sItemIndex].sAssetId;
			pParam.m_nShopAssetIdForExchange = m_pAssetIdListPrev[sItemIndex].sAssetId;
			sPriceNow = m_pAssetIdListPrev[sItemIndex].sPrice;
			sPriceNow_Str = m_pAssetIdListPrev[sItemIndex].pPriceStr;
			sGetNum = m_pAssetIdListPrev[sItemIndex].sGetNum;
		}

		// ---------------
		if( m_eModeNow == (int)eSHOP_MODE.eSHOP_STARPIECE ){
			SelectedStarPrice = sPriceNow;
			SelectedStarNum = sGetNum;
			
			// The store path looks up the product id from the asset id and keeps it in
			// m_sProductId, which purchaseSuccess uses.
			if (APIAgent.Instance.IsUseStorePurchase){
				// ストア購入
				m_sProductId = masterDataManager.Instance.getShopProductId( pParam.m_nShopAssetIdForPurchase );

				// The confirm dialog's static fields are filled before it opens and are later
				// copied to the end dialog.
				ShopConfirmDialog.sItemId = sItemIndex;
				ShopConfirmDialog.pPrice = sPriceNow_Str;
				ShopConfirmDialog.sNum = sGetNum;
				ShopConfirmDialog.purchaseId = pParam.m_nShopAssetIdForPurchase;
				ShopConfirmDialog.exchangeId = pParam.m_nShopAssetIdForExchange;

				GUIMain.ShowCommonDialog( (int i) => {
					if( i == (int)eCOMMON_BUTTON.YES ){
						// YES seals the buttons until a callback runs; any other answer unseals
						// them.
						m_bSealButton = true;
						APIAgent.Instance.AccessPurchase( m_sProductId, this, "purchaseSuccess", "purchaseError" );
					} else {
						m_bSealButton = false;
					}
				}, "ShopConfirmDialog", true  );

			} else {
				Debug.Log("PURCHASE API AGENT");

				// ダイアログを表示して、確認。
				ShopConfirmDialog.sItemId = sItemIndex;
				ShopConfirmDialog.pPrice = sPriceNow_Str;
				ShopConfirmDialog.sNum = sGetNum;
				ShopConfirmDialog.purchaseId = pParam.m_nShopAssetIdForPurchase;
				ShopConfirmDialog.exchangeId = pParam.m_nShopAssetIdForExchange;

				GUIMain.ShowCommonDialog( (int i) => {
					if( i == (int)eCOMMON_BUTTON.YES ){
						m_bSealButton = true;
						// Without store purchase, the same asset id goes to API 1701 in pParam.
						APIAgent.Instance.Access( 1701, this, "purchaseSuccess", "purchaseError", pParam, false, false );
					} else {
						m_bSealButton = false;
					}
				}, "ShopConfirmDialog", true  );
			}

		} else if( m_eModeNow == (int)eSHOP_MODE.eSHOP_GOLD ){
			SelectedGoldPrice = sPriceNow;
			SelectedGoldNum = sGetNum;
			
			// ダイアログを表示して、確認。
			GUIMain.ShowCommonDialog( (int i) => {
			// Gold is bought through API 1702 only if the answer is 0 and the saved balance covers
			// the price.
			if( i == 0 ){
				if( sStarPiece >= sPriceNow ){
					APIAgent.Instance.Access( 1702, this, "purchaseSuccess", "purchaseError", pParam, false, false );
				}
			}
			}, "ShopGoldDialog", true  );
		}
	}

	int m_nSelectIndex;
	/// <summary>
	/// Asks again for the current-page slot stored in m_nSelectIndex.
	/// </summary>
	public void cbSuccessForAgeCheck( UnityEngine.Object obj )
	{
		requestShopData( ePAGETYPE.NOW, m_nSelectIndex );
	}

	// -----------------------------
	// api accessのコールバック
	private void purchaseSuccess()
	{
		// Unsealing first lets the buttons work again even while the end dialog is open.
		m_bSealButton = false;

		Debug.Log("PURCHASE SUCCESS");

		// Uses the product id saved on the store path.
		masterDataManager.Instance.updateStarPieceAfterPurchase( m_sProductId );
		
		ShopEndDialog.sItemId = ShopConfirmDialog.sItemId;
		ShopEndDialog.pPrice = ShopConfirmDialog.pPrice;
		ShopEndDialog.sNum = ShopConfirmDialog.sNum;
		
		GUIMain.ShowCommonDialog( null, "ShopEndDialog", true  );
	}
	private void purchaseSuccess_First()
	{
		m_bSealButton = false;

		Debug.Log("PURCHASE SUCCESS FIRST");

		GUIMain.ShowCommonDialog( null, "ShopFirstConfirmDialog", true  );

	}

	/// <summary>
	/// Clears the seal after a failure so that purchases can be tried again.
	/// </summary>
	private void purchaseError()
	{
		// 封印解除
		m_bSealButton = false;
	}

	// ------------------------------
	// サポートボタン（メール表示)
	public void ButtonSupport()
	{
		// Opens the support dialog with no callback.
		GUIMain.ShowCommonDialog( null, "UISupportDialog", true  );
	}
}
