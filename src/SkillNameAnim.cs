/*
 * Shows a skill name after a pause. start() hides the child, doubles the scale and arms a 1.15 s
 * wait. Update then shows the child and scales the object back to 1×1 over 0.15 s.
 */
using UnityEngine;

public class SkillNameAnim : MonoBehaviour {
    public enum _ANIM_STEP{
        _NONE = 0,
        _WAIT,
        _ANIM1,
        _END,
    };

    private _ANIM_STEP  animStep;
    [SerializeField]
    private GameObject
    child;
    public GameObject Child { get { return child; } set { child = value; } }

    private float       waitTime = 1.15f;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    // _NONE and _END match no case, so nothing happens before start() is called or after the
	    // scale-down has been issued.
	    switch(animStep)
        {
            case _ANIM_STEP._WAIT:
                if (waitTime <= 0.0f)
                    animStep = _ANIM_STEP._ANIM1;
                break;

            case _ANIM_STEP._ANIM1:
                child.SetActive(true);
                iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
                animStep = _ANIM_STEP._END;
                break;
        }

        // The countdown runs in every state and stops at zero, but only _WAIT reads it.
        if (waitTime > 0.0f)
            waitTime -= Time.deltaTime;
        else
            waitTime = 0.0f;
	}

    public void start()
    {
        child.SetActive(false);
        waitTime = 1.15f;
        animStep = _ANIM_STEP._WAIT;
        gameObject.transform.localScale = new Vector3(2, 2, 1);
    }
}
