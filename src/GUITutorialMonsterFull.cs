/*
 * Shows a single centred message balloon over a darkened barrier, then opens the monster top
 * screen. Start reuses the GUITutorialManager object if one exists, otherwise it loads its own
 * tutorial GUI, and EndTutorial destroys that GUI only in the second case. Update fades in the
 * barrier, waits, then shows the message. A barrier tap after the text finishes starts the
 * fade-out, and half a second later the screen change happens.
 */
using UnityEngine;
using System;

/// <summary>
/// モンスター所持数上限時のチュートリアル
/// </summary>
public class GUITutorialMonsterFull : MonoBehaviour
{
	/////////////////////////////////////////////////////////////////////////
	//public

	/////////////////////////////////////////////////////////////////////////
	//private
	//
	private const float STARCY_MTIME = 0.8f ;
	private const float FUKUDASHI_TIME  = 0.3f ;

	/************************************************************************/
	/* シーケンス
	/************************************************************************/
	private enum MONSTERFULL_TUT_SEQ
	{
		INIT,
		START,
		STARCYENTER,
		STARCYTALK,
		FINISH,
		CLEAN,
		DESTROY,
	}

	/// <summary>
	/// Counter that is declared but not read by any step shown here.
	/// </summary>
	private int						seqwrk;
	private MONSTERFULL_TUT_SEQ		seq			= MONSTERFULL_TUT_SEQ.INIT;
	private	float					elapsed		= 0.0f;
	private Action<int>				BarrierAction;

	private GUITutorialBase			tb;
	private GameObject				tutorialObject;

	/// <summary>
	/// Which object is used decides ownership: EndTutorial checks the same condition so it does not
	/// destroy the manager's object.
	/// </summary>
	private void Start()
	{
		if( GUITutorialManager.Instance == null )
		{
			tutorialObject = GUIManager.LoadCommonGUI( "Tutorial/SubTutorial", GUIMain.Instance.gameObject );
		}
		else
		{
			tutorialObject = GUITutorialManager.Instance.gameObject;
		}
		seq = MONSTERFULL_TUT_SEQ.INIT;
	}

	private void Init()
	{
		tb = tutorialObject.GetComponent<GUITutorialBase>();
		tb.BarrierActive = true;

		tb.StarcyFlip( false );
		tb.StarcyPos = new Vector2( 1000f, 500f );

		// The tap is acted on only in FINISH, once the last text has ended. It clears and disables
		// the barrier, shrinks the balloon in 0.1 s and restarts elapsed for CLEAN's 0.5 s wait.
		BarrierAction = (x) =>
		{
			if( seq == MONSTERFULL_TUT_SEQ.FINISH )
			{
				if( tb.IsLastTextEnd(1) )
				{
					seq  = MONSTERFULL_TUT_SEQ.CLEAN ;
					tb.BarrierFadeTo( Color.clear, FUKUDASHI_TIME );
					tb.BarrierActive = false ;
					tb.FukidashiScaleTo( 0.0f, 0.1f );
					elapsed = 0f;
				}
			}
		};

		tb.BarrierTouchAction = BarrierAction;
	}


	private void Update()
	{
		float delta = Time.deltaTime;
		elapsed += delta;

		switch( seq )
		{
		case MONSTERFULL_TUT_SEQ.INIT :
			Init() ;
			seq = MONSTERFULL_TUT_SEQ.START ;
			elapsed = 0.0f;
			break;

		case MONSTERFULL_TUT_SEQ.START :
			// Fades the barrier to black at alpha 0.8 (the STARCY_MTIME value) over 0.3 s.
			tb.BarrierFadeTo( new Color( 0, 0, 0, STARCY_MTIME ), FUKUDASHI_TIME );
			elapsed = 0.0f;
			seq = MONSTERFULL_TUT_SEQ.STARCYENTER ;
			break;

		case MONSTERFULL_TUT_SEQ.STARCYENTER :
			if( elapsed > FUKUDASHI_TIME )
			{
				seq    = MONSTERFULL_TUT_SEQ.STARCYTALK ;
				elapsed = 0.0f;
			}
			break;

		case MONSTERFULL_TUT_SEQ.STARCYTALK :
			if( elapsed > 0.90000004f )
			{
				tb.FukidashiType(    FUKIDASHI_TYPE.XLARGE_C, FUKIDASHI_NAME_ID.NONE );
				tb.FukidashiPos      = new Vector2( 5f, 0f );
				tb.FukidashiScale    = 0.0f;
				tb.FukidashiScaleTo( 1.0f, FUKUDASHI_TIME );
				tb.FukidashiFlip( true );

				tb.ClearTalkData();
				// Three text lines and the arrow are set before the talk data is added.
				tb.SetXLARGE_C_TextLines( 3 );
				tb.FukudashiXLCArrow = true;
				var td = new TalkData();

				td.fukidashi_type = FUKIDASHI_TYPE.XLARGE_C;
				td.text = "持っているモンスターがいっぱいです。\r\nモンスタートップでモンスターの数を減らすか\r\n持てる数を増やしましょう！";
				tb.AddTalkData(td);
				// FINISH has no case in Update, so the sequence waits here for the barrier tap.
				seq    = MONSTERFULL_TUT_SEQ.FINISH ;
			}
			break;

		case MONSTERFULL_TUT_SEQ.CLEAN :
			if( elapsed > 0.5f )
			{
				// DESTROY has no case, so later frames do nothing while the destroy completes.
				seq = MONSTERFULL_TUT_SEQ.DESTROY;
				EndTutorial();
			}
			break;
		}
	}

	public void EndTutorial()
	{
		if( GUITutorialManager.Instance == null )
		{
			Destroy( tutorialObject );
		}
		Destroy( this );
		GUIMain.ReqScreen( "UIMonsterTop", true );
	}
}
