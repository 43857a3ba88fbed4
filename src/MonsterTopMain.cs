/*
 * Drives a world-select screen by turning EasyTouch events into touch positions and a tilt of the
 * earth object. Handlers attached in OnEnable and removed in OnDisable and OnDestroy write
 * touchStart, touchDown and touchEnd in world coordinates. Update moves the sequence from _INIT to
 * _WORLD_SELECT on its first frame and ends every frame with touchPosInit, which clears the
 * per-frame positions and times the current hold. In _WORLD_SELECT each drag event tilts the earth
 * around X within a clamped range and shows or hides party icons by that angle. A release turns
 * the start-to-end offset into deltaX and deltaY.
 */
using UnityEngine;

public class MonsterTopMain : MonoBehaviour {
	/// <summary>
	/// 画面シーケンス番号
	/// </summary>
	public enum _SEQ_WORLD{
		_INIT,
		_WORLD_SELECT,
		_WORLD_DETAIL,
		_STAGE_SELECT,
		_STAGE_DETAIL,
		_END
	}

	public enum _ANIM_STEP{
		_STEP_1,
		_STEP_2,
		_STEP_3,
		_STEP_4,
		_STEP_5,
		_STEP_MAX
	}

	private const float _PANEL_MAX_X_POSITION = 0.0f;
	private const float _PANEL_MIN_X_POSITION= 0.0f;
	private const float _PANEL_MAX_Y_POSITION = 0.0f;
	private const float _PANEL_MIN_Y_POSITION= 0.0f;
	private const float _MOVE_VALUE = 1.0f;

	private const float _FLICK_TIME_LIMIT = 1.0f;
	private const float _FLICK_MOVEX = 5.0f;
	private const float _FLICK_MOVEY = 5.0f;

	
	public const string _FANCTION_NAME = "stageButton";
	
	/// <summary>
	/// Starts at _INIT in Start; only the _INIT case changes it, so after the first Update it stays
	/// at _WORLD_SELECT, the one state in which the touch handlers act.
	/// </summary>
	private _SEQ_WORLD mSeq;
	/// <summary>
	/// Scales drag into tilt: with 0.01, a 50-unit vertical drag changes mXangle by 50 × 0.01 × 10
	/// = 5.
	/// </summary>
	[SerializeField]
	private float Speed = 0.01f;
		
	Ray ray;
	RaycastHit hit;
	
	public Camera camera;
	[SerializeField] GameObject earthObj;
	/// <summary>
	/// Signed release offset times 30, set in On_TouchUp and reset to zero by each drag event in
	/// world select.
	/// </summary>
	float deltaX=0,deltaY=0;
	bool tapFlg=false;
	
	Vector2 touchStart = new Vector2(0f, 0f);
	Vector2 touchEnd = new Vector2(0f, 0f);
	Vector2 touchDown = new Vector2(0f, 0f);
	Vector2 lastTouchDown = new Vector2(0f, 0f);
	
	/// <summary>
	/// Seconds the current touch has been held: reset in On_TouchStart, advanced in touchPosInit
	/// only while tapFlg is set, and left at its last value after release.
	/// </summary>
	float flickTime=0.0f;
	float tapReleaseTime=0.0f;
	Planet planet;
	/// <summary>
	/// Accumulated tilt, kept between -100 and 0 and added to 300 for the earth's X euler angle, so
	/// the earth tilts between 300 and 200 degrees.
	/// </summary>
	float mXangle=0.0f;
	[SerializeField] GameObject PartyEditIcon3;
	[SerializeField] GameObject monsterBookObj;
	[SerializeField] GameObject skillObj;

	/// <summary>
	/// Elements must be non-null and carry an Animation component, since planetRotation activates
	/// them and plays a clip on them.
	/// </summary>
	[SerializeField] GameObject [] party1 = new GameObject[3];
	[SerializeField] GameObject [] party2 = new GameObject[3];
	[SerializeField] GameObject [] party3 = new GameObject[3];
	[SerializeField] GameObject [] party4 = new GameObject[3];


	// Use this for initialization
	void Awake () 
	{
	}
	
	// Use this for initialization
	void Start () 
	{
		planet = new Planet(earthObj, Planet._PLANET_STATE._NONE);
		mSeq = _SEQ_WORLD._INIT;
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch( mSeq ){
			case _SEQ_WORLD._INIT: 
			{
				mSeq = _SEQ_WORLD._WORLD_SELECT;
				break;
			}
			//ワールド　セレクト
			//------------------------------------------------------------------
			case _SEQ_WORLD._WORLD_SELECT: seqWorldSelect();				break;
			//------------------------------------------------------------------
			//ワールド　詳細
			case _SEQ_WORLD._WORLD_DETAIL: 									break;
			//ステージ　セレクト
			case _SEQ_WORLD._STAGE_SELECT: 									break;
			//ステージ　詳細
			case _SEQ_WORLD._STAGE_DETAIL: 									break;
			//終了
			case _SEQ_WORLD._END: 											break;
		}
		// Runs after the sequence step, so touchDown and touchEnd hold a value for at most one
		// Update.
		touchPosInit();
	}
	
	/// <summary>
	/// ワールド　セレクト シーケンス
	/// </summary>
	private void seqWorldSelect()
	{
	}
	
	/// <summary>
	/// スライドジャッジ
	/// </summary>
	private void flickJudge()
	{

		// A flick needs both endpoints accepted by Util.vec2PosJudge, a hold of at most one second
		// and a vertical move of at most 5; a horizontal move of 5 or more then logs "Back Map"
		// rightward or "Next Map" leftward, e.g. x from 2 to 8 gives X = 6 and "Back Map".
		if(Util.vec2PosJudge(touchStart) 
			&& Util.vec2PosJudge(touchEnd)
			&& flickTime <= _FLICK_TIME_LIMIT ){
			if(Util.getMoveY(touchStart, touchEnd) <= _FLICK_MOVEY){
				float X = 0;
				if(touchStart.x < touchEnd.x){
					X = touchEnd.x - touchStart.x;
					if(X >= _FLICK_MOVEX){
						Debug.Log ("Back Map");
					}
				} else if(touchStart.x > touchEnd.x){
					X = touchStart.x - touchEnd.x;
					if(X >= _FLICK_MOVEX){
						Debug.Log ("Next Map");
					}
				}
			}
		}
	}
	
	private void touchPosInit() {
		// touchStart survives only while a touch is held; once released it is zeroed every frame.
		if (tapFlg) {
		    flickTime += Time.deltaTime;
			tapReleaseTime = 0.0f;
		} else {
			tapReleaseTime += Time.deltaTime;
			touchStart.x = 0f;
			touchStart.y = 0f;
		}

		// Keeps this frame's drag position before touchDown is cleared.
		lastTouchDown = touchDown;
		touchDown.x = 0f;
		touchDown.y = 0f;
		touchEnd.x = 0f;
		touchEnd.y = 0f;
	}

	private void setDelegate()
	{
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_TouchUp += On_TouchUp;
	}
	
	private void deleteDelegate()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;
	}
	
	/// <summary>
	/// Removing a delegate that is not attached has no effect, so the removal in both OnDisable and
	/// OnDestroy is harmless.
	/// </summary>
	void OnEnable(){
		setDelegate();
	}
	
	void OnDisable(){
		deleteDelegate();
	}
	
	void OnDestroy(){
		deleteDelegate();
	}
	
	void On_TouchStart(Gesture gesture){
		Vector3 pos = gesture.GetTouchToWordlPoint(5,false);
		touchStart.x = pos.x;
		touchStart.y = pos.y;
		// Setting tapFlg keeps touchStart from being cleared in touchPosInit until release.
		tapFlg = true;
		flickTime = 0f;
	}
	void On_TouchDown(Gesture gesture){
		Vector3 pos = gesture.GetTouchToWordlPoint(5,false);
		touchDown.x = pos.x;
		touchDown.y = pos.y;
		
		if( mSeq == _SEQ_WORLD._WORLD_SELECT ){
			deltaX=0;
			deltaY=0;
			planetRotation(gesture);
		}
	}
	
	private void planetRotation(Gesture gesture)
	{
		float Yangle=0.0f;
		float Xangle=0.0f;
		// Only single-finger drags tilt the earth.
		if( gesture.touchCount == 1 &&
			 mSeq == _SEQ_WORLD._WORLD_SELECT){
			// The clamps below keep mXangle in this range, so this check holds after every update.
			if (mXangle >= -100.0f && 0.0f >= mXangle
				)
			{
				float move_x = gesture.deltaPosition.y * Speed * 10;
				float move_y = -gesture.deltaPosition.x * Speed * 10;
				float move_z = 0;

				mXangle += move_x;
				if(mXangle < -100.0f){
					mXangle = -100.0f;
				}
				if(mXangle > 0.0f) {
					mXangle = 0.0f;
				}
				UnityEngine.Debug.Log ("mXangle = " + mXangle);
				//-------------------------------------------------------------------------

				planet.EarthObj.transform.eulerAngles = new Vector3(300.0f + mXangle, 0.0f, 0.0f);
				// Each icon's threshold is 5 degrees past the previous one: with three per group,
				// party1 uses -5, -10, -15, party2 -25, -30, -35 and party3 -45, -50, -55. An icon
				// is shown, with its clip played, once the tilt reaches its threshold, and hidden
				// when the tilt moves back to or above it.
				float tmpAngle = -5.0f;
				for (int i = 0; i < party1.Length; i++) {
					if(mXangle <= tmpAngle && party1[i].activeSelf == false) {
						party1[i].SetActive(true);
						party1[i].animation.Play("New Animation");

					} else if(mXangle >= tmpAngle && party1[i].activeSelf == true) {
						party1[i].SetActive(false);
					}
					tmpAngle = tmpAngle + -5.0f;
				}

				tmpAngle = -25.0f;
				for (int i = 0; i < party2.Length; i++) {
					if(mXangle <= tmpAngle && party2[i].activeSelf == false) {
						party2[i].SetActive(true);
						party2[i].animation.Play("New Animation");

					} else if(mXangle >= tmpAngle && party2[i].activeSelf == true) {
						party2[i].SetActive(false);
					}
					tmpAngle = tmpAngle + -5.0f;
				}


				tmpAngle = -45.0f;
				for (int i = 0; i < party3.Length; i++) {
					if(mXangle <= tmpAngle && party3[i].activeSelf == false) {
						party3[i].SetActive(true);
						party3[i].animation.Play("New Animation");
						
					} else if(mXangle >= tmpAngle && party3[i].activeSelf == true) {
						party3[i].SetActive(false);
					}
					tmpAngle = tmpAngle + -5.0f;
				}
			}

		}
	}
	//=====================================================
	//角度修正
	//=====================================================
	private bool fixAngle(Vector3 angles){

		// Returns false when it snapped the earth: an X above 330 with Y and Z both 0, or both
		// 180, is set to exactly 330 keeping Y and Z; other angles return true untouched.
		bool angleUnchanged = true;
		if(angles.x > 330 && angles.y == 0 && angles.z == 0){
			Debug.Log ("0f true !!!!!!!!!!!!!!");
			angleUnchanged = false;
			planet.EarthObj.transform.eulerAngles = new Vector3(330.0f,0,0);
		}
		
		if(angles.x > 330 && angles.y == 180 && angles.z == 180){
			Debug.Log ("180f true !!!!!!!!!!!!!!");
			angleUnchanged = false;
			planet.EarthObj.transform.eulerAngles = new Vector3(330.0f,180f,180f);
		}

		return angleUnchanged;
	}
	
	void On_TouchUp(Gesture gesture){
		Vector3 pos = gesture.GetTouchToWordlPoint(5,false);
		touchEnd.x = pos.x;
		touchEnd.y = pos.y;
		tapFlg = false;
		
		if( mSeq == _SEQ_WORLD._WORLD_SELECT ){
			// Both branches give (touchEnd − touchStart) × 30, e.g. x from 1 to 3 gives 60 and
			// from 3 to 1 gives -60; an unchanged coordinate keeps the previous delta, zero after
			// any drag.
			if(touchStart.x < touchEnd.x){
				deltaX = ((touchEnd.x - touchStart.x)*30);
			} else if(touchStart.x > touchEnd.x){
				deltaX = -((touchStart.x - touchEnd.x)*30);
			}
			if(touchStart.y < touchEnd.y){
				deltaY = (touchEnd.y - touchStart.y)*30;
			} else if(touchStart.y > touchEnd.y){
				deltaY = -((touchStart.y - touchEnd.y)*30);
			}
			planet.State = Planet._PLANET_STATE._ROTATION;
			Debug.Log ("deltaX = " + deltaX);
			Debug.Log ("deltaY = " + deltaY);
		}
	}
}
