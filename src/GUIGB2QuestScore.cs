/*
 * Drives the quest result score panel: it marks which of three star quotas were met, flies newly
 * earned stars into a treasure box while counting toward the next star reward, opens a reward
 * window when a reward threshold is crossed, and then waits for a screen tap. Init must run after
 * Awake has cached the child objects, because it loads the star collection data that every later
 * step reads. StartSequence then arms the outer SEQ_QUEST_SCORE machine in Update. That machine
 * hands off to the inner SEQ_GET_STAR_ANIMATION machine, which moves on through per-frame polling,
 * a shared countdown timer and iTween completion callbacks, and returns control through
 * _EndStarAnimationCallback.
 */
using UnityEngine;

public class GUIGB2QuestScore : MonoBehaviour
{
	// 星獲得演出のステップ
	public enum SEQ_GET_STAR_ANIMATION{
		IDLE = 0,
		START,				// 演出開始
		STEP_1,				// 演出発動
		STEP_2,				// 演出終了待ち
		REWARD_WINDOW_OPEN,// 報酬画面OPENの演出
		REWARD_WINDOW_WAIT,// 報酬画面クリック待ち
		END,				// 終了
		/// <summary>
		/// No case in UpdateGetStarAnimation handles this state, so the animation leaves it only
		/// when code outside sets SeqGetStarAnimation.
		/// </summary>
		TUTORIAL_WAIT,		// チュートリアル終了待ち
	};

	// クエストスコア表示シーケンス
	// クエストスターの獲得状況演出と、報酬獲得演出が再生されます。
	public enum SEQ_QUEST_SCORE{
		IDLE = 0,
		START,			// 開始
		STAR_ANIM_START,		// 星獲得演出再生開始
		STAR_ANIM_UPDATE,		// 星獲得演出再生更新
		SCREEN_TAP_WAIT,		// 画面タップ待ち
	};

	//--------------------------- public変数 ---------------------------
	public SEQ_QUEST_SCORE SeqQuestScore {
		get { return _SeqQuestScore; }
		set { _SeqQuestScore = value; }
	}
	public SEQ_GET_STAR_ANIMATION SeqGetStarAnimation {
		get { return _SeqGetStarAnimation; }
		set { _SeqGetStarAnimation = value; }
	}

	//--------------------------- private変数 ---------------------------
	private SEQ_QUEST_SCORE _SeqQuestScore;
	private SEQ_GET_STAR_ANIMATION _SeqGetStarAnimation;
	private GameBattle2 _GameBattle2;
	
	/// <summary>
	/// Invoked at most once, on the first qualifying tap in SCREEN_TAP_WAIT, and then cleared.
	/// </summary>
	private System.Action _EndCallback;
	/// <summary>
	/// Set by StartGetStarAnimation and invoked from the END state to give control back to the
	/// outer sequence.
	/// </summary>
	private System.Action _EndStarAnimationCallback;

	private UILabel _StageTitleLabel;
	private UILabel _DungeonTitleLabel;

	private UnityEngine.GameObject _NextButtonGO;

	/// <summary>
	/// Slots for the three gold stars. A new star uses index BeforeStarNum plus its offset, so
	/// BeforeStarNum plus the stars earned must not exceed 3.
	/// </summary>
	private UnityEngine.GameObject[] _StarGOArray = new UnityEngine.GameObject[3];
	private UnityEngine.GameObject[] _ScoreStarEffectArray = new UnityEngine.GameObject[3];

	/// <summary>
	/// Gradient colors for the quota rows: the first pair is for unmet quotas and the Acquired pair
	/// is for met ones.
	/// </summary>
	private Color _QuotaFontTopColor = new Color32((byte)184, (byte)237, (byte)243, 255);
	private Color _QuotaBottomTopColor = new Color32((byte)113, (byte)185, (byte)210, 255);
	private Color _AcquiredQuotaFontTopColor = new Color32((byte)255, (byte)234, (byte)58, 255);
	private Color _AcquiredQuotaBottomTopColor = new Color32((byte)255, (byte)177, (byte)69, 255);
	
	private UnityEngine.GameObject[] _StarQuotaGOArray = new UnityEngine.GameObject[3];

	private UnityEngine.GameObject _StarGetGO;
	private UnityEngine.GameObject[] _ScoreEffectArray = new UnityEngine.GameObject[3];
	private UISprite _StarGetBackgroundSP;
	private UILabel _GetStarNumLabel;
	private UnityEngine.GameObject _NextRewardNumLabelGO;
	private UILabel _NextRewardNumLabel;
	private UnityEngine.GameObject _TresureBoxSSAnimParent;
	
	[SerializeField]
	private GameObject _GetRewardWindow;

	/// <summary>
	/// Stars that have reached the box so far, shown as the earned total.
	/// </summary>
	private int _GotStarNumCount;
	/// <summary>
	/// Stars still needed for the next reward, counted down as each star lands.
	/// </summary>
	private int _ScoreStarNumCount;
	/// <summary>
	/// Landed stars; once this reaches _GotStarNum, the animation picks its next state.
	/// </summary>
	private int _StarAnimFinishCount;
	/// <summary>
	/// Shared countdown in seconds, decremented at the end of UpdateGetStarAnimation. Each timed
	/// state waits until it is zero or below.
	/// </summary>
	private float _GotStarAnimationWaitTime;
	private bool _IsOpenRewardWindow;
	/// <summary>
	/// Set by a skip tap; once it is true, starAnimFinish ignores the tweens that still complete.
	/// </summary>
	private bool _IsStarAnimationShortcut = false;
	private	WorldDungeonMasterData _DungeonMasterData;
	private DungeonResultStarCollectionData _StarData;
	/// <summary>
	/// Stars earned by this result: AfterStarNum minus BeforeStarNum.
	/// </summary>
	private int _GotStarNum;
	
	void Awake()
	{
		// Children are found by fixed path; if a path is missing, FindChild returns null and the
		// chained call throws.
		_StageTitleLabel = base.transform.FindChild("Title/StageTitleLabel").GetComponent<UILabel>();
		_DungeonTitleLabel = base.transform.FindChild("Title/DungeonTitleText").GetComponent<UILabel>();

		_NextButtonGO = base.transform.FindChild("NextButton").gameObject;
		// Hidden until SCREEN_TAP_WAIT fades it in.
		_NextButtonGO.SetActive(false);
		
		GameObject ScoreStarParentGO = base.transform.FindChild("ScoreStarParent").gameObject;
		for(int i = 0; i < _StarGOArray.Length; i++ )
		{
			// Child names are 1-based, so index 0 finds StarGold_1Parent.
			_StarGOArray[i] =  ScoreStarParentGO.transform.FindChild("StarGold_" + (i + 1) + "Parent").gameObject;
			_StarGOArray[i].SetActive(false);
		}
		for(int i = 0; i < _ScoreStarEffectArray.Length; i++ )
		{
			_ScoreStarEffectArray[i] =  ScoreStarParentGO.transform.FindChild("ScoreStarEffect" + (i + 1)).gameObject;
			_ScoreStarEffectArray[i].SetActive(false);
		}
		
		for(int i = 0; i < _StarQuotaGOArray.Length; i++ )
		{
			GameObject QuotaGO = base.transform.FindChild("StarQuota_" + (i + 1)).gameObject;
			_StarQuotaGOArray[i] = QuotaGO;
			UILabel QuotaLabel = QuotaGO.transform.FindChild("QuotaText").GetComponent<UILabel>();

			// Rows 0 to 2 are the quotas for stage clear, no continue, and clearing within
			// ClearBorderTurn turns.
			if( i == 0 ) {
				QuotaLabel.text = "ステージクリア";
			}
			else if( i == 1 ) {
				QuotaLabel.text = "ノーコンティニュー";
			}
			else if( i == 2 ) {
				QuotaLabel.text = masterDataManager.Instance.battleData.battleInfo.ClearBorderTurn + "ターン以内クリア";
			}
		}

		_StarGetGO = base.transform.FindChild("StarGetParent").gameObject;
		_StarGetBackgroundSP = _StarGetGO.transform.FindChild("GetStarNumBG").GetComponent<UISprite>();
		_GetStarNumLabel = _StarGetGO.transform.FindChild("GetStarNumLabel").GetComponent<UILabel>();
		_NextRewardNumLabelGO = _StarGetGO.transform.FindChild("NextRewardNumLabel").gameObject;
		_NextRewardNumLabel = _NextRewardNumLabelGO.GetComponent<UILabel>();
		_TresureBoxSSAnimParent =_StarGetGO.transform.FindChild("TresureBoxSSAnimParent").gameObject;
		// The earned-star panel stays hidden until the star animation slides it in.
		_StarGetGO.SetActive(false);
		
	}

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		switch(_SeqQuestScore)
		{
		case SEQ_QUEST_SCORE.START:
				// With no new stars there is nothing to animate, so the sequence goes straight to
				// waiting for a tap.
				if( _GotStarNum > 0 ) {
					// 獲得済み表示
					int[] StarDetail = _StarData.AfterStarNumDetail;
					// Only rows that are met after this result are recolored; rows Init drew as
					// unmet are otherwise left alone. StarDetail must not be longer than the three
					// quota rows.
					for(int i = 0; i < StarDetail.Length; i++ )
					{
						GameObject QuatoGO = _StarQuotaGOArray[i];
						UILabel QuotaLabel = QuatoGO.transform.FindChild("QuotaText").GetComponent<UILabel>();
						UISprite StarSprite = QuatoGO.transform.FindChild("Star/Sprite").GetComponent<UISprite>();
						
						// クァドラをクリアしていたら
						bool IsOpen = ( StarDetail[i] == 1 );
						if( IsOpen ) {
							QuotaLabel.gradientTop = _AcquiredQuotaFontTopColor;
							QuotaLabel.gradientBottom = _AcquiredQuotaBottomTopColor;
							StarSprite.spriteName = "Result_star_62x62";
						}
					}
					_SeqQuestScore = SEQ_QUEST_SCORE.STAR_ANIM_START;
				}
				else {
					_SeqQuestScore = SEQ_QUEST_SCORE.SCREEN_TAP_WAIT;
				}
			break;
		case SEQ_QUEST_SCORE.STAR_ANIM_START:
			// The callback runs from the END state of the inner sequence and moves this sequence
			// to SCREEN_TAP_WAIT.
			StartGetStarAnimation(() =>
			{
				_SeqQuestScore = SEQ_QUEST_SCORE.SCREEN_TAP_WAIT;
			});
			// Set after the call so that the following frames pump UpdateGetStarAnimation; the
			// callback later overwrites this state.
			_SeqQuestScore = SEQ_QUEST_SCORE.STAR_ANIM_UPDATE;
			break;
		
		case SEQ_QUEST_SCORE.STAR_ANIM_UPDATE:
			UpdateGetStarAnimation();
			break;
			
		case SEQ_QUEST_SCORE.SCREEN_TAP_WAIT:
			bool IsEnd = false;
			if( _GameBattle2.IsTouchStarted )
			{
				// In the second tutorial, a tap ends the screen only once the result tutorial has
				// reached SCORE_TUTORIAL_END.
				if( GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL2 )
				{
					if( _GameBattle2.GuiTutorialQuestResult.SeqResultTutorial == GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.SCORE_TUTORIAL_END )
					{
						IsEnd = true;
					}
				}
				else
				{
					IsEnd = true;
				}
			}
			if( IsEnd && _EndCallback != null )
			{
				GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, GameSoundManager._SOUND_SE_TAG._SYSTEM);
				_EndCallback();
				// Cleared so that later taps do not call it again.
				_EndCallback = null;
			}
			// Checked every frame of this state, tap or not, while the button is inactive.
			if( !_NextButtonGO.activeSelf )
			{
				_GameBattle2.buttonFadeinAnim(_NextButtonGO);
			}
			break;

		case SEQ_QUEST_SCORE.IDLE:
			break;
		}
	}

	/// <summary>
	/// Must be called after Awake and before StartSequence. It reads the shared world quest result,
	/// creates three hidden ScoreEfc effects at the origin, draws the state from before this
	/// result, and then runs callback if one is given.
	/// </summary>
	public void Init( GameBattle2 gameBattle2, System.Action callback = null )
	{
		_GameBattle2 = gameBattle2;
		_DungeonMasterData = masterDataManager.Instance.getWorldDungeonMasterData(GameManager.instance.SelectDungeonId);

		WorldQuestData WorldQuestData = masterDataManager.Instance.worldQuestData;
		_StarData = WorldQuestData.dungeonResultData.StarCollection;
		_GotStarNum = _StarData.AfterStarNum - _StarData.BeforeStarNum;

		for(int i = 0; i < _ScoreEffectArray.Length; i++ )
		{
			_ScoreEffectArray[i] = (GameObject)Instantiate(
				Resources.Load("Quest/ScoreEfc"),
				new Vector3(0.0f, 0.0f, 0.0f),
				Quaternion.identity);
			_ScoreEffectArray[i].SetActive(false);
		}
		
		_StageTitleLabel.text = "STAGE " + GameManager.instance.StageNum;
		_DungeonTitleLabel.text = _DungeonMasterData.Name;
		
		// Only stars held before this result are shown here; new ones appear during the animation.
		// A BeforeStarNum above 3 would index past the array.
		for(int i = 0; i < _StarData.BeforeStarNum; i++ )
		{
			_StarGOArray[i].SetActive(true);
		}
		int[] StarDetail = _StarData.BeforeStarNumDetail;
		for(int i = 0; i < StarDetail.Length; i++ )
		{
			GameObject QuatoGO = _StarQuotaGOArray[i];
			UILabel QuotaLabel = QuatoGO.transform.FindChild("QuotaText").GetComponent<UILabel>();
			UISprite StarSprite = QuatoGO.transform.FindChild("Star/Sprite").GetComponent<UISprite>();
			
			// クァドラをクリアしていたら
			bool IsOpen = ( StarDetail[i] == 1 );
			if( IsOpen ) {
				QuotaLabel.gradientTop = _AcquiredQuotaFontTopColor;
				QuotaLabel.gradientBottom = _AcquiredQuotaBottomTopColor;
				StarSprite.spriteName = "Result_star_62x62";
			}
			else
			{
				QuotaLabel.gradientTop = _QuotaFontTopColor;
				QuotaLabel.gradientBottom = _QuotaFontTopColor;
				StarSprite.spriteName = "Result_star_62x62_off";
			}
		}

		// No further reward is pending, so the panel uses the complete background and hides the
		// next-reward count.
		if( _StarData.BeforeNeedStarNum <= 0 ) {
			_StarGetBackgroundSP.spriteName = "quest02_result_get_starBg_canst";
			_NextRewardNumLabelGO.SetActive(false);
		}

		if( callback != null ) {
			callback();
		}
		
	}

	// 演出開始
	public void StartSequence( System.Action endCallback = null )
	{
		// Only arms the sequence; the work happens in the following Update calls.
		_EndCallback = endCallback;
		_SeqQuestScore = SEQ_QUEST_SCORE.START;
	}



	
	/// <summary>
	/// Only sets the state; UpdateGetStarAnimation does the work on later frames of the outer
	/// sequence.
	/// </summary>
	private void StartGetStarAnimation(System.Action endCallback = null)
	{
		_EndStarAnimationCallback = endCallback;
		
		_SeqGetStarAnimation = SEQ_GET_STAR_ANIMATION.START;
	}
	
	
	private void UpdateGetStarAnimation()
	{

		switch(_SeqGetStarAnimation)
		{
		case SEQ_GET_STAR_ANIMATION.START:
			// Counters and flags are reset here, so every run starts from zero.
			_GotStarNumCount = 0;
			_StarAnimFinishCount = 0;
			_GotStarAnimationWaitTime = 0.0f;
			_IsOpenRewardWindow = false;
			float ScaleDownTime = 0.2f;
			
			// The next-reward counter starts at the number of stars that were still needed before
			// this result.
			_ScoreStarNumCount = _StarData.BeforeNeedStarNum;
			
			_GetStarNumLabel.text = "0";
			_NextRewardNumLabel.text = _StarData.BeforeNeedStarNum.ToString();
			
			_StarGetGO.SetActive(true);
			// Slides the panel from x -600 to -60 over 0.4 seconds.
			Util.SetLocalX(_StarGetGO.transform, -600.0f);
			iTween.MoveTo(_StarGetGO, iTween.Hash("x", -60.0f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_GET_QUEST_STAR1, false, false, GameSoundManager._SOUND_SE_TAG._SYSTEM);
			for(int i = 0; i < _GotStarNum; i++ )
			{
				// New stars take the slots after the ones already held; for example, BeforeStarNum
				// 1 with two new stars uses slots 1 and 2. Each star pops in from scale 5 to 1
				// over 0.2 seconds, and then its effect is shown.
				int Index = _StarData.BeforeStarNum + i;
				GameObject StarGO = _StarGOArray[Index];
				StarGO.SetActive(true);
				StarGO.transform.localScale = new Vector3(5.0f, 5.0f, 1.0f);
				iTween.ScaleTo(StarGO, iTween.Hash("x", 1.0f, "y", 1.0f, "time", ScaleDownTime, "islocal", true,
					"easetype", iTween.EaseType.linear,
					"onComplete", "startScaleDownFinish", "oncompleteparams", Index.ToString(),
					"onCompleteTarget", this.gameObject));
			}
			
			// Holds for 0.8 seconds before STEP_1; the countdown starts on this frame because the
			// decrement follows the switch.
			_GotStarAnimationWaitTime = 0.8f;

			// In the tutorial, the flow stops in TUTORIAL_WAIT and hands over to the tutorial at
			// SCORE_TUTORIAL_1.
			if( GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL2 )
			{
				_SeqGetStarAnimation = SEQ_GET_STAR_ANIMATION.TUTORIAL_WAIT;
				_GameBattle2.GuiTutorialQuestResult.SeqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.SCORE_TUTORIAL_1;
			}
			else
			{
				_SeqGetStarAnimation = SEQ_GET_STAR_ANIMATION.STEP_1;
			}
			break;
			
		case SEQ_GET_STAR_ANIMATION.STEP_1:
			if( _GotStarAnimationWaitTime <= 0.0f )
			{
				float Delay = 0.0f;
				float ScaleUpTime = 0.3f;
				float MoveTime = 0.6f;
				float ScaleDownTime1 = 0.5f;
				float IncDelay = 0.4f;
				
				// Stars are staggered by 0.4 seconds. For the second star (Delay 0.4), counted
				// from this frame: it scales up to 2 from 0.4 to 0.7 s, flies from 0.7 to 1.3 s,
				// shrinks to 0 from 0.9 to 1.4 s, and its sound plays at 1.2 s.
				for(int i = 0; i < _GotStarNum; i++ )
				{
					int Index = _StarData.BeforeStarNum + i;
					
					GameObject StarGO = _StarGOArray[Index];
					iTween.ScaleTo(StarGO, iTween.Hash("x", 2.0f, "y", 2.0f, "time", ScaleUpTime, "delay", Delay, "islocal", true,
						"easetype", iTween.EaseType.easeOutBack,
						"onComplete", "scaleUpFinish", "oncompleteparams", Index.ToString(),
						"onCompleteTarget", this.gameObject));

					// The middle path point uses one third of the summed star and box coordinates,
					// shifted 0.5 to the right. For example, star x 0.6 and box x 0.3 give 0.3 +
					// 0.5 = 0.8.
					float PathX = ( StarGO.transform.position.x + _TresureBoxSSAnimParent.transform.position.x ) / 3.0f;
					float PathY = ( StarGO.transform.position.y + _TresureBoxSSAnimParent.transform.position.y ) / 3.0f;

					Vector3[] path = new Vector3[2];
					path[0].Set(PathX + 0.5f, PathY, 0.0f);
					path[1].Set(_TresureBoxSSAnimParent.transform.position.x, _TresureBoxSSAnimParent.transform.position.y, 0.0f);
					iTween.MoveTo(StarGO, iTween.Hash("path", path,
						"time", MoveTime, "delay", ScaleUpTime + Delay, "easetype", iTween.EaseType.linear));
					// The shrink ends with starAnimFinish, which counts the landed star and
					// decides the next state.
					iTween.ScaleTo(StarGO, iTween.Hash("x", 0.0f, "y", 0.0f, "time", ScaleDownTime1, "delay", ScaleUpTime + 0.2f + Delay, "islocal", true,
						"easetype", iTween.EaseType.linear, 
						"onComplete", "starAnimFinish", 
						"onCompleteTarget", this.gameObject));

					StartCoroutine(_GameBattle2.delaySoundSE(ScaleDownTime1 + ScaleUpTime + Delay, GameSoundManager._SOUND_SE._SOUND_SE_GET_QUEST_STAR2, false));
					
					Delay += IncDelay;
				}
				
				// STEP_2 now waits for the starAnimFinish callbacks or a skip tap.
				_SeqGetStarAnimation = SEQ_GET_STAR_ANIMATION.STEP_2;
			}
			break;
			
		case SEQ_GET_STAR_ANIMATION.STEP_2:
			// Outside the tutorial, the first tap skips the animation: new stars are hidden, the
			// labels jump to their final values, and later starAnimFinish calls are ignored.
			if( GameManager.instance.GameMode != GameManager._GAME_MODE._GAME_MODE_TUTORIAL2 &&
				_GameBattle2.IsTouchStarted &&
				!_IsStarAnimationShortcut){
				// 演出を終了する。
				_GameBattle2.isSeStop = true;
				_IsStarAnimationShortcut = true;
				for(int i = 0; i < _GotStarNum; i++ )
				{
					_StarGOArray[_StarData.BeforeStarNum + i].SetActive(false);
				}
				// The reward window opens only if a reward was pending and the new stars cover it;
				// for example, 2 needed and 3 earned.
				if( _StarData.BeforeNeedStarNum > 0 && ( _StarData.BeforeNeedStarNum - _GotStarNum ) <= 0 ) {
					_GotStarAnimationWaitTime = 0.5f;
					_SeqGetStarAnimation = SEQ_GET_STAR_ANIMATION.REWARD_WINDOW_OPEN;
				}
				else {
					_GotStarAnimationWaitTime = 1.0f;
					_SeqGetStarAnimation = SEQ_GET_STAR_ANIMATION.END;
				}
				_GetStarNumLabel.text = _GotStarNum.ToString();
				_NextRewardNumLabel.text = _StarData.AfterNeedStarNum.ToString();

				GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_GET_QUEST_STAR2, false, false, GameSoundManager._SOUND_SE_TAG._SYSTEM);
			}
			break;
			
		case SEQ_GET_STAR_ANIMATION.REWARD_WINDOW_OPEN:
			if( _GotStarAnimationWaitTime <= 0.0f ) {
				GetRewardWindow rewardWindow = _GetRewardWindow.GetComponent<GetRewardWindow>();
				// Each SetParameter call overwrites the window's texts and icon, so the window
				// shows the values of the last entry in Rewards.
				for( int i = 0; i < _StarData.Rewards.Length; i++ ) {
					DungeonResultStarCollectionReward data = _StarData.Rewards[i];
					rewardWindow.SetParameter( _StarData.Rewards[i].Asset, "クエストスターを" + data.NeedStarNum.ToString() + "個集めよう",
												_StarData.Rewards[i].Asset.AssetName + " " + data.Asset.AssetNum.ToString() + "個",
												_StarData.Rewards[i].Asset.AssetName + "を" + data.Asset.AssetNum.ToString() + "個獲得しました。",
												closeGetRewardWindow);

				}
				GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_GET_QUEST_STAR3, false, false, GameSoundManager._SOUND_SE_TAG._SYSTEM);
				_GameBattle2.windowFadeinAnim(_GetRewardWindow, "");
				rewardWindow.PlayClearStumpAnim();
				// Stays in REWARD_WINDOW_WAIT until closeGetRewardWindow runs from the window's
				// close.
				_SeqGetStarAnimation = SEQ_GET_STAR_ANIMATION.REWARD_WINDOW_WAIT;
			}
			break;

		case SEQ_GET_STAR_ANIMATION.REWARD_WINDOW_WAIT:
			break;

		case SEQ_GET_STAR_ANIMATION.END:
			
			if( _GotStarAnimationWaitTime <= 0.0f ) {
				// Slides the panel back to x -600 and gives control back to the outer sequence.
				iTween.MoveTo(_StarGetGO, iTween.Hash("x", -600.0f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
				_EndStarAnimationCallback();
				_SeqGetStarAnimation = SEQ_GET_STAR_ANIMATION.IDLE;
			}
			break;
			
		case SEQ_GET_STAR_ANIMATION.IDLE:
			break;
		}

		// 演出時間
		if( _GotStarAnimationWaitTime >= 0.0f )
		{
			_GotStarAnimationWaitTime -= Time.deltaTime;
		}
	}

	/// <summary>
	/// iTween passes the star index as a string, which is parsed back here to show the matching
	/// effect.
	/// </summary>
	private void startScaleDownFinish(string _index)
	{
		_ScoreStarEffectArray[int.Parse(_index)].SetActive(true);
	}
	
	private void scaleUpFinish(string _index)
	{
		int Index = int.Parse(_index);
		// 星を回す
		iTween.RotateBy(_StarGOArray[Index], iTween.Hash("z", 180.0f, "time", 100.0f, "islocal", true, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
	}
	
	private void starAnimFinish()
	{
		if( _IsStarAnimationShortcut ) {
			return;
		}
		
		_StarAnimFinishCount++;
		_GotStarNumCount++;
		_ScoreStarNumCount--;
		
		// The next reward is reached, so the counter restarts toward the following one with
		// AfterNeedStarNum + _GotStarNum - BeforeNeedStarNum. For example, with BeforeNeed 2, 3
		// stars earned and AfterNeed 4, the second star gives 4 + 3 - 2 = 5, and the third leaves
		// 4, equal to AfterNeedStarNum.
		if( _ScoreStarNumCount <= 0 ) {
			_ScoreStarNumCount = _StarData.AfterNeedStarNum + _GotStarNum - _StarData.BeforeNeedStarNum;
			if( _StarData.BeforeNeedStarNum > 0 ) {
				_IsOpenRewardWindow = true;
			}
			// No reward remains after this result, so the panel shows the complete background and
			// hides the counter.
			if( _ScoreStarNumCount >= 0 && _StarData.AfterNeedStarNum <= 0 ) {
				_StarGetBackgroundSP.spriteName = "quest02_result_get_starBg_canst";
				_NextRewardNumLabelGO.SetActive(false);
			}
		}		
		_GetStarNumLabel.text = _GotStarNumCount.ToString();
		// The label is updated only while it is visible.
		if( _NextRewardNumLabelGO.activeSelf ) {
			_NextRewardNumLabel.text = _ScoreStarNumCount.ToString();
		}
		
		// After the last star lands, one of three things follows: the reward window after 0.5 s if
		// a threshold was crossed, END after 1 s, or, in the tutorial, a handover at
		// SCORE_TUTORIAL_6.
		if( _GotStarNum <= _StarAnimFinishCount ) {
			if( _IsOpenRewardWindow ) {
				_GotStarAnimationWaitTime = 0.5f;
				_SeqGetStarAnimation = SEQ_GET_STAR_ANIMATION.REWARD_WINDOW_OPEN;
			}
			else {
				_GotStarAnimationWaitTime = 1.0f;
				if( GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL2 )
				{
					_GameBattle2.GuiTutorialQuestResult.SeqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.SCORE_TUTORIAL_6;
					_SeqGetStarAnimation = SEQ_GET_STAR_ANIMATION.TUTORIAL_WAIT;
				}
				else
				{
					_SeqGetStarAnimation = SEQ_GET_STAR_ANIMATION.END;
				}
			}
		}
	}
	
	private void closeGetRewardWindow()
	{
		// Acts only while the sequence is waiting on the window, so a close in any other state
		// does nothing.
		if( _SeqGetStarAnimation == SEQ_GET_STAR_ANIMATION.REWARD_WINDOW_WAIT ) {
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, GameSoundManager._SOUND_SE_TAG._SYSTEM);
			_GameBattle2.windowFadeOutAnim(_GetRewardWindow, GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_NONE);
			_GotStarAnimationWaitTime = 1.0f;
			_SeqGetStarAnimation = SEQ_GET_STAR_ANIMATION.END;
		}
	}
	
	private void NextButtonClickHandler()
	{
		// Disables the collider on the NextButton_ child so the button stops taking further
		// clicks.
		_NextButtonGO.transform.FindChild("NextButton_").GetComponent<BoxCollider>().enabled = false;
	}
}
