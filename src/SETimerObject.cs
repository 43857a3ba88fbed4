/*
 * Plays _SeType once, _Delay seconds of real time after each enable. Disabling the object before
 * that sets _Target to -1, which cancels the pending sound.
 */
using UnityEngine;

public class SETimerObject : MonoBehaviour
{
	public GameSoundManager._SOUND_SE _SeType = GameSoundManager._SOUND_SE._COMBO_STEPUP1;
	public float _Delay	= 0.5f;
	private	float _Target	= 0.0f;
	private	float _Timer	= 0.0f;

	public void OnEnable ()
	{
		_Target	= _Delay;
		_Timer	= Time.realtimeSinceStartup;
	}

	public void OnDisable()
	{
		_Target	= -1.0f;
	}
	
	public void Update ()
	{
		if(_Target < 0.0f)
			return;

		if((Time.realtimeSinceStartup - _Timer) > _Target)
		{
			_Target	= -1.0f;
			GameSoundManager.Instance.playSE(_SeType, false, false, 3);
		}
	}
}
