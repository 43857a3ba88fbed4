/*
 * Runs the second part of the cutscene, which ClearDaySealed loads. Awake records the live
 * instance and finds the liberation sprite, which stays hidden until ClearDaySealed.IsFinishedFade
 * is set. It then shows the sprite and plays a sound once. When the sprite animation finishes it
 * sets ClearDaySealed.IsFinished, and the static helpers let other code start a black fade or
 * destroy the scene.
 */
using UnityEngine;
using System;

/// <summary>
/// 24日初回クリア演出ForAndroid
/// </summary>
public class ClearDaySealedGod : MonoBehaviour {

	/// <summary>
	/// Last instance that ran Awake; OnDestroy sets it back to null.
	/// </summary>
	public static ClearDaySealedGod instatnce;

	// カメラY揺らぎGO
	private 		GameObject		goCAM_Y;
	private			iTweenEx		twCAM_Y;
	
	// カメラGO
	private 		GameObject		goCamera;
	private 		iTweenEx		twCamera;

	// 護符解放
	private	GameObject goGodLiberation;
	private	SsSprite ssGodLiberation;
	
	public static bool IsFinished = false;
	

	private bool startSS = false;
	
	// 最初のShow()を制御
	private bool isShowed = false;
	
	/// <summary>
	/// Destroies the day sealed god.
	/// </summary>
	public static void DestroyDaySealedGod() {
		if (instatnce != null) {
			GameObject.Destroy(instatnce.gameObject);
		}
	}
	
	/// <summary>
	/// Starts the fade.
	/// </summary>
	/// <param name="act">Act.</param>
	public static void StartFade(Action<int> act) {
		// act is called as the load callback of the black fade, and End marks IsFinished when the
		// fade finishes.
		GUIFadeControll.SetLoadInfo(act);
		GUIFadeControll.SetFadeInfo(0.2f,0.01f,0.2f,1.0f);
		GUIFadeControll.FadeEndCallBack = End;
		GUIFadeControll.FadeBlack();
	}

	/// <summary>
	/// アニメ終了
	/// </summary>
	/// <param name="idx">Index.</param>
	private static void End(int idx) {
		IsFinished = true;
	}

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake () {
		// Registers this object for DestroyDaySealedGod and clears the static flag left from an
		// earlier run.
		instatnce  = this;
		IsFinished = false;
		
		// GOの初期化
		foreach (Transform Tag in transform) {

			// カメラ移動&揺らし
			if (Tag.name == "SHIFT_ROOT") {
				foreach (Transform t_L0 in Tag) {

					if (t_L0.name == "CAM_Y") {
						goCAM_Y = t_L0.gameObject;
						twCAM_Y = goCAM_Y.GetComponent<iTweenEx>();

						foreach (Transform t_L1 in t_L0) {
							if (t_L1.name == "Camera") {
								goCamera = t_L1.gameObject;
								twCamera = goCamera.GetComponent<iTweenEx>();
							}
						}
					}
				}
			}
			
			if (Tag.name == "SS_SHFT_ROOT") {
				foreach (Transform t_L1 in Tag) {
					if (t_L1.name == "GodLiberation") {
						goGodLiberation = t_L1.gameObject;
						if (goGodLiberation != null) {
							goGodLiberation.SetActive(false);
							foreach (Transform t_L2 in t_L1) {
								if (t_L2.name == "SS") {
									ssGodLiberation = t_L2.gameObject.GetComponent<SsSprite>();
								}
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Starts the S.
	/// </summary>
	private void StartSSAnim () {
		// startSS keeps the activation and sound to one time even though Update calls this every
		// frame after the fade.
		if (goGodLiberation != null && startSS == false) {
			goGodLiberation.SetActive(true);
			startSS = true;
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_TEMPLE_RELEASE_ANIME7,false,false,3);
		}
	}
	
	private void Start () {
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update () {
		// 最初のShow()を制御
		if (isShowed == false) {
			Show();
			isShowed = true;
		}
		
		// フェードインしたタイミングでSSスタート
		if (ClearDaySealed.IsFinishedFade == true) {
			StartSSAnim();
		}
		
		// 月面ワープ
		if (ssGodLiberation != null) {
			// Checked every frame; setting the flag again after the first time has no further
			// effect.
			if (ssGodLiberation.IsAnimationFinished()) {
				ClearDaySealed.IsFinished = true;
			}
		}
	}
	
	private void OnDestroy () {
		instatnce = null;
	}

	/// <summary>
	/// 表示
	/// </summary>
	private void Show ()
	{
	}
}
