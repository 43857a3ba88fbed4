/*
 * Plays the quest-end tutorial script loaded from Resources, with the barrier raised to block
 * other input. The tutorial object is created before the base Awake and deleted after the base
 * OnDestroy. The script's "end" tag lowers the barrier and removes only this component. A missing
 * script logs a warning and removes the component at once.
 */
using UnityEngine;

/// <summary>
/// チュートリアルのクエストを終えてステージ選択に戻った時の案内。ステージ選択の画面に付けられ、
/// 案内のスクリプト (Resources の Tutorial/QuestEnd) を流し、"end" で外れる。付いている間、
/// ステージ選択は自分でダンジョンの一覧へ進まない。
/// </summary>
public class GUITutorialQuestEnd : GUITutorialScriptBase
{
	private const string SCRIPT_PATH = "Tutorial/QuestEnd";

	protected override void Awake()
	{
		// チュートリアルの台は base.Awake より前に要る。
		GUIMain.CreateTutorialObject();
		base.Awake();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		GUIMain.DeleteTutorialObject();
	}

	protected override void Start()
	{
		base.Start();
		TextAsset ta = Resources.Load(SCRIPT_PATH) as TextAsset;
		if (ta == null) {
			Debug.LogWarning("GUITutorialQuestEnd: no script " + SCRIPT_PATH);
			Destroy(this);
			return;
		}
		tb.BarrierActive = true;
		InitScript(ta.text);
		tb.StarcyAnimEnable = true;
		NextScript();
	}

	protected override bool ProcScript(SingleScript ss)
	{
		if (ss.tag == "end") {
			tb.BarrierActive = false;
			Destroy(this);
			return false;
		}
		return base.ProcScript(ss);
	}
}
