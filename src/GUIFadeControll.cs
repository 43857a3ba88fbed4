/*
 * Callers fill the static request fields, and FadeWhite or FadeBlack then loads the fade object.
 * Its Awake copies every request into instance fields and restores the defaults, so each fade
 * keeps its own settings. Update runs phase 0 (fade in, then wait), calls Load, runs phase 1 (fade
 * out), and ends in phase 2.
 */
using System;
using UnityEngine;

/// <summary>
/// 画面全体の白 / 黒のフェード ("Effect/FADE_W" / "Effect/FADE_B")。読み込まれると fadeIn 秒で
/// maxAlpha まで覆い、wait 秒おいてから SetLoadInfo で頼まれた切り替え (部品の読み込み、画面の
/// 切り替え、シーンの読み込み、コールバック) を行い、fadeOut 秒で消えて FadeEndCallBack を呼び、
/// 自分を破棄する。頼みはフェード一回ごとに使い切る。
/// </summary>
public class GUIFadeControll : MonoBehaviour
{
	public static Action<int> FadeEndCallBack;

	/// <summary>
	/// These are pending requests for the next fade object; Awake empties them.
	/// </summary>
	private static GameObject loadParent = null;
	private static string loadGUI = string.Empty;
	private static string loadScreen = string.Empty;
	private static string loadScene = string.Empty;
	private static Action<int> loadAction = null;

	/// <summary>
	/// Defaults restored after each fade: 0.3 s in, 0.01 s wait, 0.3 s out, full opacity.
	/// </summary>
	private static float fadeInTime = 0.3f;
	private static float waitTime = 0.01f;
	private static float fadeOutTime = 0.3f;
	private static float maxAlpha = 1.0f;

	private float inTime;
	private float wait;
	private float outTime;
	private float alpha;
	private float elapsed = 0f;
	private int phase = 0;
	private Action<int> action;
	private Action<int> endCallBack;
	private GameObject parent;
	private string gui;
	private string screen;
	private string scene;

	/// <summary>
	/// 覆い終わった時に parent の下へ部品 guiName を読み、画面 screenName に切り替え、シーン sceneName を読む
	/// (空のものはしない)。
	/// </summary>
	public static void SetLoadInfo(GameObject parent, string guiName, string screenName, string sceneName)
	{
		loadParent = parent;
		loadGUI = guiName ?? string.Empty;
		loadScreen = screenName ?? string.Empty;
		loadScene = sceneName ?? string.Empty;
	}

	/// <summary>
	/// 覆い終わった時に act(0) を呼ぶ。
	/// </summary>
	public static void SetLoadInfo(Action<int> act)
	{
		loadAction = act;
	}

	/// <summary>
	/// 覆う時間、覆ったまま待つ時間、消える時間、覆う時の不透明度。
	/// </summary>
	public static void SetFadeInfo(float fadeIn, float wait, float fadeOut, float alpha)
	{
		fadeInTime = fadeIn;
		waitTime = wait;
		fadeOutTime = fadeOut;
		maxAlpha = alpha;
	}

	public static void FadeWhite()
	{
		GUIManager.LoadCommonGUI("Effect/FADE_W");
	}

	public static void FadeBlack()
	{
		GUIManager.LoadCommonGUI("Effect/FADE_B");
	}

	private void Awake()
	{
		// 頼みをこのフェードに移し、次のフェードのために空ける。
		inTime = fadeInTime;
		wait = waitTime;
		outTime = fadeOutTime;
		alpha = maxAlpha;
		parent = loadParent;
		gui = loadGUI;
		screen = loadScreen;
		scene = loadScene;
		action = loadAction;
		// The end callback is taken as well, so a FadeEndCallBack set after this fade has woken
		// belongs to the next fade.
		endCallBack = FadeEndCallBack;
		loadParent = null;
		loadGUI = string.Empty;
		loadScreen = string.Empty;
		loadScene = string.Empty;
		loadAction = null;
		FadeEndCallBack = null;
		fadeInTime = 0.3f;
		waitTime = 0.01f;
		fadeOutTime = 0.3f;
		maxAlpha = 1.0f;
		// Starting fully transparent lets the cover build up from zero on the first Update.
		Util.ChangeAlpha(gameObject, 0f, true);
	}

	private void Update()
	{
		elapsed += Time.deltaTime;
		switch (phase) {
		case 0:
			Util.ChangeAlpha(gameObject, inTime > 0f ? alpha * Mathf.Clamp01(elapsed / inTime) : alpha, true);
			// With the defaults, the cover reaches full opacity at 0.3 s and Load runs at 0.31 s.
			if (elapsed >= inTime + wait) {
				Load();
				elapsed = 0f;
				phase = 1;
			}
			break;
		case 1:
			Util.ChangeAlpha(gameObject, outTime > 0f ? alpha * (1f - Mathf.Clamp01(elapsed / outTime)) : 0f, true);
			// Phase 2 matches no case, so any Update that runs before destruction does nothing.
			if (elapsed >= outTime) {
				phase = 2;
				if (endCallBack != null) {
					endCallBack(0);
				}
				Destroy(gameObject);
			}
			break;
		}
	}

	private void Load()
	{
		// The steps run in this order: GUI part, screen request, scene load, then the action. Each
		// empty or null step is skipped.
		if (!string.IsNullOrEmpty(gui)) {
			GUIManager.LoadCommonGUI(gui, parent);
		}
		if (!string.IsNullOrEmpty(screen)) {
			GUIMain.ReqScreen(screen, false);
		}
		if (!string.IsNullOrEmpty(scene)) {
			GUIMain.LoadScene(scene);
		}
		if (action != null) {
			action(0);
		}
	}
}
