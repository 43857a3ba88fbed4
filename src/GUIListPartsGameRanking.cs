/*
 * Renders one row of a game ranking list from a DungeonRankingListItem: assigning Data fills the
 * user name, leader monster icon, level, comma-grouped score and rank graphics. Awake finds the
 * child objects by name, and ShowGUI uses those fields, the back light object without a null
 * check. When UseSlideEfc is set before Data, ShowGUI parks the row off to the right, queues a
 * spring slide-in on the iTweenEx component and locks scrolling on the parent ranking panel.
 * Update starts the slide once the ranking window is open, the slide's completion callback unlocks
 * scrolling, and after the slide starts Update also pulses the back light alpha between two
 * levels.
 */
using UnityEngine;

public class GUIListPartsGameRanking : GUIListPartBS
{
	/// <summary>
	/// Row content; ShowGUI reads its fields without a null check, so Data must be assigned a real
	/// item.
	/// </summary>
	private DungeonRankingListItem data = null;

	// Static
	private exSprite spBase;
	// ユーザー名
	private GameStringsFont gsfName;

	private GameObject goMRoot;
	private GameObject goMICON;
	private exSpriteFont spfLevel;
	private exSpriteFont spfScore;
	private exSprite spRankIcon;
	private GameObject goRank;
	private GameStringsFont gsfRank;
	private GameObject goBackLight;
	private exSprite spBackLight;
	private GameObject goBlockEndless;
	private GameObject goBlockEventKnock;

	// 演出・スライド
	private bool useSlideEfc = false;
	/// <summary>
	/// Slide-in tween on this same object; ShowGUI rebuilds its steps and UpdateSlideEfc starts it
	/// at most once.
	/// </summary>
	private iTweenEx twSlideEfc = null;
	/// <summary>
	/// Set when the slide starts; it blocks a second start and also gates the back light pulse.
	/// </summary>
	private bool isPlayedSlideEfc = false;
	/// <summary>
	/// Set by the slide's completion callback and reported by IsEndSlideEfc.
	/// </summary>
	private bool isEndSlideEfc = false;

	// 演出・背景ライト
	private int BackLightSeq = 0;
	/// <summary>
	/// Alpha bounds of the back light pulse and the seconds one fade between them takes.
	/// </summary>
	private float backLightAlphaHigh = 1.0f;
	private float backLightAlphaLow = 0.5f;
	private float backLightTime = 0.5f;

	// ドラッグ関連
	private Vector2 nowPostion;
	private Vector2 beganPostion;

	//===========================================================================================
	// 変数アクセッサ

	public DungeonRankingListItem Data {
		get { return this.data; }
		set
		{
			this.data = value;
			// Setting Data redraws at once, so UseSlideEfc must already hold its final value for
			// the slide and back light choice to apply.
			this.ShowGUI();
		}
	}
	public bool UseSlideEfc {
		get { return this.useSlideEfc; }
		set { this.useSlideEfc = value; }
	}


	//===========================================================================================
	// メソッド

	protected override void Awake ()
	{
		base.Awake();
		spBase = base.gameObject.GetComponent<exSprite> ();
		twSlideEfc = base.gameObject.GetComponent<iTweenEx>();

		// Direct children are matched by name, except MONSTER_ICON, which is looked up one level
		// below EM_MONSTER_ROOT; a child not found leaves its field null.
		foreach (Transform tran in base.transform) {
			if (tran.name == "DF_NAME") {
				gsfName = tran.gameObject.GetComponent<GameStringsFont>();
			}
			if (tran.name == "EM_MONSTER_ROOT") {
				goMRoot = tran.gameObject;
				foreach (Transform tranChild in tran) {
					if (tranChild.name == "MONSTER_ICON") {
						goMICON = tranChild.gameObject;
					}
				}
			}
			if (tran.name == "SPF_LEVEL") {
				spfLevel = tran.gameObject.GetComponent<exSpriteFont>();
			}
			if (tran.name == "SPF_SCORE") {
				spfScore = tran.gameObject.GetComponent<exSpriteFont>();
			}
			if (tran.name == "SPR_RANK_ICON") {
				spRankIcon = tran.gameObject.GetComponent<exSprite>();
			}
			if (tran.name == "SPF_RANK") {
				goRank = tran.gameObject;
				gsfRank = tran.gameObject.GetComponent<GameStringsFont>();
			}
			if (tran.name == "SPR_BACK_LIGHT") {
				goBackLight = tran.gameObject;
				if (goBackLight != null) {
					spBackLight = goBackLight.GetComponent<exSprite> ();
				}
			}
			if (tran.name == "BlockEndless") {
				goBlockEndless = tran.gameObject;
			}
			if (tran.name == "BlockEventKnock") {
				goBlockEventKnock = tran.gameObject;
			}
		}
	}

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}

	public bool IsEndSlideEfc()
	{
		return this.isEndSlideEfc;
	}

	private void UpdateSlideEfc()
	{
		// Waits until the ranking window reports open before playing, and the played flag keeps
		// the slide from restarting each frame.
		if (this.UseSlideEfc && (this.twSlideEfc != null) && CMDGameRanking.IsWindowOpened() && !this.isPlayedSlideEfc) {
			this.twSlideEfc.Play(base.gameObject);
			this.isPlayedSlideEfc = true;
		}
	}

	private void ScrollEnableCallBack(GameObject go)
	{
		// The end flag is set before the panel lookup, so IsEndSlideEfc turns true even when the
		// parent has no ranking panel.
		this.isEndSlideEfc = true;
		GUISLPanelGameRanking csSLPanelGameRanking = base.transform.parent.gameObject.GetComponent<GUISLPanelGameRanking>();
		if(csSLPanelGameRanking != null && (Mathf.Abs(csSLPanelGameRanking.maxLocate - csSLPanelGameRanking.minLocate) > 1f)) { //1f以下の時はスクロールしないように
			csSLPanelGameRanking.EnableScroll = true;
		}
	}

	private void UpdateBackLight()
	{
		if (this.UseSlideEfc && this.isPlayedSlideEfc) {
			// Two-state loop: state 0 waits for the alpha to equal the high value exactly, starts
			// a fade to low and moves to state 1; state 1 does the reverse. The exact comparisons
			// hold once the running tween has written its end value through BarrierUpdateA, so
			// each new fade begins after the previous one.
			switch (this.BackLightSeq)
			{
				case 0:
				if (this.spBackLight.color.a == this.backLightAlphaHigh) {
					iTween.ValueTo (
						base.gameObject,
						iTween.Hash (
							"from", this.backLightAlphaHigh,
							"to", this.backLightAlphaLow,
							"time", this.backLightTime,
							"onupdate", "BarrierUpdateA"));
					this.BackLightSeq = 1;
				}
				break;
				
				case 1:
				if (this.spBackLight.color.a == this.backLightAlphaLow) {
					iTween.ValueTo (
						base.gameObject,
						iTween.Hash (
							"from", this.backLightAlphaLow,
							"to", this.backLightAlphaHigh,
							"time", this.backLightTime,
							"onupdate", "BarrierUpdateA"));
					this.BackLightSeq = 0;
				}
				break;
			}
		}
	}
	/// <summary>
	/// Receives each interpolated value from iTween.ValueTo, named in the onupdate entry; only
	/// alpha changes, the sprite's RGB is kept.
	/// </summary>
	private void BarrierUpdateA(float value)
	{
		Color col = this.spBackLight.color;
		col.a = value;
		this.spBackLight.color = col;
	}

	public override void ShowGUI ()
	{
		base.ShowGUI();

		// 背景ライトの表示ON/OFF
		if (this.UseSlideEfc) {
			this.goBackLight.SetActive(true);
		}else{
			this.goBackLight.SetActive(false);
		}

		// DungeonTypeによって枠を変更する
		this.goBlockEndless.SetActive(false);
		this.goBlockEventKnock.SetActive(false);
		// Endless takes precedence; the event frame needs both an event dungeon and the KNOCK
		// score type.
		if (GameManager.instance.CheckSelectDungeonType (WorldDungeonMasterData.DUNGEON_TYPE.ENDLESS_NORMAL)) {
			this.goBlockEndless.SetActive(true);
		}
		else if (GameManager.instance.CheckSelectDungeonType (WorldDungeonMasterData.DUNGEON_TYPE.EVENT_NORMAL) && CMDGameRanking.ScoreType == CMDGameRanking.SCORE_TYPE.KNOCK ) {
			this.goBlockEventKnock.SetActive(true);
		}

		// スライド
		if (this.UseSlideEfc && (this.twSlideEfc != null)) {
			// The row starts at local x = 680 and the queued tween moves it to x = -8 over 0.4 s
			// with spring easing; Clear drops steps queued by an earlier call.
			Vector3 vecu = base.gameObject.transform.localPosition;
			vecu.x = 680;
			base.gameObject.transform.localPosition = vecu;
			
			this.twSlideEfc.Clear ();
			this.twSlideEfc.Add(iTween.Hash(
				"x", -8f,
				"time", 0.4,
				"easeType", "spring"
				),
			                    iTweenEx.iTweenType.MoveTo);
			this.twSlideEfc.CallBack = this.ScrollEnableCallBack;
			
			// Scrolling stays locked until ScrollEnableCallBack runs at the end of the slide.
			GUISLPanelGameRanking csSLPanelGameRanking = base.transform.parent.gameObject.GetComponent<GUISLPanelGameRanking>();
			if (csSLPanelGameRanking != null) {
				csSLPanelGameRanking.EnableScroll = false;
			}
		}

		// ユーザー名
		if (this.gsfName != null) {
			this.gsfName.text = this.data.UserName;
		}

		// モンスタアイコン
		if (this.goMICON != null) {
			exSprite sp = this.goMICON.GetComponent<exSprite> () as exSprite;
			// The icon texture is applied to the renderer's material only when the icon object
			// carries an exSprite.
			if( sp != null ) {
				MonsterManager.SetMonsterIconTexture( this.goMICON.renderer.material, this.data.LeaderMonsterId );
			}
		}
		
		// プレイヤーのレベル
		if (this.spfLevel != null) {
			this.spfLevel.text = this.data.Level.ToString();
		}
		
		// プレイヤーのスコア
		if (this.spfScore != null) {
			// "#,0" groups thousands with the current culture's separator, e.g. 1234567 shows as
			// 1,234,567.
			this.spfScore.text = this.data.Score.ToString("#,0");
		}
		
		// ランク
		if (this.spRankIcon != null) {
			string RankSpName = string.Empty;
			string SpName = "GameRanking01_quest_ranking_panel_no4";
			// Ranks 1 to 3 get a medal sprite and a matching base panel; any other value,
			// including 0 or negatives, uses the fourth panel and shows the number as text. E.g.
			// rank 7: RankSpName stays empty, the icon is cleared and "7" is written.
			switch (this.data.Rank) {
			case 1:
				RankSpName = "GameRanking01_quest_rank_1";
				SpName = "GameRanking01_quest_ranking_panel_no1";
				break;
			case 2:
				RankSpName = "GameRanking01_quest_rank_2";
				SpName = "GameRanking01_quest_ranking_panel_no2";
				break;
			case 3:
				RankSpName = "GameRanking01_quest_rank_3";
				SpName = "GameRanking01_quest_ranking_panel_no3";
				break;
			default:
				RankSpName = string.Empty;
				SpName = "GameRanking01_quest_ranking_panel_no4";
				break;
			}
			
			if (RankSpName == string.Empty) {
				this.spRankIcon.Clear();
				if (this.gsfRank != null) {
					this.gsfRank.text = this.data.Rank.ToString();
					
					var wLoc = this.goRank.transform.localPosition;
					// Text ranks set the rank object's local z to -5; medal ranks leave its
					// position unchanged.
					wLoc.z = -5;
					this.goRank.transform.localPosition = wLoc;
				}
			}else{
				Ex2DUtil.ChangeSpriteExSprite(this.spRankIcon, RankSpName);
			}
			
			// The base panel sprite changes only inside this block, so with no rank icon object
			// the row keeps its prefab sprite.
			if (this.spBase != null) {
				Ex2DUtil.ChangeSpriteExSprite(this.spBase, SpName);
			}
		}
	}

	public override void OnTouchBegan (Touch touch, Vector2 pos)
	{
		if (!this.activeCollider) {
			return;
		}
		// Start and latest touch positions are recorded only while the collider is active.
		this.nowPostion = pos;
		this.beganPostion = pos;
		base.OnTouchBegan(touch, pos);
	}
	
	public override void OnTouchMoved (Touch touch, Vector2 pos)
	{
		if (!this.activeCollider) {
			return;
		}
		this.nowPostion = pos;
		base.OnTouchMoved(touch, pos);
	}
	
	public override void OnTouchEnded (Touch touch, Vector2 pos, bool flag)
	{
		if (!this.activeCollider) {
			return;
		}
		this.nowPostion = pos;
		base.OnTouchEnded(touch, pos, flag);
		
		Vector2 delta = this.beganPostion - pos;
		float CompareNum = delta.magnitude;
		if (CompareNum < 20) {
		}
	}

	protected override void Update()
	{
		base.Update();
		// The slide is tried before the back light step, so the pulse can begin on the same frame
		// the slide starts.
		this.UpdateSlideEfc();
		this.UpdateBackLight();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	void OnClicked()
	{

	}
}
