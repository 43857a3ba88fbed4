/*
 * Runs a timed tutorial in which the Starcy character slides in, speaks one line, leaves and then
 * hands control to an image tutorial panel. Update drives the QUESTLEADER_TUT_SEQ state machine
 * each frame, using elapsed for timed waits and seqwrk for one-shot sub-steps. A barrier tap ends
 * the talk, and each panel's onComplete sends the sequence back to STARCYENTER with a new
 * nextTutorial. The passes run LEADER_SET, then PROFILE_COMMENT, then SOME_IMAGE, which goes
 * straight to FINISH. FINISH tears down the GUI and notifies the stage select screen.
 */
using UnityEngine;
using System;

/// <summary>
/// 助っ人確定直後のチュートリアル
/// </summary>
public class GUITutorialLeaderSet : MonoBehaviour
{
	/////////////////////////////////////////////////////////////////////////
	//public

	/////////////////////////////////////////////////////////////////////////
	//private
	//
	private const float STARCY_MTIME = 0.3f ;
	/// <summary>
	/// STARCY_MTIME is used for Starcy's moves, the balloon shrink and the first entry delay.
	/// STARCY_WAIT is used for the balloon grow and for the pauses before talking and before
	/// handing off.
	/// </summary>
	private const float STARCY_WAIT  = 0.4f ;

	//トーク文章に挿入されるキー
	const string _hl_leaderset    = "ⓘⓗⓙⓗⓚⓛ" ;
	const string _hl_profcomment  = "ⓜⓝⓞⓟⓗⓏⓠⓍⓐⓡ" ;

	/************************************************************************/
	/* シーケンス
	/************************************************************************/
	private enum QUESTLEADER_TUT_SEQ
	{
		INIT,
		START,
		STARCYENTER,
		STARCYTALK,
		STARCYTALKING,
		STARCYLEAVE,
		LEADER_SET,
		PROFILE_COMMENT,
		SOME_IMAGE,
		FINISH,
		NULL,
	}

	/// <summary>
	/// Sub-step counter within the current seq. It is reset to 0 on every step change so that
	/// one-shot actions run exactly once per step.
	/// </summary>
	private int                     seqwrk;
	private QUESTLEADER_TUT_SEQ     seq         = QUESTLEADER_TUT_SEQ.INIT;
	/// <summary>
	/// Grows by deltaTime every frame, and every timed step resets it when it starts, so waits are
	/// measured from the step's start.
	/// </summary>
	private float                   elapsed     = 0.0f;
	private Action<int>             BarrierAction;

	private GUITutorialBase			tb;
	private GameObject				tutorialObject;

	private GUITutorialImagePlayer  LeaderTut;
	private GUITutorialImagePlayer  CommentTut;
	private GUITutorialPopup		makeFriends;

	/// <summary>
	/// Step that STARCYLEAVE hands control to. SetTutorialTalkData also reads it to choose which
	/// line Starcy speaks.
	/// </summary>
	private QUESTLEADER_TUT_SEQ     nextTutorial = QUESTLEADER_TUT_SEQ.LEADER_SET;
	private bool                    profileLeaderSet = false;
    /************************************************************************/
    /* 初期化
    /************************************************************************/
	private void Start()
	{
		tutorialObject = GUIManager.LoadCommonGUI( "Tutorial/SubTutorial", GUIMain.Instance.gameObject );
		seq = QUESTLEADER_TUT_SEQ.INIT;
		nextTutorial = QUESTLEADER_TUT_SEQ.LEADER_SET;
	}

	/// <summary>
	/// Reads tb from tutorialObject, so it must run after Start has loaded it. The INIT case in
	/// Update calls it on the first frame.
	/// </summary>
	private void Init()
	{
		tb = tutorialObject.GetComponent<GUITutorialBase>();
		tb.BarrierActive = true;

		tb.StarcyPos         = new Vector3( -1000.0f, 0.0f, 0.0f );
		tb.StarcyFlip( true );
		tb.StarcyAnimEnable = true ;
		tb.FukidashiFlip( false );


		// Taps are ignored unless Starcy is talking and tb reports the last text finished.
		// Resetting elapsed and seqwrk here makes STARCYLEAVE time its 0.3 s shrink wait from the
		// tap.
		BarrierAction = (x) =>
		{
			if( seq == QUESTLEADER_TUT_SEQ.STARCYTALKING )
			{
				if( tb.IsLastTextEnd(1) ) // Barrier タップで最後のコメント表示？
				{
					tb.FukidashiScaleTo( 0.0f, STARCY_MTIME );
					seq  = QUESTLEADER_TUT_SEQ.STARCYLEAVE ;
					elapsed = 0.0f;
					seqwrk  = 0 ;
				}
			}
		};

		tb.BarrierTouchAction = BarrierAction;
	}


	/************************************************************************/
	/* アップデート
	/************************************************************************/
	private void Update()
	{

		float delta = Time.deltaTime;
		elapsed += delta;
		
		switch( seq )
		{
		case QUESTLEADER_TUT_SEQ.INIT :
			Init() ;
			seq = QUESTLEADER_TUT_SEQ.START ;
			elapsed = 0.0f;
			break;
			
		case QUESTLEADER_TUT_SEQ.START :
			elapsed = 0.0f;
			seq = QUESTLEADER_TUT_SEQ.STARCYENTER ;
			break;


		//スタルシーの登場
		case QUESTLEADER_TUT_SEQ.STARCYENTER :
			// Waits 0.3 s, then starts Starcy from x = -1000 and curves her to (-230, 50) over 0.3
			// s.
			if( elapsed > STARCY_MTIME )
			{
				tb.StarcyPos         = new Vector3( -1000.0f, 0.0f, 0.0f );
				tb.StarcyMoveToOnCurve( new Vector2( -230.0f,  50.0f ), STARCY_MTIME , "easeOutSine", 1,  200f );
				seq    = QUESTLEADER_TUT_SEQ.STARCYTALK ;
				elapsed = 0.0f;
			}
			break;

		//スタルシーの会話開始
		case QUESTLEADER_TUT_SEQ.STARCYTALK :
			if( elapsed > STARCY_WAIT )
			{ // メッセージ表示開始
				tb.FukidashiType(    FUKIDASHI_TYPE.XLARGE, FUKIDASHI_NAME_ID.SIRIUS );
				tb.FukidashiPos      = new Vector2( -315.0f, -300.0f );
				tb.FukidashiScale    = 0.0f;

				// Clearing first keeps lines from an earlier pass out of the new talk.
				tb.ClearTalkData();
				SetTutorialTalkData();

				seq      = QUESTLEADER_TUT_SEQ.STARCYTALKING ;
				seqwrk   = 0 ;
			}
			break;

		//スタルシーの会話表示中に次の会話 or 終了？
		case QUESTLEADER_TUT_SEQ.STARCYTALKING :

			// Grows the balloon only once. The step then idles until the barrier tap moves seq on.
			if( seqwrk == 0 )
			{// 出現
				tb.FukidashiScaleTo( 1.0f, STARCY_WAIT );
				seqwrk++ ;
			}
			break;
			
		//スタルシーの退場
		case QUESTLEADER_TUT_SEQ.STARCYLEAVE:
			// Sub-step 0 waits 0.3 s for the balloon to shrink, then moves Starcy off to x =
			// -1000. Sub-step 1 waits 0.4 s, then jumps to nextTutorial with the counters reset.
			if( seqwrk == 0 )
			{
				if( elapsed > STARCY_MTIME )
				{
					tb.StarcyMoveToOnCurve(new Vector2( -1000.0f,  0.0f ), STARCY_MTIME , "easeOutSine", 1,  200f );
					seqwrk++;
					elapsed = 0.0f;
				}
			}
			else if( seqwrk == 1 )
			{
				if( elapsed > STARCY_WAIT )
				{// 終了
					seq         = nextTutorial;
					seqwrk      = 0;
					elapsed     = 0.0f;
				}
			}
			break;

		case QUESTLEADER_TUT_SEQ.LEADER_SET :
			// The seqwrk guard creates the panel once rather than every frame. Its onComplete sets
			// PROFILE_COMMENT and loops back to STARCYENTER, so Starcy returns with the next line.
			if( seqwrk == 0 )
			{
				var imgObj = Instantiate( Resources.Load( "CommonUI/Stage/Tutorial/LeaderTutorialSpritePanel" ) ) as GameObject ;
				LeaderTut = imgObj.GetComponent<GUITutorialImagePlayer>();
				LeaderTut.onComplete += ( cancel ) => {
					nextTutorial = QUESTLEADER_TUT_SEQ.PROFILE_COMMENT;
					seq = QUESTLEADER_TUT_SEQ.STARCYENTER;
					seqwrk = 0;
					elapsed = 0.0f;
				};
				seqwrk++ ;
			}
			break;
			
		case QUESTLEADER_TUT_SEQ.PROFILE_COMMENT :
			if( seqwrk == 0 )
			{
				var imgObj = Instantiate( Resources.Load( "CommonUI/Stage/Tutorial/CommentTutorialSpritePanel" ) ) as GameObject ;
				CommentTut = imgObj.GetComponent<GUITutorialImagePlayer>();
				CommentTut.onComplete += ( cancel ) => {
					// This depends on the enum order. PROFILE_COMMENT + 1 is SOME_IMAGE, so the
					// next pass speaks the SOME_IMAGE line and then goes through SOME_IMAGE to
					// FINISH.
					nextTutorial = nextTutorial + 1;
					seq = QUESTLEADER_TUT_SEQ.STARCYENTER;
					seqwrk = 0;
					elapsed = 0.0f;
				};
				seqwrk++ ;
			}
			break;

		case QUESTLEADER_TUT_SEQ.SOME_IMAGE :
			if( seqwrk == 0 )
			{
				seq = QUESTLEADER_TUT_SEQ.FINISH;
				seqwrk = 0;
				elapsed = 0.0f;
			}
			break;
		
		//ウィンドウ開放へ
		case QUESTLEADER_TUT_SEQ.FINISH :
			tb.BarrierActive = false ;
			EndTutorial();
			// Unity defers Destroy to the end of the frame, so this assignment still runs. NULL
			// has no case, so Update does nothing after this.
			seq = QUESTLEADER_TUT_SEQ.NULL ;
			break;

		}
	}
	private void AddTalk( string tstr )
	{
		TalkData td = new TalkData();

		td.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
		td.text = tstr;
		tb.AddTalkData(td);
	}

	/// <summary>
	/// Destroys the loaded tutorial GUI and this component, then tells the stage select screen that
	/// the tutorial has ended.
	/// </summary>
	public void EndTutorial()
	{
        if( tutorialObject != null )
		{
			Destroy( tutorialObject );
		}
		Destroy( this );
        GUIScreenStageSelect.QuestEndTutorialEnded();
	}

	/// <summary>
	/// Adds one line chosen by nextTutorial. For PROFILE_COMMENT, the text depends on
	/// profileLeaderSet.
	/// </summary>
	private void SetTutorialTalkData()
	{
        if( nextTutorial == QUESTLEADER_TUT_SEQ.LEADER_SET )
        {
        	AddTalk( "あれ…？          \r\nそういえばまだⓘⓗⓙⓗⓚⓛ\r\nをしていないみたいだけど…？" );
        }
        else if( nextTutorial == QUESTLEADER_TUT_SEQ.PROFILE_COMMENT )
        {
			if( !profileLeaderSet )
			{
				AddTalk( "それと…           \r\nⓜⓝⓞⓟⓗⓏⓠⓍⓐⓡだね！" );
			}
			else
			{
				AddTalk( "あれ…？           \r\nキミ、まだⓜⓝⓞⓟⓗⓏⓠⓍⓐⓡを\r\n使ってないみたいだけど…？" );
			}
        }
        else if( nextTutorial == QUESTLEADER_TUT_SEQ.SOME_IMAGE )
        {
			AddTalk( "ⓜⓝⓞⓟⓗⓏⓠⓍⓐⓡは\r\nこれで設定できそうかな？\r\nまずはフレンドをたくさん作ろう！" );
        }
	}
}
