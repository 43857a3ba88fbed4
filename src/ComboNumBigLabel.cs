/*
 * Fades a combo-number label out after fadeOutStart, then hides it and restores full alpha for the
 * next use.
 */
using UnityEngine;

public class ComboNumBigLabel : MonoBehaviour {

    [SerializeField]
    private UILabel uiLabel;

    public enum _STATE{
        _NOMAL,
        _FADEOUT,
    };
    public _STATE state = _STATE._NOMAL;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	    switch( state ){
    	case _STATE._NOMAL:

    	    break;

    	case _STATE._FADEOUT:
    	    //　だんだん透明に
    	    uiLabel.alpha -= Time.deltaTime * 3.0f;
    	    
    	    if( uiLabel.alpha <= 0.0f )
    	    {
        	    // Objectを非表示
        	    uiLabel.gameObject.SetActive(false);
        	    // Alpha is reset while hidden, so the label appears opaque next time it is
        	    // activated.
        	    uiLabel.alpha = 1.0f;
        	    
        	    state = _STATE._NOMAL;
    	    }
    	    break;
    	}
	}

	// フェードアウトを開始させるれ
    public void fadeOutStart()
    {
	    uiLabel.gameObject.SetActive(true);
	    uiLabel.alpha = 1.0f;
        state = _STATE._FADEOUT;
    }

}
