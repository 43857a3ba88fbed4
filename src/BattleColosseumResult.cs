using UnityEngine;

public class BattleColosseumResult : MonoBehaviour
{
	private static BattleColosseumResult instance = null;

	//--------------------------------------------------------------------------------------------------

	public enum WINDOW_EFFECT_TYPE {
		POPUP,
		DROP,
		SLIDE_FR,
		SLIDE_FL,
	}

	//--------------------------------------------------------------------------------------------------

	/**
	 * output print log
	 */
	protected void _print( object _obj )
	{
		#if UNITY_EDITOR
		print( _obj );
		#endif
	}

	/**
	 * output print log for multiple parameter
	 */
	protected void _print( params object[] _objs )
	{
		#if UNITY_EDITOR
		foreach( object obj in _objs )
		{
			print( obj );
		}
		#endif
	}

	//--------------------------------------------------------------------------------------------------

	/**
	 * M[h
	 */
	protected virtual void Awake()
	{
		instance = this;
	}

	/**
	 * jo
	 */
	protected virtual void OnDestroy()
	{
		instance = null;

		deleteDelegate();
	}

	/**
	 * Load
	 */
	public static void Load( string guiName, Transform _parent = null )
	{
		Debug.Log("guiName:" + guiName);

		GameObject obj = (GameObject)Instantiate(Resources.Load("Quest/BattleColosseum/" + guiName, typeof(GameObject)));
		obj.name = guiName;

		if (_parent != null)
		{
			obj.transform.parent = _parent;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
		}

		obj.SetActive(true);
	}

	/**
	 * Result
	 */
	public static void ResultStart( Transform _parent = null )
	{
		if (instance == null)
		{
			Load("NGUIBattleColosseumResult_Win", _parent);
		}
	}

	//--------------------------------------------------------------------------------------------------

	/**
	 * CxAbvEfJnijQA(@powerd by NGUI)
	 */

	protected virtual void OnEnable()
	{
		setDelegate();
	}

	protected virtual void OnDisable()
	{
		deleteDelegate();
	}

	protected virtual void OnTappedScreen( Gesture gesture )
	{}

	//--------------------------------------------------------------------------------------------------

	/**
	 * CxgpXJnijQAcZbg(@powerd by NGUI)
	 */
	private void setDelegate()
	{
		EasyTouch.On_TouchStart += OnTappedScreen;
	}

	private void deleteDelegate()
	{
		EasyTouch.On_TouchStart -= OnTappedScreen;
	}

	//--------------------------------------------------------------------------------------------------

	/**
	 * g傫▏V
	 */
	public void WindowFadeinAnim( GameObject _gameobject, string _callbackName = "" )
	{
		_gameobject.transform.localScale = new Vector3( 0f, 0f, 1f );
		_gameobject.SetActive( true );

		iTween.ScaleTo( _gameobject, iTween.Hash( "x", 1f,
												  "y", 1f,
												  "time", 0.2f,
												  "islocal", true,
												  "easetype", iTween.EaseType.easeOutBack,
												  "onComplete", _callbackName,
												  "onCompleteTarget", gameObject ) );

	}

	/**
	 * k▏V
	 */
	public void WindowFadeOutAnim( GameObject _gameobject )
	{
		float intervalTime = 0.2f;

		_gameobject.SetActive( true );
		iTween.ScaleTo( _gameobject, iTween.Hash( "x", 0f,
												  "y", 0f,
												  "time", intervalTime,
												  "islocal", true,
												  "easetype", iTween.EaseType.linear ) );

		Destroy( _gameobject, intervalTime );
	}

	/**
	 * _[Cɂ㑤V
	 */
	public void WindowSlideinAnim( GameObject _gameobject, float _time = 0.5f, float _delay = 0f )
	{
		_gameobject.transform.localPosition = new Vector3( 640f, _gameobject.transform.localPosition.y, 0f );
		_gameobject.SetActive( true );

		iTween.MoveTo( _gameobject, iTween.Hash( "x", 0f,
												 "time", _time,
												 "delay", _delay,
												 "islocal", true,
												 "easetype", iTween.EaseType.easeOutBack ) );
	}

	/**
	 * _][Ɏ㑤V
	 */
	public void WindowSlideOutAnim( GameObject _gameobject, float _time = 0.2f )
	{
		iTween.MoveTo( _gameobject, iTween.Hash( "x", -640f,
												 "time", _time,
												 "islocal", true,
												 "easetype", iTween.EaseType.linear ) );
	}

	/**
	 * |bvAbvV
	 */
	public void WindowPopInAnim( GameObject _gameobject, float _time = 0.5f, float _delay = 0f )
	{
		_gameobject.transform.localPosition = new Vector3( 640f, _gameobject.transform.localPosition.y, 0f );
		_gameobject.SetActive( true );

		iTween.MoveTo( _gameobject, iTween.Hash( "x", 0f,
												 "time", _time,
												 "delay", _delay,
												 "islocal", true,
												 "easetype", iTween.EaseType.easeOutBack ) );
	}

	/**
	 * t[hAbvV
	 */
	public void ButtonFadeinAnim( GameObject _gameobject,　float _time = 0.2f, float _delay = 0 , string _callback = "", GameObject _callbackObject = null )
	{
		_gameobject.transform.localScale = new Vector3( 0f, 0f, 1f );
		_gameobject.SetActive( true );

		iTween.ScaleTo( _gameobject, iTween.Hash( "x", 1f,
												  "y", 1f,
												  "z", 1f,
												  "time", _time,
												  "delay", _delay,
												  "islocal", true,
												  "easetype", iTween.EaseType.easeOutBack,
												  "onComplete", _callback,
												  "onCompleteTarget", _callbackObject == null ? _gameobject : _callbackObject ) );
	}

	/**
	 * t[hAEgAbvV
	 */
	public void ButtonFadeOutAnim( GameObject _gameobject,　float _time = 0.2f, float _delay = 0 , string _callback = "", GameObject _callbackObject = null )
	{
		_gameobject.transform.localScale = new Vector3( 1f, 1f, 1f );

		iTween.ScaleTo( _gameobject, iTween.Hash( "x", 0f,
												  "y", 0f,
												  "z", 1f,
												  "time", _time,
												  "delay", _delay,
												  "islocal", true,
												  "easetype", iTween.EaseType.easeInBack,
												  "onComplete", _callback,
												  "onCompleteTarget", _callbackObject == null ? _gameobject : _callbackObject ) );
	}

	/**
	 * t[hAWbN
	 */
	private void BigToSmallAnim( GameObject _gameobject, float initScale = 2f, float _time = 0.2f, float _delay = 0 , string _callback = "", GameObject _callbackObject = null  )
	{
		_gameobject.SetActive(true);

		_gameobject.transform.localScale = new Vector3( initScale, initScale, 1f );

		iTween.ScaleTo( _gameobject, iTween.Hash( "x", 1f,
												  "y", 1f,
												  "z", 1f,
												  "time", _time,
												  "delay", _delay,
												  "islocal", true,
												  "easetype", iTween.EaseType.easeOutBack,
												  "onComplete", _callback,
												  "onCompleteTarget", _callbackObject == null ? _gameobject : _callbackObject ) );

	}

	protected void SetActiveButton( UIButton _btn, bool _flag, float _delay = 0f )
	{
		_btn.collider.enabled = false;
		if( _flag ) {
			ButtonFadeinAnim( _btn.gameObject, 0.2f, _delay, "OnActiveButton", _btn.gameObject );
		}
		else {
			ButtonFadeOutAnim( _btn.gameObject, 0.2f, _delay );
		}
	}

	public void WindowInAnim( GameObject _gameobject, WINDOW_EFFECT_TYPE _type = WINDOW_EFFECT_TYPE.POPUP, float _delay = 0f )
	{
		Transform t = _gameobject.transform;
		Vector3 targetscale = t.localScale;
		Vector3 targetpos = t.localPosition;

		switch( _type )
		{
		case WINDOW_EFFECT_TYPE.POPUP:
			t.localPosition = new Vector3( 0, targetpos.y, targetpos.z );
			t.localScale = new Vector3( 0.01f, 0.01f, 1f );
			iTween.ScaleTo( _gameobject, iTween.Hash( "x", 1, "y", 1, "time", 0.3f, "islocal", true, "easeType", "spring", "delay", _delay ) );
			break;
		case WINDOW_EFFECT_TYPE.DROP:
			t.localPosition = new Vector3( 0, targetpos.y, targetpos.z );
			t.localScale = new Vector3( 2, 2, 1 );
			iTween.ScaleTo( _gameobject, iTween.Hash( "x", 1, "y", 1, "time", 0.3f, "islocal", true, "easeType", "spring", "delay", _delay ) );
			break;
		case WINDOW_EFFECT_TYPE.SLIDE_FR:
			t.localPosition = new Vector3( 680, targetpos.y, targetpos.z );
			iTween.MoveTo( _gameobject, iTween.Hash( "x", 0, "y", targetpos.y, "time", 0.3f, "islocal", true, "easeType", "spring", "delay", _delay ) );
			break;
		case WINDOW_EFFECT_TYPE.SLIDE_FL:
			t.localPosition = new Vector3( -680, targetpos.y, targetpos.z );
			iTween.MoveTo( _gameobject, iTween.Hash( "x", 0, "y", targetpos.y, "time", 0.3f, "islocal", true, "easeType", "spring", "delay", _delay ) );
			break;
		}

		_gameobject.SetActive(true);
	}

}
