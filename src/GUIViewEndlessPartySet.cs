/*
 * Edits three five-slot monster parties and saves them through an API call. Awake hides the view
 * at zero scale and wires touch handlers on children named set_party1 to set_party3. ShowDialog
 * loads the saved parties into the slots and animates the view open. Tapping a slot or a set-all
 * button records setPartyIdx and setMonsterIdx, fills the selection buffers and opens a list
 * dialog; its callback writes the chosen monsters into mdatas and icons, then recomputes totals
 * and the start, ok and wait buttons. Closing saves all fifteen IDs, then hides by shrinking or by
 * sliding away, depending on doStartBattle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//パーティの編集ビュー
public class GUIViewEndlessPartySet : GUICommonMultiView
{
	/// <summary>
	/// Rebuilt by OpenPartyDetails on each tap of a party's info button, holding five entries with
	/// null for empty slots.
	/// </summary>
	public MonsterParty currentShousaiParty;
	/// <summary>
	/// When every party is set, true shows startbattle and false shows okbutton.
	/// </summary>
	public bool isStartBattle;
	/// <summary>
	/// Set by StartBattle before saving, so that saveSuccess slides the view out instead of
	/// shrinking it.
	/// </summary>
	public bool doStartBattle;
	public static GUIViewEndlessPartySet instance = null;
	private GameObject panelbg;
	private GameObject startbattle;
	private GameObject waitselect;
	private GameObject okbutton;
	private GUIViewEndlessPartySetParty[] partys;
	/// <summary>
	/// One list per party of the uniqueIDs already placed in slots, rebuilt by SetSelectionList
	/// before each list dialog opens.
	/// </summary>
	public List<int>[] selected_buffer;
	/// <summary>
	/// The five uniqueIDs of the party being edited, with -1 for each empty slot.
	/// </summary>
	public List<int> party_buffer; 
	private float offsetZ = -150;
	/// <summary>
	/// Start scale of the show animation and end scale of the shrink-out hide.
	/// </summary>
	private Vector3 mockDialogOffset = new Vector3(0.01f,0.01f,1);	//小さく見せるためのローカル値
	
	/// <summary>
	/// Party whose slots insertMonsterIcon changes, so it must be set before any icon is inserted.
	/// </summary>
	private int setPartyIdx = -1;
	private int setMonsterIdx = -1;

	//特殊処理スクリプト用初期化処理
	private void Awake()
	{
		instance = this;
		base.Awake();
		// Replaces the field's initial value; ShowDialog uses it as the view's local Z.
		offsetZ = -400;
		//子要素のサーチ
		partys = new GUIViewEndlessPartySetParty[3];
		foreach (Transform child in this.transform){
			// Searches the whole hierarchy, because InitChild recurses into grandchildren.
			InitChild(child);
		}
		
		//選択済みバッファを三つ作る
		selected_buffer = new List<int>[3];
		selected_buffer[0] = new List<int>();
		selected_buffer[1] = new List<int>();
		selected_buffer[2] = new List<int>();
		party_buffer = new List<int>();
		
		doStartBattle = false;
		//ローカルスケールを0にして見えなくする
		transform.localScale = Vector3.zero;
	}
	
	protected void InitChild(Transform child){
		//子要素に入ってる子要素
		foreach (Transform n in child){
			InitChild(n);
		}
		
		//パーティ要素の初期化設定
		if (child.name.Length == 10 && child.name.Substring(0, 9) == "set_party") {
			int party_num = System.Convert.ToInt32(child.name.Substring(9, 1));
			int party = (int)party_num - 1;
			partys[party] = new GUIViewEndlessPartySetParty();
			partys[party].go = child.gameObject;
			partys[party].monster = new List<GameObject>();
			for (int j = 0;j <5; j++){
				GameObject monster = child.Find("Monster" + j).gameObject;
				// Per-iteration copies, because a lambda capturing j directly would see its final
				// value 5 in every handler.
				int _party = party;
				int _monster = j;
				GUICollider gc = monster.GetComponent<GUICollider>();
				if (gc != null) {
					gc.playSelectSE = true;
					gc.onTouchEnded += delegate(Touch tag, Vector2 pos, bool flag)
					{
						//モンスターパーティのモンスター
						if (flag) ChangePartyMonster(_party, _monster);
					};
				}
				
				partys[party].monster.Add(monster);
			}
			partys[party].mdatas = new MonsterData[5];
			for (int m = 0; m < 5; m++) partys[party].mdatas[m] = null;
			partys[party].t_hp = child.Find("t_hp").gameObject;
			partys[party].t_attack = child.Find("t_attack").gameObject;
			partys[party].t_mgk = child.Find("t_mgk").gameObject;
			partys[party].set_all = child.Find("set_all").gameObject;
			partys[party].t_info = child.Find("party_all_button").gameObject;
			//パーティ情報ボタン
			Transform seialt = partys[party].t_info.transform;
			if (seialt != null) {
				GUICollider sc = seialt.GetComponent<GUICollider>();
				if (sc != null) {
					int _party = party;
					sc.onTouchEnded += delegate(Touch t, Vector2 v, bool flag)
					{
						OpenPartyDetails(_party);
					};
				}
			}

			//一括セットボタンからモンスター一覧を開く
			GUICollider keyfromgc = partys[party].set_all.GetComponent<GUICollider>();
			if (keyfromgc != null) {
				keyfromgc.onTouchEnded += delegate(Touch touch, Vector2 pos, bool flag)
				{
					if (!flag) return;
					// The captured party is a local of this InitChild call, so each button opens
					// its own party.
					OpenMonsterPartyMonsterList(party, -1);
				};
			}
		}
		if (child.name == "startbattle") startbattle = child.gameObject;
		else if (child.name == "waitselect") waitselect = child.gameObject;
		else if (child.name == "okbutton") okbutton = child.gameObject;
	}
	//モンスター一覧を開く（パーティ一括）
	void OpenMonsterPartyMonsterList(int party, int monsterN){
		setPartyIdx = party;
		setMonsterIdx = -1;
		SetSelectionList(party, -1, party);
		GUIScreenEndlessPartySetListDLG.isSingleMonster = false;
		GUIMain.ShowCommonDialog(SetPartyReturn, "UIEndlessPartySetListDLG", true);
	}
	
	//モンスター一体を入れ替える
	void ChangePartyMonster(int partyidx, int pos){
		setPartyIdx = partyidx;
		setMonsterIdx = pos;
		SetSelectionList(-1, setMonsterIdx, partyidx);
		GUIScreenEndlessPartySetListDLG.isSingleMonster = true;
		GUIScreenEndlessPartySetListDLG.singleMonsterIndex = pos;
		GUIMain.ShowCommonDialog(SetMonsterReturn, "UIEndlessPartySetListDLG", true);
	}
	
	void OpenPartyDetails(int party){
		currentShousaiParty = new MonsterParty();
		currentShousaiParty.monsterData = new List<MonsterData>();
		for (int i=0; i < 5; i++){
			if (partys[party].mdatas.Length >= (i+1)){
				currentShousaiParty.monsterData.Add(partys[party].mdatas[i]);
			} else {
				currentShousaiParty.monsterData.Add(null);
			}
		}
		GUIScreenMonsterPartyInformation.partyNum = party;
		GUIMain.ShowCommonDialog(null, "MonsterPartyInformationDialog", true);
	}
	
	//必ず外して、特定のパーティを表示する
	void SetSelectionList(int excludeParty, int excludeMonster, int showParty){
		//パーティ選択バッファのクリア
		selected_buffer[0].Clear();
		selected_buffer[1].Clear();
		selected_buffer[2].Clear();
		party_buffer.Clear();
		//選んでないパーティにいるモンスターのIDをバッファにいれる
		for (int i = 0; i< 3;i++){
			//事前選択の条件
			if (excludeParty == i) continue;
			
			for (int j =0; j<5;j++){
				//事前選択の条件
				if (j == excludeMonster && showParty == i) continue;
				
				if (partys[i].mdatas[j] != null){
					selected_buffer[i].Add(partys[i].mdatas[j].uniqueID);
				}
			}
		}
		
		if (showParty >= 0){
			for (int i = 0; i< 5;i++){
				
				if (partys[showParty].mdatas[i] != null){
					party_buffer.Add(partys[showParty].mdatas[i].uniqueID);
				} else {
					party_buffer.Add(-1);
				}
			}
		}
	}
	
	/// <summary>
	/// Acts only when the dialog closed with closeIDX 1. It puts the first selected monster into
	/// the remembered slot, or empties the slot when nothing was selected.
	/// </summary>
	public void SetMonsterReturn(int x){
		if (GUIScreenEndlessPartySetListDLG.closeIDX != 1) return;
		if (setPartyIdx >= 0 && setMonsterIdx >= 0){
			List<MonsterData> selected_return_monsters = MonsterManager.GetSelectMonsterList();
			if (selected_return_monsters != null && selected_return_monsters.Count > 0){
				MonsterData return_one = selected_return_monsters[0];
				//枠の範囲内であればセットする
				if (setMonsterIdx < partys[setPartyIdx].mdatas.Length){
					partys[setPartyIdx].mdatas[setMonsterIdx] = return_one;
					if (return_one != null) {
						// The icon is a new instance of the monster's prefab, parented under the
						// slot by insertMonsterIcon.
						GameObject monster = Instantiate(return_one.MonsterPrefab) as GameObject;
						insertMonsterIcon(monster, setMonsterIdx, return_one);
					} else {
						insertMonsterIcon(null, setMonsterIdx, null);
					}
				}
			} else {
				//セットするデータがなかったら
				partys[setPartyIdx].mdatas[setMonsterIdx] = null;
				insertMonsterIcon(null, setMonsterIdx, null);
			}
		}
		
		
		// Recomputes the totals and the button states after the slot changes.
		SavePartyInfo();
	}
	
	//セットし終わったときに、戻る前の最初のクリック
	public void PartyOK(){
		CloseView();	
	}
	
	//セットしないで戻る
	public void CloseDialog(){
		CloseView();
	}
	
	//戦闘を開始する
	public void StartBattle(){
		// Set before CloseView because the save result reads it to choose the hide animation.
		doStartBattle = true;
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_DUNGEON_START, false, false, 3);
		CloseView();
	}
	
	//閉じるとき（セットからもどる、戦闘再開）
	public void CloseView(){
		//APIでデータをセーブ
		SaveOnAndClose();
	}
	//================================================================
	
	//CloseViewのセーブからの部分
	void SaveOnAndClose(){
		bool allPartySet = false;
		APIAccessParameter p = GetAPIParameter(out allPartySet);
		//こっからp使って通信処理
		APIAgent.Instance.Access(
			1009,this,"saveSuccess", "saveError", p,false,false
			);
	}
	public void saveSuccess(){
		MonsterManager.UpdateMonsterParty();
		// A normal close shrinks back to mockDialogOffset; a battle start slides out along x
		// instead.
		HideDialog(doStartBattle ? false : true);
	}

	public void saveError(){
	}
	
	/// <summary>
	/// Fills the party's slots in selection order and empties the rest. With three monsters
	/// selected, slots 0–2 are filled and 3–4 cleared. It then resets setPartyIdx.
	/// </summary>
	public void SetPartyReturn(int x){
		if (GUIScreenEndlessPartySetListDLG.closeIDX != 1) return;
		
		if (setPartyIdx >= 0){
			//選ばれたモンスターを順にパーティへ入れる
			List<MonsterData> selected_return_monsters = MonsterManager.GetSelectMonsterList();
			for (int i = 0;i < 5; i++){
				if (i < (selected_return_monsters.Count ) &&
				    i < (partys[setPartyIdx].mdatas.Length)){
					MonsterData return_one = selected_return_monsters[i];
					
					partys[setPartyIdx].mdatas[i] = return_one;
					if (return_one != null) {
						GameObject monster = Instantiate(return_one.MonsterPrefab) as GameObject;
						insertMonsterIcon(monster, i, return_one);
					} else {
						insertMonsterIcon(null,i,null);
					}
				} else {
					//空きスロットは空にする
					if (i < partys[setPartyIdx].mdatas.Length)
						partys[setPartyIdx].mdatas[i] = null;
					insertMonsterIcon(null, i, null);
				}
			}
			SavePartyInfo();
		}
		
		setPartyIdx = -1;
	}

	/// <summary>
	/// Sends party numbers 1–3 with five IDs each, and 0 for an empty slot. It also refreshes each
	/// party's total labels, and allPartySet turns false when any party's HP total is 0.
	/// </summary>
	APIAccessParameter GetAPIParameter(out bool allPartySet){
		APIAccessParameter p = new APIAccessParameter();
		p.m_naMonsterPartyNos = new int[3]{
			1,2,3
		};
		p.m_naaMonsterIdsForPartys = new int[3][];
		allPartySet = true;
		for(int i = 0;i < 3;i++){
			p.m_naaMonsterIdsForPartys[i] = new int[5];
			for (int j = 0; j <5; j++){
				if (partys[i].mdatas[j] != null){
					p.m_naaMonsterIdsForPartys[i][j] = partys[i].mdatas[j].uniqueID;
				} else {
					p.m_naaMonsterIdsForPartys[i][j] = 0;
				}
			}
			if (UpdatePartyTotals(i) == false) allPartySet = false;
		}
		
		return p;
	}
	
	/// <summary>
	/// Sends nothing. It builds the parameter only to update the totals and learn whether all
	/// parties are set, then shows the matching buttons.
	/// </summary>
	void SavePartyInfo(){
		bool allPartySet = false;
		APIAccessParameter p = GetAPIParameter(out allPartySet);
		if (allPartySet){
			//全パーティがちゃんとセットされたらこっち
			if (isStartBattle) {
				startbattle.SetActive(true);
				okbutton.SetActive(false);
			} else {
				okbutton.SetActive(true);
				startbattle.SetActive(false);
			}
			waitselect.SetActive(false);
		} else {
			//未設定のパーティがあったらこっち
			startbattle.SetActive(false);
			okbutton.SetActive(false);
			waitselect.SetActive(true);
		}
	}
	
	//パーティ全体の合計値を表示させる
	private bool UpdatePartyTotals(int party){
		int hp = 0;
		int attack = 0;
		int mgk = 0;
		for (int i = 0; i < partys[party].mdatas.Length; i++){
			MonsterData datasource = partys[party].mdatas[i];
			if (datasource != null){
				hp += MonsterManager.GetHPBy(datasource.monsterId, datasource.level);
				mgk += MonsterManager.GetMPBy(datasource.monsterId, datasource.level);
				attack += MonsterManager.GetAttackBy(datasource.monsterId, datasource.level);
			}
		}
		partys[party].t_attack.GetComponent<exSpriteFont>().text = attack.ToString();
		partys[party].t_hp.GetComponent<exSpriteFont>().text = hp.ToString();
		partys[party].t_mgk.GetComponent<exSpriteFont>().text = mgk.ToString();
		
		exSprite btnsp = partys[party].t_info.GetComponent<exSprite>();
		GUICollider btncl = partys[party].t_info.GetComponent<GUICollider>();
		
		if (hp > 0){
			btnsp.color = Color.white;
			btncl.activeCollider = true;
			btncl.playSelectSE = true;
		} else {
			btnsp.color = new Color(0.5f,0.5f,0.5f);
			btncl.activeCollider = false;
			btncl.playSelectSE = false;
		}
		return (hp > 0);
	}
	
	/// <summary>
	/// A non-null object replaces the slot's children, hides the slot's own renderer and sits at
	/// local z -5. A null object clears the children and shows the slot renderer again.
	/// </summary>
	private void insertMonsterIcon(GameObject mobj, int index, MonsterData monster){
		if (mobj != null){
			//消す
			foreach(Transform child in partys[setPartyIdx].monster[index].transform){
				Destroy(child.gameObject);
			}
			mobj.transform.parent = partys[setPartyIdx].monster[index].transform;
			partys[setPartyIdx].monster[index].GetComponent<Renderer>().enabled = false;
			mobj.transform.localPosition = new Vector3(0,0,-5);
			mobj.GetComponent<Collider>().enabled = true;
			GUIListPartMonster glpm = mobj.GetComponent<GUIListPartMonster>();
			glpm.numberSelect = -1;
			glpm.SetDimmed(false);
			glpm.monster = monster;
			GUICollider gc = mobj.GetComponent<GUICollider>();
			if (gc != null){
				gc.activeCollider = true;
				int _party = setPartyIdx;
				if (gc != null) {
					// A newly placed icon reopens single-slot editing for its own slot when
					// touched.
					gc.onTouchEnded += delegate(Touch tag, Vector2 pos, bool flag)
					{
						if (flag) ChangePartyMonster(_party, index);
					};
				}
				
				mobj.transform.localScale = new Vector3(1,1,1);
			}
			mobj.SetActive(true);
			//内容データ入れる
			mobj.GetComponent<GUIListPartMonster>().plus = monster.plus;
			mobj.GetComponent<GUIListPartMonster>().showPLUS = true;
			
		}else {
			foreach(Transform child in partys[setPartyIdx].monster[index].transform){
				Destroy(child.gameObject);
			}
			partys[setPartyIdx].monster[index].GetComponent<Renderer>().enabled = true;
		}
	}
	
	/// <summary>
	/// Starts with only waitselect visible until SavePartyInfo decides which button to show.
	/// </summary>
	private void SetCommonUI(){
		panelbg = transform.FindChild("panelbg").gameObject;
		Util.SetLocalX(panelbg.transform, 0.0f);
		panelbg.SetActive(false);
		startbattle.SetActive(false);
		okbutton.SetActive(false);
		waitselect.SetActive(true);
	}
	
	/// <summary>
	/// Loads up to three saved parties and matches each saved ID against all owned monsters by
	/// uniqueID. An ID with no match leaves its slot null and adds no icon.
	/// </summary>
	void InitPartyFromData(){
		//パーティデータを入れましょうか
		List<userMonsterPartyData> partydata = masterDataManager.Instance.userMonster.monsterEndlessPartyDataList;
		List<MonsterData> monsterDatas = MonsterManager.GetMonsterList(MonsterSelectBehaviour.All, false);
		for (int i = 0; i < 3; i++){
			if (partydata == null || i >= partydata.Count){
				break;
			}
			// Set per party so that insertMonsterIcon places icons into this party's slots.
			setPartyIdx = i;
			userMonsterPartyData party = partydata[i];
			int[] convert = party.GetMonsterIds();
			for (int j = 0; j < 5; j++){
				MonsterData monster = null;
				if (j < convert.Length) {
					foreach(MonsterData df in monsterDatas){
						if (df.uniqueID == convert[j]) {
							monster = df;
							break;
						}
					}
				}
				partys[i].mdatas[j] = monster;
				if (monster != null){
					GameObject monobj = Instantiate(monster.MonsterPrefab) as GameObject;
					insertMonsterIcon(monobj, j, monster);
				}
			}
		}
		SavePartyInfo();
		//パーティ参照スロット番号を解除
		setPartyIdx = -1;
		
	}
	
	public override void ShowGUI()
	{
		base.ShowGUI();
		
		SetCommonUI();
	}

	private void DeleteiTween(GameObject go)
	{
		// Removes any iTween component left on the object before a new tween is started on it.
		iTween iTweenComp = (iTween)go.GetComponent<iTween>();
		if (null != iTweenComp)
		{
			Destroy(iTweenComp);
		}
	}
	
	public void ShowDialog()
	{
		// Slots are filled before the view becomes visible.
		InitPartyFromData();
		
		
		Hashtable param = new Hashtable();
		
		DeleteiTween(this.gameObject);
		this.gameObject.SetActive (true);		
		panelbg.SetActive(true);
		//モンスターデータの更新
		MonsterManager.UpdateMonsterData();
		//iTween Version

		Util.SetLocalZ(this.gameObject.transform, offsetZ);
		// Starts from a tiny scale, then springs x and y to 1 over 0.3 s after a 0.2 s delay,
		// calling FinishShow when done.
		this.gameObject.transform.localScale = mockDialogOffset;

		int serifuNum = 1;
		
		param.Add("x", serifuNum);
		param.Add("y", serifuNum);
		param.Add("easeType", "spring");
		param.Add("time", 0.3f);
		param.Add("delay", 0.2f);
		param.Add("oncompletetarget", this.gameObject);
		param.Add("oncomplete", "FinishShow");
		param.Add("islocal", true);
		iTween.ScaleTo(this.gameObject, param);
	}
	
	public void HideDialog(bool isScaleTo = true)
	{
		Hashtable param = new Hashtable();
		
		DeleteiTween(this.gameObject);
		
		if(isScaleTo == true)
		{
			param.Add("x", this.mockDialogOffset.x);
			param.Add("y", this.mockDialogOffset.y);
			param.Add("time", 0.16f);
			param.Add("easeType", "easeInSine");
			param.Add("oncompletetarget", this.gameObject);
			param.Add("oncomplete", "FinishHide");
			param.Add("islocal", true);
			iTween.ScaleTo(this.gameObject, param);
		}
		else
		{
			// Slides to local x -680 instead of scaling down.
			param.Add("x", -680f);
			param.Add("time", 0.16f);
			param.Add("easeType", "easeInSine");
			param.Add("oncompletetarget", this.gameObject);
			param.Add("oncomplete", "FinishHide");
			param.Add("islocal", true);
			iTween.MoveTo(this.gameObject, param);
		}
	}
	
	public void FinishShow()
	{
		// Clears the transition flag only after the show animation ends.
		GUIScreenStageCommon.isInTransition = false;
	}
	
	public void FinishHide()
	{
		// Deactivates the view before telling GUIScreenStageCommon to close the party-set dialog.
		this.gameObject.SetActive(false);
		GUIScreenStageCommon.ClosePartySetDialog();
	}

	void OnDestroy(){
		base.OnDestroy ();
		// Clears the static reference so it never points at a destroyed view.
		instance = null;
	}
}
