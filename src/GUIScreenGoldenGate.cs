/*
 * Runs the gold gate menu. On Awake it finds, anywhere under this screen, three gate buttons and a
 * lineup display. ShowGUI hides the face locator and loads a shared game view as a child. Pressing
 * a gate button hides those four objects and asks the view to start that game. BackToGate, reached
 * through the static instance, hides the game view and shows the four objects again. ShowGUI must
 * run before any button or BackToGate call, because viewGoldGate is only assigned there.
 */
using UnityEngine;

public class GUIScreenGoldenGate : GUIScreen
{
	public static GUIScreenGoldenGate instance;

	GUIViewGoldGate viewGoldGate;		// 金閣ゲートのGUIビュー

	exSprite BTN_CRASH = null;
	exSprite BTN_SPEED = null;
	exSprite BTN_LIMIT = null;
	exSprite DISP_LINEUP = null;

	protected override void Awake()
	{
		instance = this;
		base.Awake();

		foreach (Transform child in transform) {
			InitChild(child);
		}
	}

	/// <summary>
	/// Descendants are visited before the node itself. If names repeat, the last match in that
	/// order is kept.
	/// </summary>
	protected void InitChild(Transform child)
	{
		foreach (Transform grandChild in child) {
			InitChild(grandChild);
		}
		if (child.name == "crash")
		{
			BTN_CRASH = child.gameObject.GetComponent<exSprite>();
		}
		else if (child.name == "limit")
		{
			BTN_LIMIT = child.gameObject.GetComponent<exSprite>();
		}
		else if (child.name == "speed")
		{
			BTN_SPEED = child.gameObject.GetComponent<exSprite>();
		}
		else if (child.name == "lineup")
		{
			DISP_LINEUP = child.gameObject.GetComponent<exSprite>();
		}
	}

	public override void ShowGUI()
	{
		base.ShowGUI();

		GUIFaceIndicator.instance.HideLocator(false); // ロケーターを消去する
		
		// 金閣のゲームプレイ画面の読み込み
		GameObject prefab = GUIManager.LoadCommonGUI("GoldGate/ViewCommon", gameObject);
		viewGoldGate = prefab.GetComponent<GUIViewGoldGate>();

	}
	
	// ボタンを非表示にする。各ゲームのプレイ画面で表示されてはいけないので。
	private void HideTop(){
		// All four references are assumed to have been found in Awake; a missing one throws here.
		BTN_CRASH.gameObject.SetActive(false);
		BTN_LIMIT.gameObject.SetActive(false);
		BTN_SPEED.gameObject.SetActive(false);
		DISP_LINEUP.gameObject.SetActive(false);
	}
	// ボタンを表示する
	private void ShowTop(){
		BTN_CRASH.gameObject.SetActive(true);
		BTN_LIMIT.gameObject.SetActive(true);
		BTN_SPEED.gameObject.SetActive(true);
		DISP_LINEUP.gameObject.SetActive(true);
	}


	//ゲート画面に戻る
	public static void BackToGate()
	{
		// Relies on the last-awakened instance, set in Awake.
		instance._BackToGate();
	}

	public void _BackToGate()
	{
		viewGoldGate.HideGameGUI();
		ShowTop();
	}


	public override void HideGUI()
	{
		base.HideGUI();
	}

	/************************************/
	// ゲートのボタンのコールバック
	/************************************/
	public void ButtonCrashGate()
	{
		Debug.Log("ButtonCrashGate");
		HideTop();
		viewGoldGate.ShowGameUI( GoldGateGame.CRASH );
	}
	public void ButtonLimitGate()
	{
		Debug.Log("ButtonLimitGate");
		HideTop();
		viewGoldGate.ShowGameUI( GoldGateGame.LIMIT );
	}
	public void ButtonSpeedGate()
	{
		Debug.Log("ButtonSpeedGate");
		HideTop();
		viewGoldGate.ShowGameUI( GoldGateGame.SPEED );
	}
}
