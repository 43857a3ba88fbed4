/*
 * After a delay measured in real time, which ignores timeScale, this sets enabled on every
 * Renderer in this object and its children, inactive ones included. A negative _Target means no
 * change is pending. A time of zero or less applies the change at once.
 */
using UnityEngine;

public class RendererEnableObject : MonoBehaviour
{
	private float	_OldTime	= 0.0f;
	private bool	_Active		= false;
	private float	_Target		= -1.0f;

	public void TimeActive(float time, bool active)
	{
		_OldTime	= Time.realtimeSinceStartup;
		_Active		= active;
		_Target		= time;

		if(_Target <= 0.0f)
			EnableChange();
	}

	public void Update()
	{
		if(_Target < 0.0f)
			return;

		if((Time.realtimeSinceStartup - _OldTime) > _Target)
		{
			EnableChange();
		}
	}

	private void EnableChange()
	{
		_Target			= -1.0f;
		Renderer[] ary	= this.gameObject.GetComponentsInChildren<Renderer>(true);

		for(int i = 0; i < ary.Length; ++i)
		{
			ary[i].enabled	= _Active;
		}
	}
}
