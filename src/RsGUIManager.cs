/*
 * Loads NGUI screens, dialogs and parts from Resources and puts them under the scene's UIRoot.
 * When no prefab exists, it makes a blank object that carries a component type found by name.
 * Screens are cached by name and only one is shown at a time. Dialogs form a stack in the dialogs
 * list, with each close callback in callbacks, and the top one is hidden or shown again as others
 * open and close. One barrier per BARRIER_TYPE is made on first use. All state is static, and
 * Unity objects destroyed elsewhere compare equal to null, so the lists are cleared of null
 * entries before use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// NGUI で作られた画面とダイアログ (マルチプレイなど) の管理。Resources の UI/Screen/名前、
/// UI/Dialog/名前、UI/名前 から読んで NGUI の UIRoot の下に置く。
/// ダイアログは積み重ね、切り替えて開いたダイアログは BackDialog で前のダイアログに戻る。
/// ダイアログが開いている間はダイアログ用のバリアを出す。
/// </summary>
public static class RsGUIManager
{
	private const string SCREEN_PATH = "UI/Screen/";
	private const string DIALOG_PATH = "UI/Dialog/";
	private const string UI_PATH = "UI/";

	private static Dictionary<string, UIScreen> screens = new Dictionary<string, UIScreen>();
	private static UIScreen currentScreen = null;
	private static List<UIDialog> dialogs = new List<UIDialog>();
	private static Dictionary<UIDialog, Action<int>> callbacks = new Dictionary<UIDialog, Action<int>>();
	private static Dictionary<UIBarrier.BARRIER_TYPE, UIBarrier> barriers = new Dictionary<UIBarrier.BARRIER_TYPE, UIBarrier>();

	private static Transform Root
	{
		get {
			// Looked up on every access; with no UIRoot it returns null, and Create then leaves
			// the object at the scene root.
			UIRoot root = (UIRoot)UnityEngine.Object.FindObjectOfType(typeof(UIRoot));
			return root != null ? root.transform : null;
		}
	}

	private static GameObject Create(string path, Transform parent)
	{
		// The object name is the last path segment, e.g. "UI/Dialog/UIFoo" gives "UIFoo", and it
		// is also the type name looked up when no prefab exists.
		string name = path.Substring(path.LastIndexOf('/') + 1);
		GameObject prefab = Resources.Load(path, typeof(GameObject)) as GameObject;
		GameObject go;
		if (prefab != null) {
			go = UnityEngine.Object.Instantiate(prefab) as GameObject;
		} else {
			// (the prefab UIMultiPlayNumberInputDialog holds UIMultiplayNumberInputDialog: its class is named in another letter case)
			Type type = typeof(RsGUIManager).Assembly.GetType(name, false, true);
			// a dialog with no class of its own (UIMultiPlayRoomDialog, which holds a UIMultiRoomDialog) stands as a blank UIDialog,
			// a part with none (Multiplay/UIMultiPlayPlayerRecruit) as a blank part
			if (type == null && path.StartsWith(DIALOG_PATH)) type = typeof(UIDialog);
			// By this point a dialog path always has a type, so only parts that are neither
			// screens nor dialogs become blank objects with no component; a screen without a
			// Component type is an error.
			if (type == null && !path.StartsWith(SCREEN_PATH)) {
				go = BlankPrefab.Create(name, null);
			} else if (type == null || !typeof(Component).IsAssignableFrom(type)) {
				Debug.LogError("RsGUIManager: not found " + path);
				return null;
			} else {
				go = BlankPrefab.Create(name, type);
			}
		}
		go.name = name;
		// Assigning transform.parent keeps world values, so local position and scale are saved and
		// put back to keep the prefab's own layout.
		if (parent != null) {
			Vector3 pos = go.transform.localPosition;
			Vector3 scale = go.transform.localScale;
			go.transform.parent = parent;
			go.transform.localPosition = pos;
			go.transform.localScale = scale;
		}
		return go;
	}

	#region UI
	/// <summary>
	/// UI の部品を読んで parent の下に置く。
	/// </summary>
	public static GameObject CreateUI(string name, GameObject parent)
	{
		// A null parent means the UIRoot.
		return Create(UI_PATH + name, parent != null ? parent.transform : Root);
	}

	public static T CreateUI<T>(string name, GameObject parent) where T : Component
	{
		GameObject go = CreateUI(name, parent);
		return go != null ? go.GetComponent<T>() : null;
	}
	#endregion

	#region 画面
	/// <summary>
	/// 今の画面を隠して name の画面を出す。closeDialogs なら開いているダイアログを閉じ、
	/// hideBarrier なら画面用のバリアを外す。
	/// </summary>
	public static void ReqScreen(string name, bool _anim = false, bool closeDialogs = false, bool hideBarrier = false)
	{
		if (closeDialogs) {
			RemoveDialogAll(false);
		}
		UIScreen screen;
		// A cached screen whose object was destroyed compares equal to null and is built again.
		if (!screens.TryGetValue(name, out screen) || screen == null) {
			GameObject go = Create(SCREEN_PATH + name, Root);
			screen = go != null ? go.GetComponent<UIScreen>() : null;
			if (screen == null) {
				// On failure nothing changes and the current screen stays shown.
				return;
			}
			screens[name] = screen;
		}
		// Asking for the screen that is already current shows it again without hiding it.
		if (currentScreen != null && currentScreen != screen) {
			currentScreen.Hide(_anim);
		}
		currentScreen = screen;
		screen.Show(_anim);
		if (hideBarrier) {
			ReqBarrierHide(_anim, UIBarrier.BARRIER_TYPE.Screen);
		}
	}
	#endregion

	#region ダイアログ
	public static UIDialog ReqDialog(string name, bool switchBack = true, Action<int> callback = null)
	{
		return ReqDialog<UIDialog>(name, switchBack, callback);
	}

	/// <summary>
	/// ダイアログを開く。switchBack なら今のダイアログを隠して積み、BackDialog で戻れるようにする。
	/// 閉じると押されたボタンの値で callback を呼ぶ。
	/// </summary>
	public static T ReqDialog<T>(string name, bool switchBack = true, Action<int> callback = null) where T : UIDialog
	{
		// Removes dialogs destroyed elsewhere so that top below is a live object.
		dialogs.RemoveAll(x => x == null);
		GameObject go = Create(DIALOG_PATH + name, Root);
		T dialog = go != null ? go.GetComponent<T>() : null;
		if (dialog == null) {
			return null;
		}
		UIDialog top = dialogs.Count > 0 ? dialogs[dialogs.Count - 1] : null;
		// the connecting indicator (UIConnectingDialog, a communication dialog that must make no move) stands over
		// the dialog below it, which it neither hides nor shows again: the room select's OnShown asks for the list once
		if (switchBack && top != null && !(dialog is UIConnectingDialog)) {
			// The covered dialog is only hidden, not closed, so its callbackOnHidden is cleared
			// before hiding it.
			top.callbackOnHidden = null;
			top.Hide(true);
		}
		dialogs.Add(dialog);
		// The callback is kept per dialog, null included, until RemoveDialog passes it on.
		callbacks[dialog] = callback;
		ReqBarrierShow(true, UIBarrier.BARRIER_TYPE.Dialog);
		dialog.Show(true);
		return dialog;
	}

	/// <summary>
	/// ダイアログを閉じる。switchBack なら下に積まれたダイアログをまた出す。
	/// </summary>
	public static void RemoveDialog(UIDialog dialog, bool switchBack = false)
	{
		// A dialog not in the stack (already closed, or never opened here) is ignored, so closing
		// it a second time does nothing.
		if (dialog == null || !dialogs.Remove(dialog)) {
			return;
		}
		Action<int> callback;
		callbacks.TryGetValue(dialog, out callback);
		callbacks.Remove(dialog);
		// Destroying the object and calling the user callback both wait until the hide is done,
		// and the value given to callbackOnHidden goes to callback.
		dialog.callbackOnHidden = (int value) => {
			UnityEngine.Object.Destroy(dialog.gameObject);
			if (callback != null) {
				callback(value);
			}
		};
		dialog.Hide(true);
		dialogs.RemoveAll(x => x == null);
		// Only the new top is shown again; closing a UIConnectingDialog never shows the dialog
		// below, because ReqDialog never hid it.
		if (switchBack && dialogs.Count > 0 && !(dialog is UIConnectingDialog)) {
			dialogs[dialogs.Count - 1].Show(true);
		}
		if (dialogs.Count == 0) {
			ReqBarrierHide(true, UIBarrier.BARRIER_TYPE.Dialog);
		}
	}

	/// <summary>
	/// 開いているダイアログをすべて閉じる。
	/// </summary>
	public static void RemoveDialogAll(bool switchBack = false)
	{
		// Loops over a copy because RemoveDialog takes entries out of dialogs.
		foreach (UIDialog dialog in dialogs.ToArray()) {
			RemoveDialog(dialog, false);
		}
	}

	/// <summary>
	/// 一番上のダイアログを閉じて、前のダイアログに戻る。
	/// </summary>
	public static void BackDialog(bool _anim = true)
	{
		dialogs.RemoveAll(x => x == null);
		if (dialogs.Count > 0) {
			RemoveDialog(dialogs[dialogs.Count - 1], true);
		}
	}

	public static bool IsDialogOpened(string name)
	{
		foreach (UIDialog dialog in dialogs) {
			// Compares the GameObject name, which Create set to the last path segment.
			if (dialog != null && dialog.name == name) {
				return true;
			}
		}
		return false;
	}
	#endregion

	#region バリア
	private static UIBarrier Barrier(UIBarrier.BARRIER_TYPE type)
	{
		UIBarrier barrier;
		// One barrier is cached per type, and a destroyed one is made again.
		if (barriers.TryGetValue(type, out barrier) && barrier != null) {
			return barrier;
		}
		GameObject go = Create(UI_PATH + "UIBarrier", Root);
		barrier = go != null ? go.GetComponent<UIBarrier>() : null;
		if (barrier != null) {
			barrier.BarrierType = type;
			barrier.SetBarrier("UIBarrier_" + type, type == UIBarrier.BARRIER_TYPE.Dialog ? UIBase.PanelSortOrder.DialogBarrier : UIBase.PanelSortOrder.ScreenBarrier);
			barriers[type] = barrier;
		}
		return barrier;
	}

	/// <summary>
	/// 後ろへのタッチを止めるバリアを出す。
	/// </summary>
	public static void ReqBarrierShow(bool _anim = false, UIBarrier.BARRIER_TYPE type = UIBarrier.BARRIER_TYPE.Dialog)
	{
		UIBarrier barrier = Barrier(type);
		if (barrier != null) {
			barrier.Show();
		}
	}

	public static void ReqBarrierHide(bool _anim = false, UIBarrier.BARRIER_TYPE type = UIBarrier.BARRIER_TYPE.Dialog)
	{
		UIBarrier barrier;
		// Hiding never creates a barrier and acts only on an active one.
		if (barriers.TryGetValue(type, out barrier) && barrier != null && barrier.gameObject.activeSelf) {
			barrier.Hide();
		}
	}
	#endregion
}
