/*
 * Runs a world-select screen that tracks EasyTouch touches and keeps three list objects turned
 * toward the camera. Each Update first points monsterTopList1 to 3 at the camera, then moves the
 * sequence from _INIT to _WORLD_SELECT on its first frame, and ends with touchPosInit, which
 * clears per-frame positions and times the current hold. Handlers attached in OnEnable and removed
 * in OnDisable and OnDestroy record start, drag and end points in world coordinates. In
 * _WORLD_SELECT a release turns the start-to-end offset into deltaX and deltaY scaled by 30 and
 * sets the planet to its rotation state, while drag events reset those deltas to zero.
 */
using UnityEngine;

public class MonsterTopMain2 : MonoBehaviour {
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
	/// Only the _INIT case changes it, so from the second Update on it stays at _WORLD_SELECT.
	/// </summary>
	private _SEQ_WORLD mSeq;
	[SerializeField]
	private float Speed = 0.01f;
	
	Ray ray;
	RaycastHit hit;
	
	public Camera camera;
	[SerializeField] GameObject earthObj;
	float deltaX=0,deltaY=0;
	bool tapFlg=false;
	
	Vector2 touchStart = new Vector2(0f, 0f);
	Vector2 touchEnd = new Vector2(0f, 0f);
	Vector2 touchDown = new Vector2(0f, 0f);
	Vector2 lastTouchDown = new Vector2(0f, 0f);
	
	float flickTime=0.0f;
	float tapReleaseTime=0.0f;
	Planet planet;

	[SerializeField] GameObject monsterTopList1;
	[SerializeField] GameObject monsterTopList2;
	[SerializeField] GameObject monsterTopList3;
	
	float mXangle=0.0f;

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
		// Needs camera and all three list objects assigned; they turn every frame whatever the
		// sequence state.
		monsterTopList1.transform.LookAt(camera.transform);
		monsterTopList2.transform.LookAt(camera.transform);
		monsterTopList3.transform.LookAt(camera.transform);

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
		// rightward or "Next Map" leftward, e.g. x from 9 to 3 gives X = 6 and "Next Map".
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
		// touchStart is kept while held and zeroed every frame after release; flickTime grows only
		// while held.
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
		// Setting tapFlg keeps touchStart from being cleared until release.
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
		if( gesture.touchCount == 1 &&
		   mSeq == _SEQ_WORLD._WORLD_SELECT){
		}
	}
	
	void On_TouchUp(Gesture gesture){
		Vector3 pos = gesture.GetTouchToWordlPoint(5,false);
		touchEnd.x = pos.x;
		touchEnd.y = pos.y;
		tapFlg = false;
		
		if( mSeq == _SEQ_WORLD._WORLD_SELECT ){
			// Both branches give (touchEnd − touchStart) × 30, e.g. y from 2 to 1.5 gives -15; an
			// unchanged coordinate keeps the previous delta.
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
