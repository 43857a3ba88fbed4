/*
 * Plays a flare effect. animStart activates the object, scales the axis to 1.5 over 2 s with
 * iTween, and starts two independent state machines in Update. The fade machine fades in, holds
 * for 0.5 s, fades out and then deactivates the object. The rotate machine turns the axis from
 * zAngle up to 60 degrees.
 */
using System;
using UnityEngine;

public class FlareController : MonoBehaviour {

    
    [SerializeField]
    private UIWidget uiWidget;
    
    [SerializeField]
    private GameObject flare01Axis;

    // フェード時間の待機時間
    private float waitTime;

    public enum _STATE_FADE
    {
        _NONE = -1,
        _FADEIN,
        _FADE_WAIT,
        _FADEOUT,
        _END,
    };
    public _STATE_FADE stateFade;
    
    public enum _STATE_ROTATE
    {
        _NONE = -1,
        _ROTATE,
        _END,
    };
    public _STATE_ROTATE stateRotate;

    [SerializeField]
    private int fadeSpeed = 2;
    public int FadeSpeed {
        get { return fadeSpeed; }
        set { fadeSpeed = value; }
    }
    
    private float zAngle = -40.0f;
    [SerializeField]
    private float rotateSpeed = 1.5f;

    [SerializeField]
    private float delay;
    public float Delay {
        get { return delay; }
        set { delay = value; }
    }
    
    private float delayCount ;
    
    // 終了時に呼ばれる関数
    System.Action<int> returnCallBack;
    
	// Use this for initialization
	void Awake () {
	    stateFade   = _STATE_FADE._NONE;
	    stateRotate = _STATE_ROTATE._NONE;
	}
	
	// Update is called once per frame
	void Update () {
        switch( stateFade )
        {
	    case _STATE_FADE._FADEIN:
	        // Example with fadeSpeed 2: the fade-in runs at 3 per second (about 0.33 s) and the
	        // fade-out at 2 per second (0.5 s).
	        uiWidget.alpha += Time.deltaTime * (fadeSpeed + 1);
	        if( uiWidget.alpha >= 1.0f )
	        {
    	        // waitTime is counted down at the end of Update, so the hold lasts about 0.5 s.
    	        waitTime = 0.5f;
	            stateFade = _STATE_FADE._FADE_WAIT;
	            uiWidget.alpha = 1.0f;
	        }
	        break;
	        
	    case _STATE_FADE._FADE_WAIT:
	        //フェード時間の待機
	        if( waitTime <= 0.0f )
	        {
    	        stateFade = _STATE_FADE._FADEOUT;
	        }
	        break;
	        
	        



	    case _STATE_FADE._FADEOUT:
	        uiWidget.alpha -= Time.deltaTime * fadeSpeed;
	        if( uiWidget.alpha <= 0.0f )
	        {
	            stateFade = _STATE_FADE._END;
	            uiWidget.alpha = 0.0f;
       	        // With the default speeds, the fade finishes at about 1.3 s, before the rotation
       	        // reaches 60 (about 3.3 s). Deactivation stops Update, so the turn ends there.
       	        this.gameObject.SetActive( false );
	        }
	        break;
	    }

	    switch( stateRotate )
	    {
	    case _STATE_ROTATE._ROTATE:
	        // 20 × 1.5 = 30 degrees per second, so going from -40 to 60 takes about 3.3 s. zAngle
	        // is set only where it is declared; animStart does not reset it.
	        zAngle += 20 * Time.deltaTime * rotateSpeed;
	        if( zAngle > 60 )
	        {
	            zAngle = 60;
                stateRotate = _STATE_ROTATE._END;
	        }
	        
	        flare01Axis.transform.rotation = Quaternion.Euler(0f, 0f, zAngle);
	        break;
	    }
	    // The countdown stops once it goes below zero, so waitTime ends slightly negative.
	    if( waitTime >= 0.0f ) waitTime -= Time.deltaTime;
	}
	
	public void animStart( System.Action<int> _action = null ){
	    // A null argument keeps the previously stored callback.
	    if( _action != null ) returnCallBack = _action;

        this.gameObject.SetActive( true );

	    iTween.ScaleTo( flare01Axis, iTween.Hash( "x", 1.5f, "y", 1.5f, "time", 2.0f, "islocal", true, "easetype", iTween.EaseType.linear));
	    
	    uiWidget.alpha = 0.0f;
	    stateFade = _STATE_FADE._FADEIN;
	    stateRotate = _STATE_ROTATE._ROTATE;
	}
}
