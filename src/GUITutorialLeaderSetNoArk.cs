/*
 * Runs the same leader and profile-comment image tutorial sequence without the Starcy talk, the
 * tutorial GUI or the barrier. Start reads client flags to choose the first step. STARCYENTER then
 * jumps straight to nextTutorial, each image panel's onComplete picks the next step, and the
 * sequence ends in FINISH, which destroys the component and notifies the stage select screen.
 */
using UnityEngine;
using System;

/// <summary>
/// 助っ人確定直後のチュートリアル(方舟未使用
/// </summary>
[AddComponentMenu("Scripts/CommonUI/Stage/Renewal/GUITutorialLeaderSetNoArk")]
public class GUITutorialLeaderSetNoArk : MonoBehaviour
{
	/////////////////////////////////////////////////////////////////////////
	//public

	/////////////////////////////////////////////////////////////////////////
	//private
	//
	private const float STARCY_MTIME = 0.3f ;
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
	/// Sub-step counter, reset on each step change so that panel creation happens once per step.
	/// </summary>
	private int                     seqwrk;
	private QUESTLEADER_TUT_SEQ     seq         = QUESTLEADER_TUT_SEQ.INIT;
	private float                   elapsed     = 0.0f;
	private Action<int>             BarrierAction;

	private GUITutorialImagePlayer  LeaderTut;
	private GUITutorialImagePlayer  CommentTut;

	/// <summary>
	/// Step that STARCYENTER jumps to. Start sets it from client flags, and the panel callbacks
	/// update it.
	/// </summary>
	private QUESTLEADER_TUT_SEQ     nextTutorial = QUESTLEADER_TUT_SEQ.LEADER_SET;
	private bool                    profileLeaderSet = false;

	private void Start()
	{
		seq = QUESTLEADER_TUT_SEQ.INIT;
		// If the leader flag is not set, the sequence starts at LEADER_SET. If leader is done but
		// comment is not, it starts at PROFILE_COMMENT. If both are done, it starts at SOME_IMAGE,
		// which leads straight to FINISH.
		if( ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.API_LEADER_MONSTER_DONE) )
		{
			if( !ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.API_PROFILE_COMMENT_DONE) )
			{
				nextTutorial = QUESTLEADER_TUT_SEQ.PROFILE_COMMENT;
				profileLeaderSet = true;
			}
			else
			{
				nextTutorial = QUESTLEADER_TUT_SEQ.SOME_IMAGE;
			}
		}
		else
		{
			nextTutorial = QUESTLEADER_TUT_SEQ.LEADER_SET;
		}
	}

	private void Init()
	{
	}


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
			// No entry animation here, so this step only dispatches to the chosen tutorial.
			seq = nextTutorial;
			break;


		case QUESTLEADER_TUT_SEQ.LEADER_SET :
			// The panel is created once. When it completes, the comment flag decides whether the
			// comment panel still runs or the sequence goes to SOME_IMAGE.
			if( seqwrk == 0 )
			{
				var imgObj = Instantiate( Resources.Load( "CommonUI/Stage/Tutorial/LeaderTutorialSpritePanel" ) ) as GameObject ;
				LeaderTut = imgObj.GetComponent<GUITutorialImagePlayer>();
				LeaderTut.onComplete += ( cancel ) => {
					if( !ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.API_PROFILE_COMMENT_DONE) )
					{
						nextTutorial = QUESTLEADER_TUT_SEQ.PROFILE_COMMENT;
					}
					else
					{
						nextTutorial = QUESTLEADER_TUT_SEQ.SOME_IMAGE;
					}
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
					// This relies on the enum order: PROFILE_COMMENT + 1 is SOME_IMAGE.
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
			EndTutorial();
			// Destroy takes effect at the end of the frame, so this still runs. NULL has no case,
			// which leaves Update idle.
			seq = QUESTLEADER_TUT_SEQ.NULL ;
			break;

		}
	}
	public void EndTutorial()
	{
		Destroy( this );
        GUIScreenStageSelect.QuestEndTutorialEnded();
	}
}
