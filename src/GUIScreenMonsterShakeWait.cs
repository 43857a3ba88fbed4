/*
 * Polls for a shake-monster result on a timer. Update runs a small state machine that waits three
 * seconds, sends one API request, then idles until a callback arrives. On a SUCCESS status the
 * success callback opens the monster-get screen; otherwise both callbacks reset the timer and
 * resume polling.
 */
using UnityEngine;

public class GUIScreenMonsterShakeWait : GUIScreen
{
	public enum _SEQ_MONSTER_SHAKE_WAIT
	{
		_SEQ_MONSTER_SHAKE_WAIT_INIT = 0
		,_SEQ_MONSTER_SHAKE_WAIT_POLLING
		,_SEQ_MONSTER_SHAKE_WAIT_POLLING_CONNECT
		,_SEQ_MONSTER_SHAKE_WAIT_MONSTER_GET_INIT
		,_SEQ_MONSTER_SHAKE_WAIT_MONSTER_GET
	}
	public static GUIScreenMonsterShakeWait instance;
	/// <summary>
	/// A new screen starts at INIT (value 0), so the first Update clears the timer.
	/// </summary>
	_SEQ_MONSTER_SHAKE_WAIT m_seq;

	private const float	_POLLING_INTERVAL_TIME = 3.0f;
	float pollingInterval;
		
	protected override void Awake ()
	{
		instance = this;
		base.Awake ();
	}

	public override void ShowGUI ()
	{
		base.ShowGUI ();
	}
	
	public override void HideGUI()
	{	
		base.HideGUI();
	}
	// Update is called once per frame
	protected override void Update ()
	{
		base.Update ();
		switch( m_seq ){
		case _SEQ_MONSTER_SHAKE_WAIT._SEQ_MONSTER_SHAKE_WAIT_INIT:
			pollingInterval = 0f;
			m_seq = _SEQ_MONSTER_SHAKE_WAIT._SEQ_MONSTER_SHAKE_WAIT_POLLING;
			break;
		case _SEQ_MONSTER_SHAKE_WAIT._SEQ_MONSTER_SHAKE_WAIT_POLLING:
			pollingInterval += Time.deltaTime;
			if( pollingInterval >= _POLLING_INTERVAL_TIME ){
				// The callbacks are named here by string, so they must keep these method names.
				APIAgent.Instance.Access( APIAccessId.SHAKE_MONSTER_WAIT_RESULT, this, "connectSuccess", "connectError" );
				m_seq = _SEQ_MONSTER_SHAKE_WAIT._SEQ_MONSTER_SHAKE_WAIT_POLLING_CONNECT;
			}
			break;
		case _SEQ_MONSTER_SHAKE_WAIT._SEQ_MONSTER_SHAKE_WAIT_POLLING_CONNECT:
			// This state idles until connectSuccess or connectError resets m_seq, so no second
			// request goes out meanwhile.
			break;
		}
	}
	private void connectSuccess(){
		if( masterDataManager.Instance.shakeData.ShakeMonsterStatus == ShakeData.SHAKE_STATUS.SUCCESS ){
			GUIMain.ReqScreen("UIMonsterShakeGetMonster", true);
		}
		else {
			pollingInterval = 0f;
			m_seq = _SEQ_MONSTER_SHAKE_WAIT._SEQ_MONSTER_SHAKE_WAIT_POLLING;
		}
	}
	private void connectError(){
		pollingInterval = 0f;
		m_seq = _SEQ_MONSTER_SHAKE_WAIT._SEQ_MONSTER_SHAKE_WAIT_POLLING;
	}
}
