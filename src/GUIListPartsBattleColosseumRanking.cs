/*
 * Shows one colosseum ranking row. Assigning Data fills in the name, leader icon, level, score and
 * rank visuals. When UseSlideEfc is on, it also queues a slide-in tween and locks the parent
 * ranking panel's scrolling. Update starts that tween once the ranking window reports open, and
 * the tween's end callback unlocks scrolling again if the panel has room to scroll. OnClicked
 * requests the listed player's deck from the server and opens a party-view dialog with the result,
 * and isClicked allows only one request at a time.
 */
using UnityEngine;
using JsonFx.Json;

/// <summary>
/// 闘技場　ランキングの情報を表示
/// </summary>
public class GUIListPartsBattleColosseumRanking : GUIListPart
{
	/// <summary> ランキングデータ </summary>
	ColosseumLeagueRankingItem data;
	/// <summary> ランキングタイプ </summary>
	ColosseumQuestData.RANKING_TYPE rankType;
	/// <summary> ランキングの画像 </summary>
	exSprite	spBase;
	/// <summary> ユーザーの名前 </summary>
	GameStringsFont	gsfName;
	/// <summary> モンスター 親</summary>
	GameObject	goMRoot;
	/// <summary> モンスター ICON </summary>
	GameObject	goMICON;
	/// <summary> レベル </summary>
	exSpriteFont	spfLevel;
	/// <summary>  スコア </summary>
	exSpriteFont	spfScore;
	/// <summary>  ランキング時の装飾 </summary>
	exSprite	spRankIcon;
	/// <summary>  ランキング順位表示 親</summary>
	GameObject	goRank;
	/// <summary>  ランキング順位表示 </summary>
	GameStringsFont	gsfRank;
	/// <summary>  裏光 </summary>
	exSprite	spBackLight;
	/// <summary>  走査線 </summary>
	GameObject	goBlockBorder;
	/// <summary>  演出をするかしないか </summary>
	private bool	useSlideEfc = false;
	/// <summary>  演出用のコンポーネント </summary>
	private iTweenEx twSlideEfc;
	/// <summary>  演出を開始しているか </summary>
	private bool	isPlayedSlideEfc = false;
	/// <summary>  演出を終了しているか </summary>
	private bool	isEndSlideEfc = false;
	/// <summary>  裏光の演出段階 </summary>
	private int	BackLightSeq = 0;
	// touch
	private Vector2	nowPostion;
	/// <summary>
	/// Touch start position, kept so the release point can be compared against it to measure how
	/// far the finger moved.
	/// </summary>
	private Vector2	beganPostion;
	/// <summary>  アルファの上限 </summary>
	private float backLightAlphaHigh = 1.0f;
	/// <summary>  アルファの下限 </summary>
	private float backLightAlphaLow = 0.5f;
	/// <summary>  アルファ変化時間 </summary>
	private float backLightTime = 0.5f;

	#region Getter Setter
	/// <summary>
	/// ランキングデータ
	/// </summary>
	public ColosseumLeagueRankingItem Data {
		get {
			return data;
		}
		set {
			// Setting Data redraws at once, so Awake must already have cached the child objects,
			// and UseSlideEfc must be set beforehand because ShowGUI reads it.
			data = value;
			ShowGUI();
		}
	}
	/// <summary>
	/// ランキングタイプ
	/// </summary>
	public ColosseumQuestData.RANKING_TYPE RankType {
		get {
			return rankType;
		}
		set {
			// Setting the type does not redraw; the value is only read when OnClicked builds the
			// deck request.
			rankType = value;
		}
	}
	/// <summary>
	///演出をするかどうか
	/// </summary>
	public bool UseSlideEfc {
		get {
			return useSlideEfc;
		}
		set {
			useSlideEfc = value;
		}
	}
	#endregion
	/// <summary>
	///コンポーネントの取得
	/// </summary>
	protected override void	Awake()
	{
		base.Awake();
		// 必要なコンポーネントの取得
		spBase		 = gameObject.GetComponent<exSprite>();
		twSlideEfc	 = gameObject.GetComponent<iTweenEx>();
			
		foreach (Transform tran in transform) {
			if (tran.name == "DF_NAME")	{
				gsfName		 = tran.gameObject.GetComponent<GameStringsFont>();
			}
			if (tran.name == "EM_MONSTER_ROOT")	{
				goMRoot		 = tran.gameObject;
				// The icon sits one level below EM_MONSTER_ROOT, so it is searched among that
				// root's children rather than among this object's children.
				foreach (Transform tranIcon in tran)
				{
					if (tranIcon.name == "MONSTER_ICON")	goMICON = tranIcon.gameObject;
				}
			}
			if (tran.name == "SPF_LEVEL")	{
				spfLevel		 = tran.gameObject.GetComponent<exSpriteFont>();
			}
			if (tran.name == "SPF_SCORE")	{
				spfScore		 = tran.gameObject.GetComponent<exSpriteFont>();
			}
			if (tran.name == "SPR_RANK_ICON")	{
				spRankIcon		 = tran.gameObject.GetComponent<exSprite>();
			}
			if (tran.name == "SPF_RANK")	{
				// The same SPF_RANK object supplies both goRank and gsfRank, so the two fields
				// always refer to one object.
				goRank		 = tran.gameObject;
				gsfRank		 = tran.gameObject.GetComponent<GameStringsFont>();
			}
			if (tran.name == "BlockBorder")	{
				goBlockBorder		 = tran.gameObject;
			}
		}
	}
	/// <summary>
	/// 子供のコンポーネント取得
	/// </summary>
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);

	}
	
	// 機能実装 --------------------------------------
	/// <summary>
	/// スライドが終わっているか？を返す
	/// </summary>
	/// <returns></returns>
	public bool IsEndSlideEfc()
	{
		return isEndSlideEfc;
	}
	
	/// <summary>
	/// スライドを更新
	/// </summary>
	private void UpdateSlideEfc() 
	{
		// Runs every frame from Update. The tween queued in ShowGUI starts only once the ranking
		// window reports open, and isPlayedSlideEfc then stops it from being started again for the
		// lifetime of this row.
		if (UseSlideEfc && twSlideEfc != null) {
			if(CMDGameRanking.IsWindowOpened() && !isPlayedSlideEfc) {
				twSlideEfc.Play(gameObject);
				isPlayedSlideEfc = true;
			}
		}
	}
	
	/// <summary>
	/// スライドが終わった時にする動作
	/// </summary>
	/// <param name="go"></param>
	private void ScrollEnableCallBack(GameObject go) 
	{
		// Runs as the tween callback set in ShowGUI once the slide finishes. It marks the slide
		// done and hands scrolling back to the parent panel.
		isEndSlideEfc = true;
			
		//　Getしたスクリプトの取得
		GUISLPanelGameRanking slPanel = transform.parent.gameObject.GetComponent<GUISLPanelGameRanking>();
		//  スクロール処理のﾁｪｯｸとｽｸﾛｰﾙ処理を可能にする
		if (slPanel != null && Mathf.Abs(slPanel.maxLocate - slPanel.minLocate) > 1.0f) 
		{
			slPanel.EnableScroll = true;
		}
	}
	
	/// <summary>
	/// 裏光を更新
	/// </summary>
	private void UpdateBackLight() 
	{
		// Alternates the back light between the two alpha bounds. A new tween is queued only when
		// alpha exactly equals the bound the current step waits for, so while a tween is in flight
		// neither case acts.
		if (UseSlideEfc && isPlayedSlideEfc && spBackLight != null) {
			switch (BackLightSeq)
			{
			case 0:
				// Example: in step 0 with alpha at 1.0, a 0.5 s tween to 0.5 starts and the step
				// becomes 1. Step 1 then waits for alpha 0.5 and tweens back up to 1.0, and iTween
				// feeds each interpolated value to BarrierUpdateA by name.
				if(spBackLight.color.a == backLightAlphaHigh)
				{
					//take1.α変化キー生成
					iTween.ValueTo(gameObject,
						           iTween.Hash(
									     "from",		backLightAlphaHigh,
									     "to",			backLightAlphaLow,
									     "time",		backLightTime,
									     "onupdate",	"BarrierUpdateA"
									));
					BackLightSeq = 1;
				}
				break;
			case 1:
				if(spBackLight.color.a == backLightAlphaLow)
				{
					//take1.α変化キー生成
					iTween.ValueTo(gameObject,
						           iTween.Hash(
									     "from",		backLightAlphaLow,
									     "to",			backLightAlphaHigh,
									     "time",		backLightTime,
									     "onupdate",	"BarrierUpdateA"
									));
					BackLightSeq = 0;
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// 裏光のアルファ変更
	/// </summary>
	/// <param name="value"> 裏光のα値 </param>
	private void BarrierUpdateA(float value)
	{
		// Color is a struct, so it is copied, changed and assigned back; writing
		// spBackLight.color.a directly would not compile.
		Color too_ = spBackLight.color;
		too_.a = value;
		spBackLight.color = too_;
	}
	
	/// <summary>
	/// GUIの表示
	/// </summary>
	public override void ShowGUI()
	{
		base.ShowGUI();
				
		goBlockBorder.SetActive(true);
			
		if (UseSlideEfc && twSlideEfc != null) {
			// 位置初期化
			Vector3 pos;
			pos = gameObject.transform.localPosition;
			// The row is placed at x 680 and will spring to x -8 over 0.4 s. The tween is only
			// queued here; UpdateSlideEfc plays it later.
			pos.x = 680.0f;
			gameObject.transform.localPosition = pos;
			// セットして再生
			twSlideEfc.Clear();
			twSlideEfc.Add(iTween.Hash(
				"x",		-8.0f, 
				"time",		0.4,// 演出時間,
				"easeType",	"spring"
				), iTweenEx.iTweenType.MoveTo);
			//　スライドが終わった時に呼ばれる
			twSlideEfc.CallBack = ScrollEnableCallBack;
			// 親のﾁｪｯｸとスクロール処理を不可能にする
			GUISLPanelGameRanking slPanel = transform.parent.gameObject.GetComponent<GUISLPanelGameRanking>();
			// Scrolling stays locked from here until ScrollEnableCallBack runs at the end of the
			// slide.
			if (slPanel != null)
				slPanel.EnableScroll = false;
		}
		// プレイヤ名称
		if (null != gsfName)
		{
			// Every display step from here on dereferences data, so Data must not be assigned
			// null.
			gsfName.text = data.NickName;
		}
		// モンスターのアイコン
		if (null != goMICON)
		{
			exSprite spriteIcon = goMICON.GetComponent<exSprite>();
			if(spriteIcon!=null)
			{
				// The icon sprite is sized to 90% of the returned texture, so a 128x128 texture
				// gives 115.2x115.2. If no texture comes back, the sprite keeps its current size.
				Texture icon = MonsterManager.SetMonsterIconTexture( goMICON.renderer.material, data.LeaderMonsterId );	// アイコン
				if ( icon != null )
				{
					spriteIcon.width = icon.width * 0.9f;
					spriteIcon.height = icon.height * 0.9f;
				}
			}
		}

		// レベル
		if (null != spfLevel) {
			spfLevel.text = "" + data.Level;
		}
		// スコア
		if (null != spfScore) {
			// The "#,0" format groups thousands and drops decimals, so 1234567 shows as 1,234,567
			// with a comma separator.
			spfScore.text = data.Score.ToString("#,0");
		}
			
		// ランキングの順位表示
		if (null != spRankIcon) {
			string spRankIconName = string.Empty;
			// Ranks 1 to 3 get their own medal sprite and panel. Any other value, including 0 or a
			// negative rank, keeps the no4 panel and an empty icon name.
			string baseImageName = "GameRanking01_quest_ranking_panel_no4";
			// 1 2 3位だったら、画像の変更
			switch (data.Rank) {
			case 1: spRankIconName = "GameRanking01_quest_rank_1"; baseImageName = "GameRanking01_quest_ranking_panel_no1"; break;
			case 2: spRankIconName = "GameRanking01_quest_rank_2"; baseImageName = "GameRanking01_quest_ranking_panel_no2"; break;
			case 3: spRankIconName = "GameRanking01_quest_rank_3"; baseImageName = "GameRanking01_quest_ranking_panel_no3"; break;
			default: break;
			}
				
			// 1 2 3位以外だったら、テキストとして順位を表示
			if (spRankIconName == string.Empty) {
				// 画像クリア
				spRankIcon.Clear();
				// 文字列順位の表示
				if (null != gsfRank) {
					// テキスト文字打ち込み
					gsfRank.text = "" + data.Rank;
					// レイヤーを１つ前に下げる
					Vector3 pos = goRank.transform.localPosition;
					pos.z = -5.0f;
					goRank.transform.localPosition = pos;
				}
			}
			else {
				// 順位のセット
				Ex2DUtil.ChangeSpriteExSprite(spRankIcon, spRankIconName);
			}
			// ベースで使用する画像を上位によって変化
			if (null != spBase) {
				// This panel swap sits inside the rank-icon check, so without an SPR_RANK_ICON
				// child the base image is never changed.
				Ex2DUtil.ChangeSpriteExSprite(spBase, baseImageName);
			}
		}
	}
	/// <summary>
	/// タッチ開始
	/// </summary>
	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{
		// While the collider is inactive, touches are ignored and the stored positions are not
		// updated.
		if(!activeCollider)
			return;
		nowPostion = pos;
		beganPostion = pos;
		
		base.OnTouchBegan(touch, pos);
	}
	/// <summary>
	/// タッチ移動
	/// </summary>
	public override void OnTouchMoved(Touch touch, Vector2 pos)
	{
		if(!activeCollider)
			return;
		nowPostion = pos;
		
		base.OnTouchMoved(touch, pos);
	}
	/// <summary>
	/// タッチ終了（当たり判定内で離された場合、flag == true）
	/// </summary>
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		if(!activeCollider)
			return;
		nowPostion = pos;
		
		base.OnTouchEnded(touch, pos, flag);
		Vector2 dist = beganPostion - pos;
		float dis = dist.magnitude;
		if(dis < 20.0f )
		{
		}
	}
	/// <summary>
	/// 更新
	/// </summary>
	protected override void Update()
	{
		base.Update();
		// UpdateBackLight does nothing until UpdateSlideEfc has set isPlayedSlideEfc.
		UpdateSlideEfc();
		UpdateBackLight();
	}
	/// <summary>
	/// 解放時
	/// </summary>
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		if (null != spBase) {
			// Each cached child object that exists is passed to Util.ex2dGoClear. goRank and
			// gsfRank share one object, so that object is passed twice.
			Util.ex2dGoClear(spBase.gameObject);
		}
		if (null != gsfName) {
			Util.ex2dGoClear(gsfName.gameObject);
		}
		if (null != goMRoot) {
			Util.ex2dGoClear(goMRoot.gameObject);
		}
		if (null != goMICON) {
			Util.ex2dGoClear(goMICON.gameObject);
		}
		if (null != spfLevel) {
			Util.ex2dGoClear(spfLevel.gameObject);
		}
		if (null != spfScore) {
			Util.ex2dGoClear(spfScore.gameObject);
		}
		if (null != spRankIcon) {
			Util.ex2dGoClear(spRankIcon.gameObject);
		}
		if (null != goRank) {
			Util.ex2dGoClear(goRank.gameObject);
		}
		if (null != gsfRank) {
			Util.ex2dGoClear(gsfRank.gameObject);
		}
		if (null != spBackLight) {
			Util.ex2dGoClear(spBackLight.gameObject);
		}
		if (null != goBlockBorder) {
			Util.ex2dGoClear(goBlockBorder.gameObject);
		}
	}

	// ランキング情報の詳細を見る
	private bool isClicked = true;
	/// <summary>
	/// クリック処理
	/// </summary>
	private void OnClicked () {

		// isClicked stays false while a deck request is outstanding, so clicks during that time
		// send nothing. Either callback sets it back to true.
		if ( isClicked == true ) {
			isClicked = false;

			// 非同期通信送信
			APIAccessParameter pAccessParam = new APIAccessParameter ();
			pAccessParam.m_nColosseumRankingType = rankType;// ランキング対象期間
			pAccessParam.m_nColosseumLeagueUserId = data.UserId;// ランキング対象ユーザID
			//デッキ情報リクエスト
			APIAgent.Instance.Access ( APIAccessId.COLOSSEUM_LEAGUE_GET_RANKING_DECK, this, "cbSuccessDeck", "cbErrorDeck", pAccessParam, false, false );
		}
	}
	/// <summary>
	/// 通信成功時処理
	/// </summary>
	private void cbSuccessDeck () {
		GUIMain.ShowCommonDialog ( null, "BattleColosseumPartyViewDialog", true );
		// The dialog is shown first and then found by its object name. It receives this row's data
		// and whatever colosseumQuestData.leagueRankingDeck holds at this point.
		GUIDialogBattleColosseumPartyView worldMapDialog = GameObject.Find("BattleColosseumPartyViewDialog").GetComponent<GUIDialogBattleColosseumPartyView>();
		if ( worldMapDialog != null ) {
			worldMapDialog.RankingData	= data;
			worldMapDialog.DeckData 	= masterDataManager.Instance.colosseumQuestData.leagueRankingDeck;
		}
		isClicked = true;
	}
	
	/// <summary>
	/// 通信エラー時処理
	/// </summary>
	private void cbErrorDeck () {
		isClicked = true;
	}
}
