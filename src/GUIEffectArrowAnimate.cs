/*
 * Moves a sprite back and forth from its starting local position in one of eight directions and
 * fades its alpha between two values, but only while Running is true.
 */
using UnityEngine;

public class GUIEffectArrowAnimate : MonoBehaviour {
	
	public int dir;
	public float animDist = 1f;
	public float animTime = 0.3f;
	public float startAlpha = 1f;
	public float endAlpha = 1f;
	
	protected Vector3 startP;
	protected Vector3 endP;
	protected exSprite sprcomp;
	protected Color bcol;
	
	protected bool _running = false;
	public bool Running {
		get { return _running; }
		set {
			_running = value;
			// Turning Running on captures the current position again as the start, so an object
			// moved while stopped animates from its new place.
			if (_running) {
				Init();
			}
		}
	}
	
	protected float elap = 0;
	private int animdir = 1;
	private float spd = 1f;
	
	void Start () {
		_running = false;
		Init();
	}
	
	public virtual void Init () {
		startP = transform.localPosition;
		// 0 to 3 mean left, right, up and down. 4 to 7 are the diagonals up-left, up-right,
		// down-left and down-right, each animDist along both axes. Other values leave endP
		// unchanged.
		switch(dir){
		case 0:
			endP = startP + Vector3.left*animDist;
			break;
		case 1:
			endP = startP + Vector3.right*animDist;
			break;
		case 2:
			endP = startP + Vector3.up*animDist;
			break;
		case 3:
			endP = startP + Vector3.down*animDist;
			break;
		case 4:
			endP = startP - Vector3.right*animDist + Vector3.up*animDist;
			break;
		case 5:
			endP = startP + Vector3.right*animDist + Vector3.up*animDist;
			break;
		case 6:
			endP = startP - Vector3.right*animDist - Vector3.up*animDist;
			break;
		case 7:
			endP = startP + Vector3.right*animDist - Vector3.up*animDist;
			break;
		}
		sprcomp = gameObject.GetComponent< exSprite >();
		bcol = sprcomp.color;
	}
	
	void Update () {
		doUpdate ();
	}
	
	public virtual void doUpdate () {
		if (Running) {
			elap += Time.deltaTime * spd;
			float a = Mathf.Clamp( elap/animTime, 0, 1);
			if(animdir == 1){
				transform.localPosition = Vector3.Slerp( startP, endP, a);
			}else{
				transform.localPosition = Vector3.Slerp( endP, startP, a);
			}
			
			if(sprcomp != null){
				bcol.a = Mathf.Lerp( startAlpha, endAlpha, a);
				sprcomp.color = bcol;
			}
			
			// A leg ends when elap reaches animTime, and the return leg runs four times faster.
			// For example, animTime 0.3 gives 0.3 s out and 0.075 s back.
			if (elap >= animTime) {
				elap = 0;
				if(animdir > 0) { animdir = -1; spd = 4f; }else{ animdir = 1; spd = 1; }
			}
		}
	}
}
