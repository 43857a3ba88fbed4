/*
 * Plays one of four monster animations (super-evolution, evolution, enhancement or gacha) and then
 * sends the player on to the next screen. Callers first fill the static fields and lists here. On
 * the first Update the screen instantiates animationObject, and InitAnime finds which animation
 * component the copy holds and loads it with textures and values. Each End handler opens the
 * monster information dialog or moves to another screen, and disableEndCall stops a handler from
 * acting twice. In the tutorial the gacha end shows one dialog per party monster, and Update moves
 * the chain on a few frames after each dialog closes.
 */
using UnityEngine;

public class GUIScreenAnimation : GUIScreen
{
	public exBitmapFont exbfMonsterName;
	// Gatchaで取得したモンスターのIDリスト
	public static System.Collections.Generic.List<int> monsterIDs =
		new System.Collections.Generic.List<int>();

	// レアリティ：UI表記の星数によるレア度。０～５
	public static System.Collections.Generic.List<int> monsterRares =
		new System.Collections.Generic.List<int>();
	/// <summary>
	/// Monster ID drawn on the main card by the super-evolution, evolution and enhancement setups.
	/// </summary>
	public static int mainMonsterID = 0;
	/// <summary>
	/// Passed unchanged to the enhancement animation as its textEffect value.
	/// </summary>
	public static int mainMonsterRares = 0;
	/// <summary>
	/// Drawn on the super-evolution haigoCard. changeMonsterID below goes on the changeCard of both
	/// evolution kinds.
	/// </summary>
	public static int haigouMonsterID;
	public static int changeMonsterID;
	/// <summary>
	/// Forwarded, together with monsterSize, only to the super-evolution component. The codes are
	/// listed in the comments below.
	/// </summary>
	public static int monsterZokusei;
	public static int monsterSize;

	// 0 燃える
	// 1 ふつう
	// 2 固い
	// 3 水
	// 4 雷
	// 5 風
	// 6 光
	// 7 闇

	// モンスターごとにサイズがちがうので、それを表す
	// 0 が大きいサイズ
	// 1 が普通
	// 2 が小さい

	// ダブル卵フラグのインスタンス(とりあえず配列で対応)
	public static System.Collections.Generic.List<int> rareDouble =
		new System.Collections.Generic.List<int>();

	// UIの挿入位置編集
	public static System.Collections.Generic.List<Vector2> monsterOffsets =
		new System.Collections.Generic.List<Vector2>();

	// 連続ガチャ限定3F レアモンスター出現フラグ
	public bool rareGatcha;
	public static bool rareExtra = false;
	// シェイクテスト用
	public static bool shakeTest = false;

	public GameObject animationObject;
	/// <summary>
	/// Direct child named "FadeIn", found in Awake and tinted black with a falling alpha once the
	/// animation has started.
	/// </summary>
	private GameObject fadeIn;
	/// <summary>
	/// Alpha of the fade overlay. It starts at 1 and loses 0.05 on each frame after the first, so
	/// the fade takes about twenty frames to reach zero.
	/// </summary>
	private float finCount = 1f;
	private bool loading;
	/// <summary>
	/// Returns true as soon as any rareDouble entry equals 1, and false for an empty list.
	/// </summary>
	public static bool IsNikoExist()
	{
		for (int i=0; i < rareDouble.Count; i++)
		{
			if (rareDouble[i]==1)
			{
				return(true);
			}
		}

		return(false);
	}

	private void Awake()
	{
		// Only direct children are checked. If several are named "FadeIn", the last one wins.
		foreach (Transform i in transform) {
			if (i.name=="FadeIn") {
				fadeIn = i.gameObject;
			}
		}
		finCount = 1f;
		
		base.Awake();
	}

	/// <summary>
	/// InitAnime fills these four from the instantiated animation. Setup picks the first non-null
	/// one in the order super-evolution, evolution, enhancement, gacha, while the skip path in
	/// Update checks gacha first.
	/// </summary>
	CSAnimation_Gatcha aGatcha;
	CSAnimation_Kyouka aKyouka;
	CSAnimation_Shinka aShinka;
	CSAnimation_ChoShinka aChoShinka;

	//ガチャ演出の場合のみ使用
	private bool disableEndCall = false;

	private void InitAnime(GameObject aObj) {
		aGatcha = aObj.GetComponentInChildren<CSAnimation_Gatcha>();
		aKyouka = aObj.GetComponentInChildren<CSAnimation_Kyouka>();
		aShinka = aObj.GetComponentInChildren<CSAnimation_Shinka>();
		aChoShinka = aObj.GetComponentInChildren<CSAnimation_ChoShinka>();

		// Both arrays have ten slots. The evolution and enhancement branches use at most five, and
		// the gacha branch indexes sozaiIds without checking its length.
		Texture[] sozaiMaterial = new Texture[10];
		int[] sozaiIds = new int[10];
		int sozaiNumber = monsterIDs.Count;

		// 進化演出とかではrareリストは使わないので、全部0を突っ込ませておく
		for (int i = monsterRares.Count; i < sozaiNumber; i++){
			monsterRares.Add(0);
		}

		if (aChoShinka != null) {
			if (aChoShinka.monsterCardObj != null) {
				MonsterManager.SetMonsterTexture(aChoShinka.monsterCardObj.renderer.material, mainMonsterID);
			}
			if (aChoShinka.haigoCard != null) {
				MonsterManager.SetMonsterTexture(aChoShinka.haigoCard.renderer.material, haigouMonsterID);
			}
			if (aChoShinka.changeCard != null) {
				MonsterManager.SetMonsterTexture(aChoShinka.changeCard.renderer.material, changeMonsterID);
			}

			//素材モンスターの属性とサイズを教えてあげる
			aChoShinka.monsterZokusei = monsterZokusei;
			aChoShinka.monsterSize    = monsterSize;
		}
		else if (aShinka != null) {

			// Only five material cards are shown, so seven IDs become five here and
			// sozaiCardNumber is set to 5.
			if (sozaiNumber > 5) {
				sozaiNumber = 5;
			}
			for (int i = 0; i < sozaiNumber; i++) {
				// IDs are zero-padded to four digits, so ID 12 gives "ItemLargeIcon_0012".
				string filename = "ItemLargeIcon_" + monsterIDs[i].ToString ("D4");
				Texture texture = Resources.Load ("Images/ItemLargeIcons/" + filename) as Texture;
				// If the icon is missing, its slot stays null, and the loop below assigns that
				// null as the card texture.
				if (texture != null) {
					sozaiMaterial [i] = texture;
				}
			}
			for (int i = 0; i < sozaiNumber; i++) {
				aShinka.sozaiCardObj [i].renderer.material.mainTexture = sozaiMaterial[i];
			}
			if (aShinka.monsterCardObj != null) {
				MonsterManager.SetMonsterTexture(aShinka.monsterCardObj.renderer.material, mainMonsterID);
			}
			if (aShinka.changeCard != null) {
				MonsterManager.SetMonsterTexture(aShinka.changeCard.renderer.material, changeMonsterID);
			}
			
			aShinka.sozaiCardNumber = sozaiNumber;
		}
		else if (aKyouka != null) {
			if (sozaiNumber > 5) {
				sozaiNumber = 5;
			}
			
			for (int i = 0; i < sozaiNumber; i++) {			
				MonsterManager.SetMonsterTexture(aKyouka.sozaiMonster[i].renderer.material, monsterIDs[i]);
			}

			// The main card of the enhancement animation is the child "Card_Monster" under
			// monsterRootCard. If it is absent, only the material cards get textures.
			Transform card = aKyouka.monsterRootCard.transform.FindChild("Card_Monster");
			if(card != null)
			{
				MonsterManager.SetMonsterTexture(card.renderer.material, mainMonsterID);
			}
	
			aKyouka.textEffect = mainMonsterRares;
			aKyouka.sozaiCardNumber = sozaiNumber;
			
		}
		else if (aGatcha != null) {
			Debug.Log ("aGatcha");
			// ガチャなのでその準備をする

			aGatcha.isRareGatcha = rareGatcha;

			// For each egg the double-egg texture is preferred when rareDouble marks it with 1.
			// Otherwise the normal monster image is used. Each copy into an aGatcha array checks
			// both lengths, because the component arrays and the static lists can differ in size.
			for (int i = 0; i < sozaiNumber ; i++) {
				// ダブル卵判定
				Texture texture = null;
				if (rareDouble.Count > i) {
					if( rareDouble[i]==1 )
					{
						string filename = "nikotama_" + monsterIDs[i].ToString ("D4");
						texture = AssetManager.LoadTexture("Images/NikotamaMonster/"+filename);
						sozaiIds[i] = monsterIDs[i];
					}
				}
				
				// Fallback when there is no double-egg flag or its texture failed to load. The ID
				// is recorded either way.
				if ((texture == null) && (monsterIDs.Count > i)) {
					string filename = "monster_" + monsterIDs[i].ToString ("D4");
					texture = AssetManager.LoadTexture("Images/QuestMonster/"+filename);
					sozaiIds[i] = monsterIDs[i];
				}
				
				if ((texture != null) && (sozaiMaterial.Length > i)) {
					sozaiMaterial [i] = texture;
				}
				if (aGatcha.monsterGetNo.Length > i) {
					aGatcha.monsterGetNo [i] = i;
				}
				if (aGatcha.monsterRare.Length > i && monsterRares.Count > i) {
					aGatcha.monsterRare [i] = monsterRares [i];
				}
				if (aGatcha.starRare.Length > i && monsterRares.Count > i) {
					aGatcha.starRare [i] = monsterRares [i];
				}
				if (aGatcha.doubleEgg.Length > i && rareDouble.Count > i) {
					aGatcha.doubleEgg [i] = rareDouble [i];
				}
				if (aGatcha.monsterOffset.Length > i && monsterOffsets.Count > i) {
					aGatcha.monsterOffset [i] = monsterOffsets [i];
				}
			}
			
			// The component gets the egg count, the ten-slot texture array and the ten-slot ID
			// array, with unused slots left null or 0.
			aGatcha.eggNumber = sozaiNumber;
			aGatcha.monsterMaterial = sozaiMaterial;
			aGatcha.monsterIds = sozaiIds;
		}
	}

	/// <summary>
	/// Makes the setup in Update run only once. Later frames run the fade instead.
	/// </summary>
	bool first = true;

	private void Update(){
		if (first) {
			first = false;
			GameObject animObj = Instantiate(animationObject) as GameObject;
			// InitAnime runs before the copy is parented and activated, so its values are in place
			// before the object is activated here.
			InitAnime (animObj);
			animObj.transform.parent = this.transform;
						
			animObj.SetActive(true);

			var gacha = animObj.GetComponentInChildren<CSAnimation_Gatcha>();
			if(gacha != null)
			{
				// The gacha animation uses this screen's font for the monster name.
				gacha.exbfMonsterName = this.exbfMonsterName;
			}

			// ムービーアニメーションをスキップする
			if (APIAgent.Instance.IsGatchaMovieOff)
			{
				// With the movie setting off, the matching End handler runs on the same frame, so
				// the next dialog or screen opens at once.
				if (aGatcha != null) {
					EndGatcha();
				} 
				else if (aKyouka != null) {
					EndKyouka ();
				}
				else if (aShinka != null) {
					EndShinka ();
				} else if (aChoShinka != null) {
					EndChoShinka ();
				}
			}
		}
		else if(finCount >= 0.0f) {
			finCount -= 0.05f;
			Util.SetSpriteColor(fadeIn, new Color(0, 0, 0, finCount));
		}

		// Runs every frame. It does something only after GoToWorldSelectByEnd has set updateCt.
		UpdateGoToWorldSelectByEnd();
	}

	private void EndChoShinka() {
		if(disableEndCall)return;
		disableEndCall = true;

		// Both evolution kinds show the monster in its state after the selection. Closing the
		// dialog returns to the monster top screen.
		GUIScreenMonsterInfoDLG.monsterView = MonsterManager.monsterDataSelectionAfter;
		GUIMain.ShowCommonDialog(ReturnToMonsterTop, "UIMonsterInformationDLG");
	}

	void EndShinka()
	{
		if(disableEndCall) return;

		disableEndCall = true;
		GUIScreenMonsterInfoDLG.monsterView = MonsterManager.monsterDataSelectionAfter;
		GUIMain.ShowCommonDialog(ReturnToMonsterTop, "UIMonsterInformationDLG");
	}

	void EndKyouka() {
		if(disableEndCall) return;

		disableEndCall = true;
		// Enhancement shows the monster held by the confirmation screen instance, so that instance
		// must exist when this runs.
		GUIScreenMonsterInfoDLG.monsterView = GUIScreenMonsterCompositionConfirmation.instance.confirmationMonster;
		GUIMain.ShowCommonDialog (ReturnToMonsterTop,"UIMonsterInformationDLG");
	}

	/// <summary>
	/// Tutorial dialog chain: the monsters to show, the index of the one shown, and a frame counter
	/// started when a dialog closes.
	/// </summary>
	System.Collections.Generic.List<MonsterData> MonsterIdList;
	int infoCounter;
	int updateCt;
	/// <summary>
	/// Dialog close callback. Setting updateCt to 1 starts the delay in UpdateGoToWorldSelectByEnd,
	/// and the index argument is ignored.
	/// </summary>
	void GoToWorldSelectByEnd(int idx)
	{
		updateCt = 1;
	}
	/// <summary>
	/// The counter goes 1→2 (return), then 2→3 on the next frame, so the next step runs two frames
	/// after the close. With three party monsters, dialogs show indexes 0, 1 and 2, and the fourth
	/// step requests UIWorldSelect.
	/// </summary>
	void UpdateGoToWorldSelectByEnd()
	{
		if (updateCt >= 1) {
			updateCt++;
			if (updateCt < 3) {
				//キーインプットがダイアログ側に届くように1F遅らせて実行
				return;
			}
			infoCounter++;
			if (infoCounter >= MonsterIdList.Count) {
				GUIMain.ReqScreen ("UIWorldSelect", true);
			}else{
				GUIScreenMonsterInfoDLG.monsterView = MonsterIdList[infoCounter];
				GUIMain.ShowCommonDialog (GoToWorldSelectByEnd, "UIMonsterInformationDLG");
			}
			updateCt = 0;
		}
	}

	void EndGatcha() {
		if(disableEndCall)return;

		// In the tutorial, each non-null monster of the first party is shown one at a time instead
		// of the gacha results. The world select screen follows.
		TutorialData tutorialData = masterDataManager.Instance.tutorialData;
		// ここでチュートリアル中に取得したモンスターの情報表示
		if( tutorialData.IsTutorial ){
			System.Collections.Generic.List<MonsterData> party = new System.Collections.Generic.List<MonsterData>();
			MonsterData[] md=MonsterManager.GetMonsterParty()[0].monsterData.ToArray();
			foreach(MonsterData data in md)
			{
				if(data!=null)party.Add(data);
			}
			MonsterIdList = party;
			infoCounter = 0;
			updateCt = 0;
			disableEndCall = true;
			GUIScreenMonsterInfoDLG.monsterView = MonsterIdList[infoCounter];
			GUIMain.ShowCommonDialog (GoToWorldSelectByEnd, "UIMonsterInformationDLG");
			return;
		}


		// Monster data is refreshed first so the unique IDs in the gacha results can be resolved.
		// IDs that give no MonsterData are skipped.
		MonsterManager.UpdateMonsterData();
		//値の初期化
		GUIGachaMain.GachaMonsterDatas = new System.Collections.Generic.List<MonsterData>();

		// Flattens every result item of every gacha result, in order, into GachaMonsterDatas.
		for(int i=0; i<masterDataManager.Instance.gachaData.gachaResults.Length; i++)
		{
			for(int j=0;j<masterDataManager.Instance.gachaData.gachaResults[i].GachaResultItems.Length;j++)
			{
				int uniqueMonsterID = masterDataManager.Instance.gachaData.gachaResults[i].GachaResultItems[j].UserMonsterId;
				MonsterData md = MonsterManager.GetMonsterDataByUniqueID(uniqueMonsterID);
				if(md != null){
					GUIGachaMain.GachaMonsterDatas.Add (md);
				}
			}
		}
		// Several monsters go to the result screen, or straight back to gacha top when
		// GachaViewType is 2. One monster opens its information dialog, then gacha top. With none,
		// the shake test screen or the monster top screen is shown.
		if(GUIGachaMain.GachaMonsterDatas.Count > 1){
			if (GUIMain.GachaViewType() == 2) {
				ReturnToGachaTop(0);
			}else{
				GUIMain.DisposeScreen ("UIGachaResult");
				GUIMain.ReqScreen("UIGachaResult",true);
			}
		}else if(GUIGachaMain.GachaMonsterDatas.Count == 1){
			disableEndCall = true;
			GUIScreenMonsterInfoDLG.monsterView = GUIGachaMain.GachaMonsterDatas[0];
			GUIMain.ShowCommonDialog(ReturnToGachaTop, "UIMonsterInformationDLG");
		}else if(shakeTest){
			 // 救済合体のシェイクチェック用
			GUIMain.DisposeScreen ("UIMShakeCheck");
			GUIMain.GoScreen ("UIShakeMonsterInformation", true);
			shakeTest = false;	//リセットしておく
		}else{	// 0匹ってあり得ないはずだが・・・
			GUIMain.DisposeScreen ("UIMonsterTop");
			GUIMain.ReqScreen ("UIMonsterTop", true);
		}
	}

	/// <summary>
	/// Dialog close callback. The index argument is ignored, as it is in ReturnToMonsterTop.
	/// </summary>
	void ReturnToGachaTop(int i) {
		GUIMain.ReqScreenGacha (true);
	}

	void ReturnToMonsterTop(int i) {
		GUIMain.ReqScreen ("UIMonsterTop", true);
	}
}
