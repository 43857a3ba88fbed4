/*
 * Plays a stone-break effect in three states. First a light-ball child travels on a bowed path
 * from BallStartPos to BallEndPos. Then the ball is hidden and the sparkle children are shown.
 * After SparkleWarmTime the fire appears while the whole object falls and stretches vertically.
 * Start resets all state and finds the four children by name, so they must exist under this
 * transform.
 */
using UnityEngine;

public class StoneBreak : MonoBehaviour {

	public Vector3 BallStartPos = new Vector3 (1.0f, 0.5f, -1.0f);
	public Vector3 BallEndPos = new Vector3 (0, 0.1f, -1.0f);

	private Vector3 toBallVec = Vector3.zero;
	private Vector3 ballPerp;
	private Vector3 curBalPos = Vector3.zero;
	private float curBallSpeed = 0;
	private float ballMoveDist = 0;
	private float ballTotalDist = 0;
	private Transform BallTransform;
	public float BallMoveSpeed = 5;
	public float BallMoveAccel = 0.1f;
	private Transform Fire;
	private Transform Sparkels;
	private Transform SparkelsExplode;
	public float EndY = -20; 
	public float StartY = 0;
	public float dropSpeed = -2.0f;
	public float dropAccel = 0.2f;
	public float EndYScale = 0.8f;
	public float StartYScale = 0.0f;
	public float SparkleWarmTime = 0.3f;
	
	private bool isWarm = false;
	private float curY = 0.0f;
	private float curSpeed = 0;
	private float elap = 0;
	private BREAK_EFFECT_STATE state;

	// Use this for initialization
	void Start () {
		gameObject.transform.position = new Vector3(0.0f, 0.0f, -1.0f);
		gameObject.transform.localScale = new Vector3(1,1,0);
		curY = StartY;
		state = BREAK_EFFECT_STATE.INIT;
		elap = 0;
		toBallVec = BallEndPos-BallStartPos;
		ballTotalDist = toBallVec.magnitude;
		ballMoveDist = 0;
		toBallVec.Normalize();
		ballPerp = -Vector3.up;
		// ballPerp becomes (0.9, -1, 0) normalised, the direction along which the ball's path is
		// bowed.
		ballPerp.x = 0.9f;
		ballPerp.Normalize();
		curBalPos = BallStartPos;
		curBallSpeed = 0;
		BallTransform = transform.FindChild ("LightBall");
		Fire = transform.FindChild ("Fire");
		Sparkels = transform.FindChild ("Sparkels");
		SparkelsExplode = transform.FindChild ("SparkelsExplode");
		Sparkels.gameObject.SetActive(false);
		SparkelsExplode.gameObject.SetActive(false);
		Fire.localScale = new Vector3(1,0,0);
	}
	
	// Update is called once per frame
	void Update () {
		float delta = Time.deltaTime;
		if(delta <= 0)
		{
			// A zero or negative frame time is replaced by a 500 fps step, so motion and timers
			// keep advancing.
			delta = 0.002f; //500fps
		}
		elap += delta;

		switch (state){
		case BREAK_EFFECT_STATE.INIT:
			state = BREAK_EFFECT_STATE.LIGHTBALL_MOVE;
			elap = 0;
			break;
		case BREAK_EFFECT_STATE.LIGHTBALL_MOVE:
			// Acceleration is added per frame, not per second, so the time to reach BallMoveSpeed
			// depends on the frame rate.
			curBallSpeed += BallMoveAccel;
			if(curBallSpeed > BallMoveSpeed)
			{
				curBallSpeed = BallMoveSpeed;
			}
			float moveDist = curBallSpeed * delta;
			ballMoveDist += moveDist;
			// The bow is sin of the fraction travelled times π. At the halfway point sin(π/2) = 1,
			// so the ball sits 0.2 along -ballPerp off the straight line, and the offset is 0 at
			// both ends.
			curBalPos = BallStartPos + (toBallVec * ballMoveDist) - ((ballPerp * 0.2f) * Mathf.Sin(ballMoveDist / ballTotalDist * 3.1415926f));
			BallTransform.localPosition = curBalPos;
			if(ballMoveDist >= ballTotalDist)
			{
				state = BREAK_EFFECT_STATE.DROP_DOWN;
				elap = 0;
				BallTransform.gameObject.SetActive(false);
				Sparkels.gameObject.SetActive(true);
				SparkelsExplode.gameObject.SetActive(true);
				gameObject.transform.localScale = new Vector3(1.5f,StartYScale,0);
			}
			break;
		case BREAK_EFFECT_STATE.DROP_DOWN:
			if(isWarm == false)
			{
				// elap was zeroed on entering DROP_DOWN, so the fire appears SparkleWarmTime
				// seconds after the ball arrives.
				if(elap >= SparkleWarmTime)
				{
					isWarm = true;
					Fire.localScale = new Vector3(1,1,0);
				}
			}
			else
			{
				// curSpeed starts at 0 and falls by dropAccel each frame until it reaches
				// dropSpeed, then stays clamped there.
				if(curSpeed > dropSpeed)
				{
					curSpeed -= dropAccel;
				}
				else
				{
					curSpeed = dropSpeed;
				}
				curY += (curSpeed * delta);
				gameObject.transform.position = new Vector3(0.0f, curY, -1);
				// With StartY = 0 and EndY = -20, curY/EndY runs from 0 to 1 as the object falls,
				// so the y scale grows from StartYScale to EndYScale. Lerp clamps it past that
				// point, and DROP_DOWN has no later state.
				gameObject.transform.localScale = new Vector3(1.5f, Mathf.Lerp(StartYScale, EndYScale, curY/EndY), 0);
			}
			break;
		}
	}
}
