/*
 * Builds and shows the monster album: a scrolling list with one icon per monster in the master
 * data, greyed out or decorated according to whether the viewed player has encountered or obtained
 * it. The icon list lives in static fields so it outlives each screen instance. BuildAlbumListUnit
 * and BuildAlbumList create icons a few at a time while isFirst is true, and later calls refresh
 * only the entries whose encounter state changed. ShowGUI picks the own or other-player album from
 * the previous screen, sets the title and reward badge, and loads the list panel through
 * SetCommonUI. It then finishes any pending build, runs a refresh pass, sorts, and hands the list
 * to the panel. Sort re-sorts that same shared list and rebuilds the panel; OnDestroy parks every
 * icon back under the hidden storage root.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Linq;

//----------------------------------------
// モンスター図鑑
//---------------------------------------------
public class GUIScreenMonsterAlbum4 : GUIScreenMultiView
{
	public GUIScreenMonsterAlbum4() {}

	/// <summary>
	/// Number of icons the incremental pass creates per BuildAlbumList call before returning; with
	/// 1, each call adds exactly one icon.
	/// </summary>
	private static int FIRST_BUILD_UNIT_NUM	= 1;			// 最初の構築一回のユニット数
	/// <summary>
	/// Stays true until the incremental pass reaches the last MPList entry; after that
	/// BuildAlbumList switches to refresh mode for good. It is static, so the state carries across
	/// screen instances.
	/// </summary>
	private static bool isFirst				= true;			// 最初か？
	/// <summary>
	/// Caches sprites and buttons by walking the prefab's child hierarchy by name. A renamed child
	/// leaves its field null, and most later uses check for that.
	/// </summary>
	protected override void Awake() {		
		if(bIsMonsterListInit != true){
			bIsMonsterListInit = true;			
		}

		// The static instance always refers to the most recently awakened album screen.
		instance	= this;
		base.Awake();

		foreach (Transform childTransform in this.transform) {
			if (childTransform.name == "BG") {
				goBG	= childTransform.gameObject;
			}
			if (childTransform.name == "Title") {
				foreach (Transform childTransform2_1st in childTransform) {
					if (childTransform2_1st.name == "SPR_TITLE") {
						if (childTransform2_1st.gameObject != null) {
							this.sprTitle	= childTransform2_1st.gameObject.GetComponent<exSprite>();
						}
					}
				}
			}
			if (childTransform.name == "MonsterBottomParts") {
				foreach(Transform childTransform2 in childTransform) {
					if(childTransform2.name == "BtnBouns") {
						goBtnReward	= childTransform2.gameObject;
						foreach(Transform childTransform3 in childTransform2) {
							if(childTransform3.name == "REWARD") {
								goReward	= childTransform3.gameObject;
								spReward	= childTransform3.gameObject.GetComponent<exSprite>();
								foreach(Transform childTransform4 in childTransform3) {
									if(childTransform4.name == "REWARD_NUM") {
										gsReward	= childTransform4.gameObject.GetComponent<GameStringsFont>();
									}
								}
							}
						}
					}
					if (childTransform2.name == "BtnRet") {
						goBtnRet	= childTransform2.gameObject;
					}
					if (childTransform2.name == "SWITCH_BASE") {
						goSWITCH_BASE	= childTransform2.gameObject;
					}
				}
			}
			if(childTransform.name == "MonsterTopParts") {
				// ソートボタン
				foreach (Transform childTransform2 in childTransform) {
					if(childTransform2.name == "SortBehaviourButton") {
						foreach(Transform childTransform3 in childTransform2) {
							if(childTransform3.name == "SORT_BEHAVIOR_BTN_TEXT")	{
								this.gsfSortBtn	= childTransform3.gameObject.GetComponent<GameStringsFont>();
								if(this.gsfSortBtn != null) {
									// Starts with the rarity label; ShowGUI replaces it with the
									// label for the current album_sort_type through
									// RfreshSortBtnText.
									this.gsfSortBtn.text	= "レアリティ";
								}
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Loads the shared list panel and registers it as slot 0 of multilistViewObject. The own album
	/// also gets the public/private tab; another player's album hides the switch base and raises
	/// the bottom buttons.
	/// </summary>
	void SetCommonUI(){
		// 共通ユーザー名リスト
		this.goSelectPanel	= GUIManager.LoadCommonGUI("Album3D/MonsterAlbumSelectListPanel", this.gameObject);
		goSelectPanel.GetComponent<GUISelectPanelMonsterA>().verticalBorder	= 0;

		if(this.goSelectPanel == null) {
			Debug.LogError("CommonUI Parts Load Failed!!");
		}
		else {
			this.selectPanelMonster	= this.goSelectPanel.GetComponent<GUISelectPanelMonsterA>();
		
			// The position is set before SetOriginalPos, so the collider records the shifted x of
			// -18 as its original position.
			Vector3 wkPos	= goSelectPanel.transform.localPosition;
			wkPos.x			= -18f;
			goSelectPanel.transform.localPosition = wkPos;
			GUICollider col	= goSelectPanel.GetComponent<GUICollider>();
			col.SetOriginalPos(wkPos);

			goSelectPanel.GetComponent<GUISelectPanelParts>().SetParentListView(this.gameObject);

			// Slot 0 is overwritten on repeat calls, so showing the screen again does not add a
			// duplicate panel entry.
			if (multilistViewObject.Count <= 0) {
				multilistViewObject.Add(goSelectPanel);
			}
			else {
				multilistViewObject[0]	= goSelectPanel;
			}
		}
		// IsMine must already be set, which ShowGUI does before calling this method.
		if(IsMine) {
			this.goDoubleTab	= GUIManager.LoadCommonGUI("Util/DoubleTab", this.gameObject);
			if (this.goDoubleTab != null) {
				this.goDoubleTab.transform.localPosition	= this.swPos;
				this.csDoubleTab	= this.goDoubleTab.GetComponent<GUIDoubleTab>();
				if (this.csDoubleTab != null) {
					this.csDoubleTab.SetOriginalPos(this.goDoubleTab.transform.localPosition);
					this.csDoubleTab.SetTabParam("公開", "非公開", this.gameObject, "OnSwLeft", this.gameObject, "OnSwRight");
					// The initial tab mirrors the stored client flag: a true flag selects tab 0
					// (public), anything else selects tab 1.
					if(ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.IS_VIEW_COLLECTION) == true) {
						this.csDoubleTab.SelectTab(0);	// 公開
					}
					else {
						this.csDoubleTab.SelectTab(1);	// 非公開
					}
				}
			}
		}
		else {	// 他人の図鑑の場合、スイッチタブは無効
			if (this.goSWITCH_BASE != null) {
				// Sent to z 10000 to push it out of view rather than deactivating it.
				this.goSWITCH_BASE.transform.localPosition	= new Vector3(0f, 0f, 10000f);
			}
			// isBtnRaised limits the 45-unit lift to one per instance; a button at y -300 ends at
			// -255 however often ShowGUI runs.
			if (this.goBtnReward != null && !this.isBtnRaised) {
				Vector3 wkPos	= this.goBtnReward.transform.localPosition;
				wkPos.y			+= 45.0f;
				this.goBtnReward.transform.localPosition	= wkPos;
			}
			if (this.goBtnRet != null && !this.isBtnRaised) {
				Vector3 wkPos	= this.goBtnRet.transform.localPosition;
				wkPos.y			+= 45.0f;
				this.goBtnRet.transform.localPosition	= wkPos;
			}
			this.isBtnRaised	= true;
		}
	}
	/// <summary>
	/// Called by name from the double tab. It stores the private setting in the local client flag,
	/// updates the tab, then sends SYSTEM_SET_OPTION with this screen as the receiver.
	/// </summary>
	private void OnSwRight() {
		if (this.csDoubleTab != null) {
			ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.IS_VIEW_COLLECTION, false);
			this.csDoubleTab.SelectTab(1);
			APIAgent.Instance.Access(APIAccessId.SYSTEM_SET_OPTION, this);
		}
	}
	private void OnSwLeft() {
		if (this.csDoubleTab != null) {
			ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.IS_VIEW_COLLECTION, true);
			this.csDoubleTab.SelectTab(0);
			APIAgent.Instance.Access(APIAccessId.SYSTEM_SET_OPTION, this);
		}
	}
	/// <summary>
	/// Re-pins the tab to swPos every frame, undoing any other movement of it.
	/// </summary>
	protected override void Update() {
		base.Update();
		if(this.goDoubleTab != null) {
			this.goDoubleTab.transform.localPosition	= this.swPos;
		}
		
	}
	public void InitMonsterDataState() {
	}
	/// <summary>
	/// Static, so it is shared with the static build methods and the icon touch callback set in
	/// ShowGUI.
	/// </summary>
	public static bool IsMine {
		get {
			return isMine;
		}
		set {
			isMine	= value;
		}
	}
	/// <summary>
	/// Orders encounter records ascending by CollectionId using comparisons instead of subtraction.
	/// The three comparators share this shape, and the merge walk in BuildAlbumList needs all the
	/// lists in the same ascending order.
	/// </summary>
	static int
	CompareAccount_CollectionId(monsterAlbumData x,  monsterAlbumData y){
        if (x.CollectionId >  y.CollectionId) return 1;
        if (x.CollectionId <  y.CollectionId) return -1;
        return 0;
    }
	static int
	CompareAccount_CollectionId_MP(MonsterParameter x,  MonsterParameter y){
        if (x.monsterCollectionId >  y.monsterCollectionId) return 1;
        if (x.monsterCollectionId <  y.monsterCollectionId) return -1;
        return 0;
    }
	static int
	CompareAccount_CollectionId_MD(MonsterData x,  MonsterData y){
        if (x.CollectionId >  y.CollectionId) return 1;
        if (x.CollectionId <  y.CollectionId) return -1;
        return 0;
    }

	//-----------------------------------
	// リアルタイム表示
	//-----------------------------------
	public override void ShowGUI() {
		// The album counts as the player's own only when the previous screen was UIWorldSelect;
		// any other origin shows another player's album.
		string beforeUIName = GUIMain.GetBeforeUIName();

		if(beforeUIName == "UIWorldSelect")
		{
			IsMine = true;
		}
		else
		{
			IsMine = false;
		}

		// タイトルの外装の設定
		if(this.sprTitle != null) {
			string titleTexture	= string.Empty;
			if(IsMine) {
				titleTexture	= "Album01_txt_mymons_zukan";
			}
			else {
				titleTexture	= "Album01_txt_mons_zukan";
			}
			Ex2DUtil.ChangeSpriteExSprite(this.sprTitle, titleTexture);
		}

		// Bounsボタンを自分以外で消す(ついでにリターンを真ん中に)
		if((this.goBtnReward != null) && (this.goBtnRet != null)) {
			if (!IsMine) {
				this.goBtnReward.SetActive(false);
				Vector3 wkPos	= this.goBtnRet.transform.localPosition;
				wkPos.x			= 0;
				this.goBtnRet.transform.localPosition	= wkPos;
			}
		}
		//----------------------------------
		// ボタンリワード情報設定
		//-----------------------------------
		if(GUIMain.backMode == false) 
        {   
            this.InitMonsterDataState();
		}

		// The prize count arrives as a string. It is parsed for the zero test, and its digit count
		// picks the badge width: "7" gives badge_01, "12" gives badge_02, "150" gives badge_03.
		string pizeNum = masterDataManager.Instance.userEtcData.myPageStatus.NumAlbumPrizeForDisp;
		
		if(this.spReward != null)
		{
			if(int.Parse(pizeNum) < 1)
			{
				goReward.SetActive(false);
			}
			else
			{
				int len = pizeNum.Length;
				string texFileName = string.Empty;
				switch(len)
				{
					case 1:
						texFileName = "CommonUI01_badge_01";
						break;
					case 2:
						texFileName = "CommonUI01_badge_02";
						break;
					case 3:
						texFileName = "CommonUI01_badge_03";
						break;
				}

				Ex2DUtil.ChangeSpriteExSprite(this.spReward, texFileName);
			}
		}

		if(this.gsReward != null)
		{
			// The number text is written even when the badge was hidden above.
			this.gsReward.text = pizeNum;
		}


		// Must run before the loop below, because it fills multilistViewObject[0].
		this.SetCommonUI();
		//-----------------------------------
		// パネル構築本体(ユーザー)
		//-----------------------------------
		if(this.multilistViewObject != null) {
			foreach(GameObject g in this.multilistViewObject) {
				if(g != null) {
					// Only objects whose name ends in "Panel" are treated as the monster list
					// panel.
					if(g.name.EndsWith("Panel")) {
						// モンスターパネル
						this.selectPanel	= g.GetComponent<GUISelectPanelMonsterA>();
						if(this.selectPanel != null) {
							// 操作を有効にする
							this.selectPanel.UseOnOff	= true;
							this.selectPanel.initLocation = this.selectPanel.InitScrollPos();
							
							this.selectPanel.showAlbumInformation = true;

							// プレハブを作成するカウントをする
							while(IsFirst() == true)
							{
								if(BuildAlbumList(true) == 8000) {
									break;
								}
							}
							// Once isFirst is false, this is a refresh pass with the real owner.
							// It rebuilds the master lists for that owner and updates only the
							// entries whose encounter flag differs. If the data was not ready,
							// this is one more incremental step instead.
							BuildAlbumList(IsMine);

							// The panel receives the shared icon template that BuildAlbumList
							// loaded.
							this.goSelectPanel.GetComponent<GUISelectPanelMonsterA>().selectParts	= goPartsIcon;

							// The direction comes from the sort dialog's descending flag.
							// album_sort_type is static, so the last chosen sort key applies again
							// on the next visit.
							SortMonsterData.ORDER_TYPE order = (CMDAlbumSort.IsSelectedDescending) ? (SortMonsterData.ORDER_TYPE.DESCENDING) : (SortMonsterData.ORDER_TYPE.ASCENDING);
							SortMonsterData.Sort(albumMonsterDataList, album_sort_type, order);
							this.selectPanel.AllBuild(albumMonsterDataList);
						
							RfreshSortBtnText();
					
						}
					}
				}
			}
		}

		base.ShowGUI();

		// アイコンタッチ時の処理を設定する
		MonsterManager.monsterIconTouchEnded	= (MonsterData monster) =>
		{
			GUIScreenMonsterInfoPage.monsterView = monster;
				if(IsMine == true)
                {
                    GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);
 			        GUIMain.ReqScreen("UIMonsterInformationAlbum");
                }
		};

		return;
	}
	//==============================
	// モンスターの絵を変更する
	//==============================
	static void ChangeCharaTex(MonsterData md) {
		MonsterParameter monsterParam = MonsterManager.GetMonsterParamByMID(md.monsterId);

		if(md.isEncounted == true) {
			MonsterManager.SetMonsterIconTexture(md.MonsterPrefab.renderer.material, md.monsterId);
		}
		else {
			// アンノーンのマテリアルを張る
			string fileName		= "LocalRes/Images/MonsterIcons/MonsterIcon_9999";
			Texture wkMonIcon	= (Texture)Resources.Load(fileName, typeof(Texture));
			if (wkMonIcon != null) {
				Material material	= md.MonsterPrefab.renderer.material;
				if (material != null) {
					material.mainTexture	= wkMonIcon;
				}
			}
		}
	}

	//------------------------------
	// 完全ビルド前のリストビルド
	//------------------------------
	public static void ResetGUIReady() {
		guiReady	= false;
	}
	//------------------------------
	// リストをビルドする
	//------------------------------
	public static void BuildAlbumListUnit() {
		if(GUIManager.IsLoadedGUI("UITopTitle")
		|| GUIManager.IsLoadedGUI("UIWorldSelect")
		|| GUIManager.IsLoadedGUI("UIStageSelect")) {
			// もうGUIが表示されている
			guiReady	= true;
		}

		if(guiReady == true && IsFirst() == true) {
			ct++;
			if(ct % 2 == 0) {
				// 2回に1回モンスターを1枚作る
				GUIScreenMonsterAlbum4.BuildAlbumList(true);
			}
		}
	}
	public static bool IsFirst() {
		return (isFirst);
	}
	//-----------------------------
	// 完全マスターデータを作る
	//-----------------------------
	public static void MakeAllMasterList(bool isMine) {
		//-----------------------------------
		// 出会い状況マスターを呼ぶ
		//-----------------------------------
		UserMonster userMonster	= masterDataManager.Instance.userMonster;
		maList	= new List<monsterAlbumData>();
		if(isMine == true) {
			for(int i = 0;i < userMonster.monsterAlbumDataList.Count ;i ++) {
				maList.Add(userMonster.monsterAlbumDataList[i]);
			}
		}
		else {
			for(int i = 0;i < userMonster.monsterAlbumDataListForOther.Count ;i ++) {
				maList.Add(userMonster.monsterAlbumDataListForOther[i]);
			}
		}
		maList.Sort(CompareAccount_CollectionId);

		//-----------------------------------
		// モンスターマスターを呼ぶ
		//-----------------------------------
		
		MPList	= new List<MonsterParameter>();
		Dictionary<int, MonsterParameter> monsterParameterS	= MonsterManager.GetMonsterParameterS();
		int chk = 0;
		foreach (KeyValuePair<int, MonsterParameter> item in monsterParameterS)
		{
		    MPList.Add(item.Value);
		}
		MPList.Sort(CompareAccount_CollectionId_MP);
	}

	//-----------------------------
	// モンスターパネルを構築する
	//-----------------------------
	public static int BuildAlbumList(bool isMine = true) {
		// The sentinel 8000 means nothing was built; ShowGUI's build loop compares against it.
		int restCt			= 8000;		// とりあえず作らないことを示す数値
		// モンスターデータがもう他の呼び出しで作られているかどうか
		if(Singleton<MonsterManager>.Instance == null || MonsterManager.IsMonsterIconValid() == false) {
			// モンスターデータの用意が出来ていない
			return(restCt);
		}
		UserMonster userMonster	= masterDataManager.Instance.userMonster;
		if(userMonster.monsterAlbumDataList.Count == 0) {
			return(restCt);
		}

		//-----------------------------------
		// アルバム用パーツアイコン保管庫を作る
		//-----------------------------------
		if(ALBAM_PARTS_BAK_ROOT == null) {
			ALBAM_PARTS_BAK_ROOT	= new GameObject("ALBAM_PARTS_BAK_ROOT");
			ALBAM_PARTS_BAK_ROOT.transform.parent	= null;
			DontDestroyOnLoad(ALBAM_PARTS_BAK_ROOT);
			ALBAM_PARTS_BAK_ROOT.SetActive(true);
			ALBAM_PARTS_BAK_ROOT.transform.localPosition	= new Vector3(0f, 0f, 10000f);
		}

		int		wkCt				= 0;

		//-----------------------------------
		// 出会い状況マスターを呼ぶ
		//-----------------------------------
		if(isFirst == true) {
			if(nextBuildIDX == 0) {
				albumMonsterDataList	= new List<MonsterData>();
				//-----------------------------------
				// アルバム用モンスタープレハブを作る
				//-----------------------------------
				if(goPartsIcon == null) {
					// The template is loaded once, hidden and placed far off at x 80000.
					goPartsIcon	= GUIManager.LoadCommonGUI("Album3D/PartsIcon", null);
					goPartsIcon.transform.parent	= ALBAM_PARTS_BAK_ROOT.transform;
					goPartsIcon.SetActive(false);
					goPartsIcon.transform.position	= new Vector3(80000f, 0f, 0f);
				}
				//-----------------------------------
				// マスターリストを作る
				//-----------------------------------
				MakeAllMasterList(isMine);

				Debug.Log("=========================================== MONSTER ALBUM MD LIST MAKE START WITH MPCT = " + MPList.Count);
			}
		}
		else {
			MakeAllMasterList(isMine);

			albumMonsterDataList.Sort(CompareAccount_CollectionId_MD);
		}

		// 出会った場所
		int encIdx	= 0;
		bool isEnc	= false;
		for(int i = 0; i < MPList.Count ; i++) {
			// Clamps encIdx to the last encounter entry once all encounters are consumed, so the
			// comparison below keeps hitting that last entry. An empty maList makes this -1, which
			// the comparison below treats as no match.
			if(encIdx > maList.Count - 1) {
				encIdx	= maList.Count - 1;
			}
			if(encIdx >= 0 && MPList[i].monsterCollectionId == maList[encIdx].CollectionId) {
				encIdx ++;
				isEnc	= true;
			}
			else {
				isEnc	= false;
			}
			// The skip comes after the match step, so a resumed call re-walks earlier entries and
			// encIdx is correct at nextBuildIDX.
			if(isFirst == true) {
				if(i < nextBuildIDX) {
					continue;
				}
				MonsterData monster	= new MonsterData();
				//----------------------------------------
				// 一意のIDを作る
				//----------------------------------------				
				monster.uniqueID	= MonsterManager.GetTempUniqueID();

				//----------------------------------------
				// モンスターIDに連動したステータスやスキルを取り込む
				//----------------------------------------
				monster.monsterId	= MPList[i].id;
				monster.level		= 1;
				monster.price		= 10;

				//------------------------------------------
				// 出会い状況の内包やステータスを取り込む
				//------------------------------------------
				monster.isEncounted	= isEnc;
				if(monster.isEncounted == true) {
					// encIdx was just incremented on the match, so encIdx - 1 is the matching
					// encounter record.
					monster.encountedStatus	= (int)maList[encIdx - 1].Status;
				}
				else {
					monster.encountedStatus	= 0;
				}
				//----------------------------------------
				// モンスター表示を完成する
				//----------------------------------------

				if(isMine == true) {
					// In the own album, only monsters with status GET get the information-enabled
					// icon (last argument true). All other monsters, and every monster in another
					// player's album, get touch turned off.
					if((monster.isEncounted == true) && (monster.encountedStatus == (int)monsterAlbumData.STATUS.GET)) {
						monster	= MonsterManager.CreateMonsterIconA(goPartsIcon, monster, null, false, true, true);
					}
					else {
						monster	= MonsterManager.CreateMonsterIconA(goPartsIcon, monster, null, false, true, false);
						// タッチを無効にする
						GUIListPartMonsterA cs	= monster.MonsterPrefab.GetComponent<GUIListPartMonsterA>();
						cs.disableInformation	= true;
						cs.touchBehavior		= GUICollider.TouchBehavior.None;
					}
				}
				else {
					monster	= MonsterManager.CreateMonsterIconA(goPartsIcon, monster, null, false, true, false);
					// タッチを無効にする
					GUIListPartMonsterA cs	= monster.MonsterPrefab.GetComponent<GUIListPartMonsterA>();
					cs.disableInformation	= true;
					cs.touchBehavior		= GUICollider.TouchBehavior.None;
				}

				//------------------------------------------
				// リスト
				//------------------------------------------
				albumMonsterDataList.Add(monster);
				//------------------------------------------
				// コレクションID
				//------------------------------------------
				monster.CollectionId	= MPList[i].monsterCollectionId;
			}
			else {
				// Reads by index, relying on the collection-id re-sort above. An unchanged entry
				// skips the rest of the body, including the child decoration and reparenting. If
				// every entry is unchanged, restCt stays 8000.
				MonsterData monster	= albumMonsterDataList[i];
				// 新規出会いか？
				if(monster.isEncounted == isEnc) {
					// 同じ状態だった
					continue;
				}
				monster.isEncounted	= isEnc;
				if(monster.isEncounted == true) {
					monster.encountedStatus	= (int)maList[encIdx - 1].Status;
				}
				else {
					monster.encountedStatus	= 0;
				}

				GUIListPartMonsterA partsCS	= monster.MonsterPrefab.GetComponent<GUIListPartMonsterA>();
				GUICollider partsCol		= monster.MonsterPrefab.GetComponent<GUICollider>();
				partsCol.onTouchEnded	-= ((Touch tag, Vector2 ADPosition, bool flag) =>	
				{
				});
				if(isMine == true) {
					if(monster.isEncounted == true) {
						// The build may have turned touch off; it is set back as the icon template has it.
						GUIListPartMonsterA iconCS	= goPartsIcon.GetComponent<GUIListPartMonsterA>();
						partsCS.disableInformation	= iconCS.disableInformation;
						partsCS.touchBehavior		= iconCS.touchBehavior;
						// The handler forwards only when flag is true and both static hooks are
						// set. It passes MonsterManager.monsterDataInformation, not this loop's
						// monster. In refresh mode any encountered status re-enables touch, not
						// only GET.
						partsCol.onTouchEnded	+= ((Touch tag, Vector2 ADPosition, bool flag) =>	
						{
					        // 完了
							if((flag == true) && (MonsterManager.monsterIconTouchEnded != null) && (MonsterManager.monsterDataInformation != null))
                            {
    							MonsterManager.monsterIconTouchEnded(MonsterManager.monsterDataInformation);
							}
						});
					}
					else {
						// タッチを無効にする
						partsCS.disableInformation	= true;
						partsCS.touchBehavior		= GUICollider.TouchBehavior.None;
					}
				}
				else {
					// タッチを無効にする
					partsCS.disableInformation	= true;
					partsCS.touchBehavior		= GUICollider.TouchBehavior.None;
				}
				// モンスターアイコンにテクスチャを付ける
				ChangeCharaTex(monster);
			}
			
			// Decorates the icon's children: ATTR and Frame show only for status GET, and SPF_NO
			// shows the collection number taken from the parameters.
			GameObject wkMonster	= albumMonsterDataList[i].MonsterPrefab;
			foreach (Transform childTransform in wkMonster.transform) {
				if (childTransform.name == "ATTR") {
					if((albumMonsterDataList[i].isEncounted == false) || (albumMonsterDataList[i].encountedStatus != (int)monsterAlbumData.STATUS.GET)) {
						childTransform.gameObject.SetActive(false);
					}
					else {
						childTransform.gameObject.SetActive(true);

						exSprite spr	= childTransform.gameObject.GetComponent<exSprite>();
						if(spr != null) {
							MonsterParameter mParam	= MonsterManager.GetMonsterParamByMID(albumMonsterDataList[i].monsterId);
							string attrTex			= string.Empty;
							// Attribute values 0 through 6 each select one sprite name.
							switch(mParam.attr) {
								case 0:
									attrTex	= "CommonUI01_icon_star_01";
									break;
								case 1:
									attrTex	= "CommonUI01_eggicon_fire";
									break;
								case 2:
									attrTex	= "CommonUI01_eggicon_water";
									break;
								case 3:
									attrTex	= "CommonUI01_eggicon_thunder";
									break;
								case 4:
									attrTex	= "CommonUI01_eggicon_light";
									break;
								case 5:
									attrTex	= "CommonUI01_eggicon_dark";
									break;
								case 6:
									attrTex	= "CommonUI01_eggicon_neutral";
									break;
							}
							Ex2DUtil.ChangeSpriteExSprite(spr, attrTex);
						}
					}
				}
				if (childTransform.name == "Frame") {
					if((albumMonsterDataList[i].isEncounted == false) || (albumMonsterDataList[i].encountedStatus != (int)monsterAlbumData.STATUS.GET)) {
						childTransform.gameObject.SetActive(false);
					}
					else {
						childTransform.gameObject.SetActive(true);
					}
				}
				if(childTransform.name == "SPF_NO") {
					GameStringsFont gsf	= childTransform.gameObject.GetComponent<GameStringsFont>();
					if(gsf != null) {
						MonsterParameter mParam	= MonsterManager.GetMonsterParamByMID(albumMonsterDataList[i].monsterId);
						gsf.text				= "No." + mParam.monsterCollectionId;
					}
				}
			}
			// Each processed icon is parked under the storage root and hidden until a panel shows
			// it.
			albumMonsterDataList[i].MonsterPrefab.transform.parent = ALBAM_PARTS_BAK_ROOT.transform;
			albumMonsterDataList[i].MonsterPrefab.SetActive(false);

			// After FIRST_BUILD_UNIT_NUM icons, records where to resume and returns the remaining
			// count. With 100 entries, building i=10 returns 89 and the next call resumes at 11;
			// i=99 clears isFirst and returns 0.
			if(isFirst) {
				wkCt ++;
				if(wkCt >= FIRST_BUILD_UNIT_NUM || i == MPList.Count - 1) {
					nextBuildIDX	= i + 1;
					if(i == MPList.Count - 1) {
						isFirst	= false;
						restCt	= 0;
						Debug.Log("=========================================== MONSTER ALBUM MD LIST MAKE ALL DONE!! = " + MPList.Count);
					}
					else {
						restCt	= MPList.Count - 1 - i;
					}
					break;
				}				
			}
			else {
				restCt	= 0;
			}
		}

		return(restCt);
	}
	//-----------------------------
	// Monsterの親子付けを解除する
	//-----------------------------
	public static void ReleaseFromParentAll() {
		for(int i = 0 ; i < albumMonsterDataList.Count ; i ++) {
			albumMonsterDataList[i].MonsterPrefab.transform.parent	= ALBAM_PARTS_BAK_ROOT.transform;
			albumMonsterDataList[i].MonsterPrefab.SetActive(false);
		}
	}
	/// <summary>
	/// Saves the scroll position, then reclaims the icons before the base teardown.
	/// </summary>
	void OnDestroy() {
		if(selectPanel != null) {
			selectPanel.SaveScrollPos();
		}
		
		ReleaseFromParentAll();
		base.OnDestroy();
	}
	// ボタンリワード
	void OnClickedBouns ()
	{
        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);
        
		GUIMain.ConnectReqScreen("UIMonsterAlbumReward", 512);
		isReturn = false;
	}
	// ボタンリターン
	void OnClickedRet ()
	{
        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CANCEL, false, false, 3);
		
		GUIMain.BackScreen(true);
		isReturn = true;
	}
	void OnClickedWeb ()
	{
		Debug.Log("---------------------------------------Web");
	}
	// ソートボタン
	void OnClickedSort ()
	{
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);

		GUIMain.ShowCommonDialog(Sort, "CMDAlbumSort", true);
	}
	/// <summary>
	/// ソート昇順降順時のソートボタンテキスト変更
	/// </summary>
	private void RfreshSortBtnText()
	{
		string text = string.Empty;
		switch(album_sort_type)
		{
			case SortMonsterData.SORT_TYPE.ALBUM_ATTR:
				text = "属性";
				break;
			case SortMonsterData.SORT_TYPE.ALBUM_RACE:
				text = "種族別";
				break;
			case SortMonsterData.SORT_TYPE.ALBUM_NUM:
				text = "No.";
				break;
			case SortMonsterData.SORT_TYPE.ALBUM_SKILL:
				text = "スキル別";
				break;
			case SortMonsterData.SORT_TYPE.ALBUM_COST:
				text = "コスト";
				break;
			case SortMonsterData.SORT_TYPE.ALBUM_RARITY:
				text = "レアリティ";
				break;
			case SortMonsterData.SORT_TYPE.ALBUM_DEFAULT_HP:
				text = "HP";
				break;
			case SortMonsterData.SORT_TYPE.ALBUM_DEFAULT_ATK:
				text = "攻撃力";
				break;
			case SortMonsterData.SORT_TYPE.ALBUM_DEFAULT_MP:
				text = "魔法力";
				break;
		}

		// 表示中のソートを反映
		gsfSortBtn.text	= text;
	}
	/// <summary>
	/// Indices 0 to 8 sort by a new key and store it. Index 9 re-sorts with the current key in the
	/// dialog's current direction, but only for cost, rarity, HP, attack or magic; other keys keep
	/// the list order. Every index still rebuilds the panel and refreshes the label.
	/// </summary>
	public void Sort (int idx)
	{
		SortMonsterData.ORDER_TYPE order = (CMDAlbumSort.IsSelectedDescending) ? (SortMonsterData.ORDER_TYPE.DESCENDING) : (SortMonsterData.ORDER_TYPE.ASCENDING);
		switch (idx) {
			
			case 0:
				SortMonsterData.Sort(albumMonsterDataList, SortMonsterData.SORT_TYPE.ALBUM_ATTR, order);
				album_sort_type = SortMonsterData.SORT_TYPE.ALBUM_ATTR;
				break;
			case 1:
				SortMonsterData.Sort(albumMonsterDataList, SortMonsterData.SORT_TYPE.ALBUM_RACE, order);
				album_sort_type = SortMonsterData.SORT_TYPE.ALBUM_RACE;
				break;
			case 2:
				SortMonsterData.Sort(albumMonsterDataList, SortMonsterData.SORT_TYPE.ALBUM_NUM, order);
				album_sort_type = SortMonsterData.SORT_TYPE.ALBUM_NUM;
				break;
			case 3:
				SortMonsterData.Sort(albumMonsterDataList, SortMonsterData.SORT_TYPE.ALBUM_SKILL, order);
				album_sort_type = SortMonsterData.SORT_TYPE.ALBUM_SKILL;
				break;
			case 4:
				SortMonsterData.Sort(albumMonsterDataList, SortMonsterData.SORT_TYPE.ALBUM_COST, order);
				album_sort_type = SortMonsterData.SORT_TYPE.ALBUM_COST;
				break;
			case 5:
				SortMonsterData.Sort(albumMonsterDataList, SortMonsterData.SORT_TYPE.ALBUM_RARITY, order);
				album_sort_type = SortMonsterData.SORT_TYPE.ALBUM_RARITY;
				break;
			case 6:
				SortMonsterData.Sort(albumMonsterDataList, SortMonsterData.SORT_TYPE.ALBUM_DEFAULT_HP, order);
				album_sort_type = SortMonsterData.SORT_TYPE.ALBUM_DEFAULT_HP;
				break;
			case 7:
				SortMonsterData.Sort(albumMonsterDataList, SortMonsterData.SORT_TYPE.ALBUM_DEFAULT_ATK, order);
				album_sort_type = SortMonsterData.SORT_TYPE.ALBUM_DEFAULT_ATK;
				break;
			case 8:
				SortMonsterData.Sort(albumMonsterDataList, SortMonsterData.SORT_TYPE.ALBUM_DEFAULT_MP, order);
				album_sort_type = SortMonsterData.SORT_TYPE.ALBUM_DEFAULT_MP;
				break;

			case 9: // 昇順降順
				if (album_sort_type == SortMonsterData.SORT_TYPE.ALBUM_COST ||
					album_sort_type == SortMonsterData.SORT_TYPE.ALBUM_RARITY ||
					album_sort_type == SortMonsterData.SORT_TYPE.ALBUM_DEFAULT_HP ||
					album_sort_type == SortMonsterData.SORT_TYPE.ALBUM_DEFAULT_ATK ||
					album_sort_type == SortMonsterData.SORT_TYPE.ALBUM_DEFAULT_MP ) {
					SortMonsterData.Sort(albumMonsterDataList, album_sort_type, order);
				}
				break;
	
		}
		
		// m_SortIndex mirrors the static key on this instance.
		this.m_SortIndex = album_sort_type;
		this.selectPanel.AllBuild(albumMonsterDataList);

		RfreshSortBtnText();
	}

	// ジョブボタン
	public void JobButtonTouched ()
	{
		GUIMain.ReqScreen("GameMap");
		GUIFace.GetBaseBG().SetActive(false);
	}

	//-----------------------------------
	// シーンを非アクティブにする時のコールバック
	//-----------------------------------
	public override void HideGUI() {


        base.HideGUI();
	}

	//-----------------------------------
	// メンバをぶっこむ
	//-----------------------------------
	Vector3 swPos		= new Vector3(76f, -344f, -100f);
	
	private static bool		bIsMonsterListInit;
	private exSprite		sprTitle;
	private GameObject		goBtnReward;
	private GameObject		goBtnRet;
	private GameStringsFont	gsfSortBtn;
	private GameObject		goReward;
	private exSprite		spReward;
	private GameStringsFont	gsReward;
	private GameObject		goSWITCH_BASE;
	private GameObject		goBG;

	// 共通画面
	public GUISelectPanelMonsterA	selectPanelMonster;		/// アルバムリスト

	public SortMonsterData.SORT_TYPE	m_SortIndex;

	public static GUIScreenMonsterAlbum4	instance;
	
	private GameObject		goSelectPanel;
	private GameObject		goDoubleTab;
	private GUIDoubleTab	csDoubleTab;
	private static bool		isMine;		// 自分
	
	static public SortMonsterData.SORT_TYPE album_sort_type;

    private GUISelectPanelMonsterA	selectPanel;		/// アルバムリスト

	/// <summary>
	/// Becomes true once a title, world-select or stage-select screen has been seen; ResetGUIReady
	/// clears it.
	/// </summary>
	private static bool			guiReady;
	private static int			ct;
	/// <summary>
	/// Shared by every instance. It is index-aligned with MPList after each build or refresh, and
	/// Sort reorders it in between.
	/// </summary>
	private static List<MonsterData>	albumMonsterDataList;	// アルバムリスト
	/// <summary>
	/// First MPList index the incremental pass has not built yet.
	/// </summary>
	private static int			nextBuildIDX;
	private static List<monsterAlbumData>	maList;
	private static List<MonsterParameter>	MPList;
	/// <summary>
	/// Icon template loaded once and passed to CreateMonsterIconA and the panel.
	/// </summary>
	private static GameObject	goPartsIcon;
	private static GameObject	ALBAM_PARTS_BAK_ROOT;			// アルバム用パーツアイコン倉庫

	private bool				isReturn;
	private bool				isBtnRaised;

}
