/*
 * Plays the first-clear cutscene: the camera slides forward while shaking, the seal lights come on
 * and turn blue as the camera nears them, then an unlock sprite animation plays and a white fade
 * swaps in the ClearDaySealedGod scene. Awake finds the camera, the twelve lights and the unlock
 * sprite by child name and zeroes the lights, and Start queues the camera tweens. The first Update
 * plays those tweens, and later Updates run the lights and the unlock countdown. The tween
 * callbacks set camMoveEnd, which switches on every light, stops the shake and starts the
 * countdown. Two static flags report progress to ClearDaySealedGod, which also writes IsFinished.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 24日初回クリア演出ForAndroid
/// </summary>
public class ClearDaySealed : MonoBehaviour {

	// カメラY揺らぎGO
	private 		GameObject		goCAM_Y;
	/// <summary>
	/// Tween runner on the CAM_Y parent that carries only the vertical shake, so it does not fight
	/// the camera's forward move.
	/// </summary>
	private			iTweenEx		twCAM_Y;
	
	// カメラGO
	private 		GameObject		goCamera;
	/// <summary>
	/// Tween runner on the camera child that carries the forward z move set up in Start.
	/// </summary>
	private 		iTweenEx		twCamera;
	
	/// <summary>
	/// Camera local y read in Start; the shake moves CAM_Y to this value minus 0.05, then plus
	/// 0.05.
	/// </summary>
	private float localY;

	/// <summary>
	/// Set by EndFade when the white fade ends and read by ClearDaySealedGod to start its sprite;
	/// being static, it outlives this object, so Awake resets it.
	/// </summary>
	public static bool IsFinishedFade = false;
	/// <summary>
	/// Never set in this class beyond the Awake reset; ClearDaySealedGod sets it when its sprite
	/// animation finishes.
	/// </summary>
	public static bool IsFinished = false;

	// 結界解放
	private	GameObject goUnLock;
	/// <summary>
	/// Unlock sprite; Update starts the fade once its AnimFrame reaches 48, and nothing in Update
	/// runs for the unlock if it was not found.
	/// </summary>
	private	SsSprite ssUnLock;
	
	// ライトGOArray
	private			List<GameObject>	goPL0_R;
	/// <summary>
	/// Three point lights per side of each seal, filled by index from children named
	/// PL0_L0..PL1_R2.
	/// </summary>
	private			List<GameObject>	goPL0_L;
	private			List<GameObject>	goPL1_R;
	private			List<GameObject>	goPL1_L;
	
	// ライトスイッチArray
	private			List<bool>	swPL0_R;
	/// <summary>
	/// Per-light on switches; once set they are never cleared, so a light keeps brightening until
	/// it is capped.
	/// </summary>
	private			List<bool>	swPL0_L;
	private			List<bool>	swPL1_R;
	private			List<bool>	swPL1_L;
	
	// カメラ移動完了フラグ
	private bool camMoveEnd = false;
	
	// 最初のShow()を制御
	private bool isShowed = false;
	
	/// <summary>
	/// Frames counted after the camera move ends; the unlock object is shown when it reaches 60.
	/// </summary>
	private int unLockTime = 0;
	private bool isFadeCalled = false;
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake ()
	{
		
		// Statics keep their values between runs, so both are cleared before this cutscene starts.
		IsFinishedFade = false;
		IsFinished = false;
		
		goPL0_R 	= new List<GameObject>();
		goPL0_L 	= new List<GameObject>();
		goPL1_R 	= new List<GameObject>();
		goPL1_L 	= new List<GameObject>();
		
		swPL0_R 	= new List<bool>();
		swPL0_L 	= new List<bool>();
		swPL1_R 	= new List<bool>();
		swPL1_L 	= new List<bool>();
		
		// Fills each list with three slots so that the name matching below can assign by index.
		for (int i = 0; i < 3; i++) {
			GameObject go = new GameObject();
			goPL0_R.Add(go);
			goPL0_L.Add(go);
			goPL1_R.Add(go);
			goPL1_L.Add(go);
			
			swPL0_R.Add(false);
			swPL0_L.Add(false);
			swPL1_R.Add(false);
			swPL1_L.Add(false);
		}
		
		// GOの初期化
		foreach(Transform Tag in transform) {
			
			if (Tag.name == "SHIFT_ROOT") {
				foreach(Transform t_L0 in Tag) {
					if (t_L0.name == "CAM_Y") 
					{	
						goCAM_Y = t_L0.gameObject;
						twCAM_Y = goCAM_Y.GetComponent<iTweenEx>();
						
						foreach(Transform t_L1 in t_L0) {
							if (t_L1.name == "Camera") 
							{	
								goCamera	= t_L1.gameObject;
								twCamera	= goCamera.GetComponent<iTweenEx>();
							}
						}
					}
					
					if (t_L0.name == "BG3D_ROOT") 
					{
						foreach(Transform t_L1 in t_L0) {
							if (t_L1.name == "sealed0") 
							{	
								foreach(Transform t_L2 in t_L1) {
									
									if (t_L2.name == "PL0_L0") // sealed0 L
									{
										goPL0_L[0] = t_L2.gameObject;
									}
									if (t_L2.name == "PL0_L1")
									{
										goPL0_L[1] = t_L2.gameObject;
									}
									if (t_L2.name == "PL0_L2")
									{
										goPL0_L[2] = t_L2.gameObject;
									}
									
									if (t_L2.name == "PL0_R0") // sealed0 R
									{
										goPL0_R[0] = t_L2.gameObject;
									}
									if (t_L2.name == "PL0_R1")
									{
										goPL0_R[1] = t_L2.gameObject;
									}
									if (t_L2.name == "PL0_R2")
									{
										goPL0_R[2] = t_L2.gameObject;
									}
								}
							}
							if (t_L1.name == "sealed1") 
							{		
								foreach(Transform t_L2 in t_L1) {

									if (t_L2.name == "PL1_L0") // sealed1 L
									{
										goPL1_L[0] = t_L2.gameObject;
									}
									if (t_L2.name == "PL1_L1")
									{
										goPL1_L[1] = t_L2.gameObject;
									}
									if (t_L2.name == "PL1_L2")
									{
										goPL1_L[2] = t_L2.gameObject;
									}
									
									if (t_L2.name == "PL1_R0") // sealed1 R
									{
										goPL1_R[0] = t_L2.gameObject;
									}
									if (t_L2.name == "PL1_R1")
									{
										goPL1_R[1] = t_L2.gameObject;
									}
									if (t_L2.name == "PL1_R2")
									{
										goPL1_R[2] = t_L2.gameObject;
									}
								}
							}
						}// sealed0 & sealed1
						
					}// BG3D_ROOT
					
					// Runs once for each child of SHIFT_ROOT, so the lights start dark whatever
					// order the children come in.
					for (int i = 0; i < 3; i++) {
						goPL0_R[i].light.intensity = 0.0f;
						goPL0_L[i].light.intensity = 0.0f;
						goPL1_R[i].light.intensity = 0.0f;
						goPL1_L[i].light.intensity = 0.0f;
					}
				}// read about Tag.name == "SHIFT_ROOT"
			}
			
			if (Tag.name == "SS_SHFT_ROOT") {
				foreach(Transform t_L1 in Tag) {
					if (t_L1.name == "Unlock") 
					{	
						goUnLock = t_L1.gameObject;
						if (goUnLock != null)
						{
							// Kept hidden until 60 frames after the camera stops.
							goUnLock.SetActive(false);
							foreach(Transform t_L2 in t_L1) {
								if (t_L2.name == "SS")
								{
									ssUnLock = t_L2.gameObject.GetComponent<SsSprite>();
								}
							}
						}
					}
				}
			}
		}
	}
	
	////////////////////////////////////////////////////////////////////////////
	// Method
	
	/// <summary>
	/// Changes the color to blue.
	/// </summary>
	/// <param name="go">Go.</param>
	void ChangeColorToBlue(GameObject go)
	{
		// Each call lowers red and green by 0.01, with a floor of 1 - 0.01 × 36 = 0.64; a white
		// light reaches (0.64, 0.64, 1) after 36 calls, and blue is never changed.
		float r_ = 0.01f;
		float g_ = 0.01f;
		float count_ = 36.0f;
		
		if (go.light != null)
		{
			Color c_ = go.light.color;
			
			// red
			c_.r -= r_;
			if (c_.r < (1.0f - r_ * count_))
			{
				c_.r = (1.0f - r_ * count_);
			}
			
			// green
			c_.g -= g_;
			if (c_.g < (1.0f - g_ * count_))
			{
				c_.g = (1.0f - g_ * count_);
			}
			
			go.light.color = c_;
		}
	}

	/// <summary>
	/// Updates the light.
	/// </summary>
	void UpdateLight ()
	{
		// camera z
		float cameraPosZ = goCamera.transform.position.z;
		
		for (int i = 0; i < 3; i++) {
			// PL z
			float plPosZ_R0 = goPL0_R[i].transform.position.z;
			float plPosZ_L0 = goPL0_L[i].transform.position.z;
			float plPosZ_R1 = goPL1_R[i].transform.position.z;
			float plPosZ_L1 = goPL1_L[i].transform.position.z;
			
			// A light switches on once its z drops below camera z + 36: with the light at 50 and
			// the camera at 0, 50 - 36 = 14 stays off; with the camera at 20, 50 - 56 = -6 turns
			// it on.
			float defaultDist = 36.0f;
			plPosZ_R0 -= (cameraPosZ + defaultDist);
			plPosZ_L0 -= (cameraPosZ + defaultDist);
			plPosZ_R1 -= (cameraPosZ + defaultDist);
			plPosZ_L1 -= (cameraPosZ + defaultDist);
			
			// [0] sealed0 R
			if (plPosZ_R0 < 0.0f || camMoveEnd == true)
			{ 
				swPL0_R[i] = true; 
			}
			
			// [0] sealed0 L
			if (plPosZ_L0 < 0.0f || camMoveEnd == true) 
			{ 
				swPL0_L[i] = true; 
			}
			
			// [1] sealed1 R
			if (plPosZ_R1 < 0.0f || camMoveEnd == true) 
			{ 
				swPL1_R[i] = true; 
			}
			
			// [1] sealed1 L
			if (plPosZ_L1 < 0.0f || camMoveEnd == true) 
			{ 
				swPL1_L[i] = true; 
			}
			
			// sealed0 R
			if (swPL0_R[i] == true) 
			{
				// Adds 0.05 each frame up to 4.0, so a light goes from 0 to full in 80 frames.
				goPL0_R[i].light.intensity += 0.05f;
				if (goPL0_R[i].light.intensity > 4.0f) 
				{
					goPL0_R[i].light.intensity = 4.0f;
				}
			}
			
			// sealed0 L
			if (swPL0_L[i] == true) 
			{
				goPL0_L[i].light.intensity += 0.05f;
				if (goPL0_L[i].light.intensity > 4.0f) 
				{
					goPL0_L[i].light.intensity = 4.0f;
				}
			}
			
			// sealed1 R
			if (swPL1_R[i] == true) 
			{
				goPL1_R[i].light.intensity += 0.05f;
				if (goPL1_R[i].light.intensity > 4.0f) 
				{
					goPL1_R[i].light.intensity = 4.0f;
				}
			}
			
			// sealed1 L
			if (swPL1_L[i] == true) 
			{
				goPL1_L[i].light.intensity += 0.05f;
				if (goPL1_L[i].light.intensity > 4.0f) 
				{
					goPL1_L[i].light.intensity = 4.0f;
				}
			}
		}
		
		// image color in blue
		for (int i = 0; i < 3; i++) {
			
			// sealed0 R
			if (goPL0_R[i].light.intensity >= 0.0f) 
			{
				// Runs every frame for each light with non-negative intensity, so the colour
				// reaches its floor 36 frames after the cutscene starts.
				ChangeColorToBlue(goPL0_R[i]);
			}
			
			// sealed0 L
			if (goPL0_L[i].light.intensity >= 0.0f) 
			{
				ChangeColorToBlue(goPL0_L[i]);
			}
			
			// sealed1 R
			if (goPL1_R[i].light.intensity >= 0.0f) 
			{
				ChangeColorToBlue(goPL1_R[i]);
			}
			
			// sealed1 L
			if (goPL1_L[i].light.intensity >= 0.0f) 
			{
				ChangeColorToBlue(goPL1_L[i]);
			}
		}
	}
	
	private void Start ()
	{
		// カメラ移動
		twCamera.Clear();
		// Moves the camera 28 units forward in local z over 2.6 s; when it finishes,
		// CamMoveEndCallBack sets camMoveEnd.
		twCamera.Add(iTween.Hash("z", goCamera.transform.localPosition.z + 28.0f,"time",2.6,"easeType","linear"),iTweenEx.iTweenType.MoveTo);
		twCamera.CallBack = CamMoveEndCallBack;
		
		// カメラ揺らし
		localY = goCamera.transform.localPosition.y;
		twCAM_Y.Clear();
		// First shake leg: down 0.05 over 0.4 s; its callback starts the faster upward leg.
		twCAM_Y.Add(iTween.Hash("y",localY - 0.05,"time",0.4,"easeType","linear"),iTweenEx.iTweenType.MoveTo);
		twCAM_Y.CallBack = CamMoveYCallBackP;
	}
	
	private void CamMoveEndCallBack(GameObject go)
	{
		// Turns on every light, stops the shake loop and starts the unlock frame count.
		camMoveEnd = true;
	}

	private void CamMoveYCallBackP(GameObject go)
	{
		// Ends the shake loop once the camera has arrived.
		if (camMoveEnd == true)
		{
			return;
		}
		twCAM_Y.Clear();
		// Upward leg of 0.12 s; CamMoveYCallBackM then queues the slower downward leg, so the two
		// callbacks alternate until camMoveEnd.
		twCAM_Y.Add(iTween.Hash("y",localY + 0.05,"time",0.12,"easeType","linear"),iTweenEx.iTweenType.MoveTo);
		twCAM_Y.CallBack = CamMoveYCallBackM;
		twCAM_Y.Play(goCAM_Y);	
	}
	
	private void CamMoveYCallBackM(GameObject go)
	{
		if (camMoveEnd == true)
		{
			return;
		}
		twCAM_Y.Clear();
		twCAM_Y.Add(iTween.Hash("y",localY - 0.05,"time",0.4,"easeType","linear"),iTweenEx.iTweenType.MoveTo);
		twCAM_Y.CallBack = CamMoveYCallBackP;
		twCAM_Y.Play(goCAM_Y);
	}
	
	private void Update ()
	{
		if (isShowed == false)
		{
			// Plays the tweens on the first Update, after Start has queued them.
			Show();
			isShowed = true;
		}
		
		// ライトをUpdate
		UpdateLight();
		
		// 結界解放Lock,Limitで
		if (ssUnLock != null)
		{
			if (camMoveEnd == true)
			{
				// The counter keeps rising after 60, so the unlock is shown and its sound played
				// only once.
				if (++unLockTime == 60)
				{
					goUnLock.SetActive(true);
					GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_TEMPLE_RELEASE_ANIME6,false,false,3);
					
				}
			}
		
			// isFadeCalled keeps the fade from starting again on later frames while AnimFrame
			// stays at or above 48.
			if (ssUnLock.AnimFrame >= 48.0f && isFadeCalled == false)
			{
				// フェードアウト
				GUIFadeControll.SetLoadInfo(SwichObject);
				// SwichObject is the load callback and EndFade the end callback for this white
				// fade.
				GUIFadeControll.SetFadeInfo(0.9f,0.01f,0.2f,1.0f);
				GUIFadeControll.FadeEndCallBack = EndFade;
				GUIFadeControll.FadeWhite();
				isFadeCalled = true;
			}
		}
	}
	
	/// <summary>
	/// Swiches the object.
	/// </summary>
	/// <param name="idx">Index.</param>
	private void SwichObject (int idx)
	{		
		// Loads the next cutscene under the same parent and then destroys this object; the static
		// flags stay for that scene to read.
		GUIManager.LoadCommonGUI("Stage/ClearDaySealedGod" ,transform.parent.gameObject);
		GameObject.Destroy(gameObject);
	}
	
	/// <summary>
	/// アニメ終了
	/// </summary>
	/// <param name="idx">Index.</param>
	private void EndFade (int idx)
	{
		// Lets ClearDaySealedGod start its sprite once the white fade has ended.
		IsFinishedFade = true;
	}
	
	private void OnDestroy ()
	{
	}

	/// <summary>
	/// 表示
	/// </summary>
	private void Show ()
	{
		// カメラ移動
		twCamera.Play(goCamera);	
		// カメラ揺らし
		twCAM_Y.Play(goCAM_Y);
	}
}
