/*
 * Keeps an on-screen gold counter in step with the user's stored gold and animates changes. Update
 * polls the stored amount every frame. The first valid read, or any change while goldAnimeCB is
 * unset, just rewrites the label. A change while a callback is set starts an up or down effect,
 * opens a dialog and runs a one second count tween. The tween's completion, or SkipEndAnimation,
 * then closes the dialog, removes the effect and invokes goldAnimeCB once.
 */
using UnityEngine;

public class GoldAnimeControl : GameBehaviour {
	public static GoldAnimeControl				instance;

	[SerializeField]	GameObject					goSpriteGold;
	[SerializeField]	GameStringsFont				gsfCoinNum;

	public System.Action						goldAnimeCB;

	private const float							bgMag = 1.30f;			// 背景 倍率
	private const float							routeTime = 0.10f;	// 背景の動きにかける時間
	private const float							countTime = 1.00f;			// アニメ全体にかける時間
	
	private Vector3								bgOriginalPos;
	private bool								isNoFade;

	private bool								isFinishOK = true;

	/// <summary>
	/// These are static, so the last shown amount and the first-read flag carry over between
	/// instances. A value of -1 forces a plain resync.
	/// </summary>
	private static int localGold = -1;
	private static bool first = true;

	private void Awake() {

		// Only the first instance to wake registers itself. Later ones return before saving their
		// position.
		if(instance != null) {
			return;
		}
		instance = this;

		bgOriginalPos = gameObject.transform.localPosition;
	}

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		if(!masterDataManager.Instance.IsUserDataValid) {
			return;
		}

		if(first || localGold == -1){
			localGold = masterDataManager.Instance.userDataInfo.Gamemoney;
			gsfCoinNum.text = NumConversionComma(localGold);
			first = false;
			return;
		}

		if(localGold != masterDataManager.Instance.userDataInfo.Gamemoney) { //保持していた所持金とUserDataから取得した所持金に乖離があったら
			if(goldAnimeCB == null){ //保持していた所持金とUserDataから取得した所持金に乖離があったらフェードをスキップ
				localGold =  masterDataManager.Instance.userDataInfo.Gamemoney; //保持所持金とUserDataのコインに差があったら、保持所持金を更新
				gsfCoinNum.text = NumConversionComma(localGold);
				return;
			} else {
				// A drop takes the no-fade path and a rise takes the fade path. localGold is
				// updated only after the call, because the call reads it as the tween's starting
				// value.
				if(localGold >= masterDataManager.Instance.userDataInfo.Gamemoney) {
					isNoFade = true;
					StartGoldAnimetion(false);
				} else {
					isNoFade = false;
					StartGoldAnimetion();
				}
				localGold = masterDataManager.Instance.userDataInfo.Gamemoney; //保持所持金とUserDataのコインに差があったら、保持所持金を更新
			}
		}
	}
	
	/// <summary>
	/// 金額上下アニメーション開始.
	/// </summary>
	/// <param name='isFade'>
	/// Is fade.
	/// </param>
	private void StartGoldAnimetion( bool isFade = true ){
		GameObject animeObj;
		// With localGold at 1000 and stored gold at 1500, this loads the up effect, sets coinUp
		// and counts the label from 1,000 to 1,500.
		if(localGold < masterDataManager.Instance.userDataInfo.Gamemoney){
			animeObj = Instantiate(Resources.Load("Prefab/GoldUpAnime", typeof(GameObject))) as GameObject;
			CMDGoldChange.coinUp = true;
		} else {
			animeObj = Instantiate(Resources.Load("Prefab/GoldDownAnime", typeof(GameObject))) as GameObject;
			CMDGoldChange.coinUp = false;
		}
		GUIMain.ShowCommonDialog( null,"CMDGoldChange", true );

		if(null != animeObj) {
			animeObj.transform.parent = goSpriteGold.transform;
			animeObj.transform.localPosition = new Vector3(0, 0, goSpriteGold.transform.localPosition.z-1);
			SsSprite spScript = animeObj.GetComponent<SsSprite>();
			if(null != spScript) {
				spScript.PlayCount = 0;
				spScript.Play();
			}
		}

		// Removes any earlier tween on the label so that two counts never write to it at the same
		// time.
		Util.DeleteITween(gsfCoinNum.gameObject);
		if(isFade) {
			iTween.ValueTo(
				gsfCoinNum.gameObject,     //アニメーション対象
				iTween.Hash("from", localGold, "to", masterDataManager.Instance.userDataInfo.Gamemoney, "islocal", true, "time", countTime, 
				"onupdate", (System.Action<float>)((x) => {
						gsfCoinNum.text = NumConversionComma((int)(x));
				}), "oncompletetarget", this.gameObject, "oncomplete", "FinishGoldAnimetion")
				);		//アニメーションプロパティ
		} else {
			iTween.ValueTo(
				gsfCoinNum.gameObject,     //アニメーション対象
				iTween.Hash("from", localGold, "to", masterDataManager.Instance.userDataInfo.Gamemoney, "islocal", true, "time", countTime, 
				"onupdate", (System.Action<float>)((x) => {
						gsfCoinNum.text = NumConversionComma((int)(x));
				}), "oncompletetarget", this.gameObject, "oncomplete", "FinishGoldAnimetionNoFade")
				);		//アニメーションプロパティ
		}
		// Marks a running animation. The finish methods clear it, so SkipEndAnimation does nothing
		// once the animation has ended.
		isFinishOK = true;
	}

	/// <summary>
	/// フェードあり金額上下アニメ終了時に呼ばれる.
	/// </summary>
	private void FinishGoldAnimetion(){
		// Writes the exact stored amount, since the tween's updates pass float values cast to int.
		gsfCoinNum.text = NumConversionComma(masterDataManager.Instance.userDataInfo.Gamemoney);
		if(null != CMDGoldChange.instance) {
			CMDGoldChange.instance.ClosePanel(true);
		}
		isFinishOK = false;
		Finish();
	}

	/// <summary>
	/// フェードなし金額上下アニメ終了時に呼ばれる.
	/// </summary>
	private void FinishGoldAnimetionNoFade(){
		gsfCoinNum.text = NumConversionComma(masterDataManager.Instance.userDataInfo.Gamemoney);
		if(null != CMDGoldChange.instance) {
			CMDGoldChange.instance.ClosePanelNoFade(true);
		}
		isFinishOK = false;
		Finish();
	}

	/// <summary>
	/// 金額上下アニメ終了時の共通処理.
	/// </summary>
	private void Finish() {
		// The callback is cleared after it runs, so it fires only once.
		Reset();
		if(null != goldAnimeCB) {
			goldAnimeCB();
			goldAnimeCB = null;
		}
	}

	public void Reset() {
		// Destroys every child of the gold sprite, including the effect instances parented there.
		foreach(Transform child in goSpriteGold.transform) {
			GameObject.Destroy(child.gameObject);
		}
	}

	/// <summary>
	/// 金額3ケタカンマ区切り対応.
	/// </summary>
	/// <returns>
	/// The conversion comma.
	/// </returns>
	/// <param name='num'>
	/// Number.
	/// </param>
	private string NumConversionComma(int num) {
		string numText;
		// Adds group separators from the current culture. For example, 1234567 becomes 1,234,567
		// under an English culture.
		numText = string.Format ("{0:#,0}", num);
		
		return numText;
	}

	private void Hide(GameObject go) {
		// Moves the object off to x 3000 while keeping its z. Show moves it back to x 0.
		go.transform.localPosition = new Vector3(3000, 0, go.transform.localPosition.z);
	}

	private void Show(GameObject go) {
		go.transform.localPosition = new Vector3(0, 0, go.transform.localPosition.z);
	}

	/// <summary>
	/// フェードインフェードアウト演出の終了.
	/// </summary>
	public void SkipEndAnimation() {
		// Stops both coin sounds and the label tween, closes the dialog, then runs whichever
		// finish path matches the mode Update chose.
		if(null !=  CMDGoldChange.instance && isFinishOK){
			GameSoundManager.Instance.StopSE(GameSoundManager._SOUND_SE._SOUND_SE_COIN_UP);
			GameSoundManager.Instance.StopSE(GameSoundManager._SOUND_SE._SOUND_SE_COIN_DOWN);
			Util.DeleteITween(gsfCoinNum.gameObject);
			CMDGoldChange.instance.ClosePanel(true);
			if(isNoFade){
				FinishGoldAnimetionNoFade();
			} else {
				FinishGoldAnimetion();
			}
		}
	}
}
