/*
 * Loads, registers and switches the GUI objects kept under this manager's transform. A name is
 * reduced to its part before the first '/'. That key is looked up in the registry, then among
 * active scene objects, and then built from a Resources prefab or from a class matched by name.
 * Showing a screen activates it and destroys other registered screens that are inactive by then.
 * Dialogs are kept as a stack, and the shared barrier stays up while any blocking dialog is open.
 * Every frame, Update rebuilds the per-owner collider table, drops destroyed pull-downs, and sends
 * each touch to the frontmost collider hit when the touch began.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GUI の管理。GUI カメラの "GUI" オブジェクトに付き、その下に画面・部品・ダイアログを置く。
/// 画面は Resources の Screen/名前、部品は CommonUI/パス、ダイアログは CommonDialog/名前 から読む。
/// 読んだ GUIBase は名前で登録し、表示・非表示・ダイアログ・タッチの振り分けをここで行う。
/// </summary>
public class GUIManager : Singleton<GUIManager>, GUIBaseNotification
{
	private const string SCREEN_PATH = "Screen/";
	private const string COMMON_PATH = "CommonUI/";
	private const string DIALOG_PATH = "CommonDialog/";
	private const string DIALOG_BARRIER = "CommonDialogBarrier";

	/// <summary>
	/// Keyed by Key(name); entries can hold destroyed objects, which Find treats as missing.
	/// </summary>
	private static Dictionary<string, GUIBase> guis = new Dictionary<string, GUIBase> ();
	private static GUIBase currentGUI = null;
	/// <summary>
	/// The last GUIScreen shown by ShowGUI; cleared only when HideGUI hides that same object.
	/// </summary>
	private static GUIBase showGUI = null;

	/// <summary>
	/// Open dialogs in the order they were opened; the last one is CurrentDialog, and destroyed
	/// entries are pruned lazily by the properties below.
	/// </summary>
	private static List<CommonDialog> dialogs = new List<CommonDialog> ();
	/// <summary>
	/// The dialogs opened with blockBg; FinishDialog hides the barrier once this list becomes
	/// empty.
	/// </summary>
	private static List<CommonDialog> barrierDialogs = new List<CommonDialog> ();
	private static List<TutorialDialog> tutorialDialogs = new List<TutorialDialog> ();
	private static List<GUIGuageBar> guageBars = new List<GUIGuageBar> ();
	private static List<GUICollider> colliders = new List<GUICollider> ();
	/// <summary>
	/// Maps a finger id to the collider that took its Began phase; Moved and Ended go to that same
	/// collider even after the finger has left it.
	/// </summary>
	private static Dictionary<int, GUICollider> touching = new Dictionary<int, GUICollider> ();

	/// <summary>
	/// GUI 名ごとの当たり判定。毎フレーム、各 GUICollider が属する GUI の名前で作り直す。
	/// </summary>
	public static Dictionary<string, LinkedList<ITouchEvent>> gUIColliders = new Dictionary<string, LinkedList<ITouchEvent>> ();

	public static Dictionary<int, PullDown> pullDowns = new Dictionary<int, PullDown> ();

	/// <summary>
	/// このフレームにどこかでタッチが始まった。
	/// </summary>
	public static bool someOneTouch { get; private set; }

	/// <summary>
	/// 最後に閉じたダイアログの戻り値。
	/// </summary>
	public static int dialogValue = 0;

	/// <summary>
	/// 開いているダイアログが無い時 true。
	/// </summary>
	public static bool finishDialog {
		get {
			// Unity's overloaded == makes destroyed dialogs compare equal to null, so dialogs that
			// were destroyed without closing stop counting here.
			dialogs.RemoveAll (x => x == null);
			return dialogs.Count == 0;
		}
	}

	public static CommonDialog CurrentDialog {
		get {
			dialogs.RemoveAll (x => x == null);
			return dialogs.Count > 0 ? dialogs [dialogs.Count - 1] : null;
		}
	}

	/// <summary>
	/// いま表示中の画面。
	/// </summary>
	public static GUIBase IsShowGUI {
		get {
			return showGUI;
		}
	}

	/// <summary>
	/// GUIItem で名前が見つからない時に返す空の項目。
	/// </summary>
	public GUIItem nullItem;

	private static Transform Root {
		get {
			return instance != null ? instance.transform : null;
		}
	}

	private void Awake ()
	{
		// A second GUIManager leaves the first one as instance.
		if (instance == null) {
			instance = this;
		}
	}

	#region 画面
	private static string Key (string name)
	{
		// Only the part before the first '/' names the GUI, so "UIShop/Tab" and "UIShop" share the
		// key "UIShop"; null maps to an empty key.
		return name == null ? string.Empty : name.Split ('/') [0];
	}

	/// <summary>
	/// 登録済みの GUI、無ければシーンに置かれた同名の GUI を探す。
	/// </summary>
	private static GUIBase Find (string name)
	{
		string key = Key (name);
		GUIBase gui;
		if (guis.TryGetValue (key, out gui) && gui != null) {
			return gui;
		}
		// GameObject.Find sees only active objects; a GUI found this way is cached so later
		// lookups skip the scene search.
		GameObject go = GameObject.Find (key);
		gui = go != null ? go.GetComponent<GUIBase> () : null;
		if (gui != null) {
			guis [key] = gui;
		}
		return gui;
	}

	/// <summary>
	/// 画面を読み込んで登録し、非表示で待たせる。読み込んだ画面が現在の GUI になる。
	/// </summary>
	public static void LoadGUI (string name)
	{
		GUIBase gui = Load (name, true);
		// Only screens become currentGUI; loading a dialog barrier or another GUIBase leaves it
		// unchanged.
		if (gui is GUIScreen) {
			currentGUI = gui;
		}
	}

	private static GUIBase Load (string name, bool report)
	{
		string key = Key (name);
		GUIBase gui = Find (key);
		if (gui != null) {
			return gui;
		}
		// 名前で出す一覧の後ろのバリア (起動シーンの ListViewDialogBarrier) は素のバリア
		Type blank = key.StartsWith ("UI") ? typeof(GUIScreen) : report && key.EndsWith ("DialogBarrier") ? typeof(GUIDialogBarrierBase) : null;
		GameObject go = CreateObject (SCREEN_PATH + key, key, typeof(GUIBase), Root, blank);
		if (go == null) {
			if (report) {
				Debug.LogError ("LoadGUI: no GUI " + key);
			}
			return null;
		}
		gui = go.GetComponent<GUIBase> ();
		if (gui == null) {
			// A prefab without any GUIBase gets a GUIScreen added, so it can still be registered
			// and shown.
			gui = go.AddComponent<GUIScreen> ();
		}
		// New GUIs wait inactive; ShowGUI activates them.
		go.SetActive (false);
		guis [key] = gui;
		return gui;
	}

	/// <summary>
	/// 読み込みが済んで表示できる状態か。
	/// </summary>
	public static bool ReadyGUI (string name)
	{
		// True once the name is registered or an active scene object of that name has a GUIBase;
		// nothing is loaded here.
		return Find (name) != null;
	}

	public static bool IsLoadedGUI (string name)
	{
		return Find (name) != null;
	}

	public static GUIBase GetGUI (string name)
	{
		return Find (name);
	}

	public static GUIBase GetCurrentGUI ()
	{
		return currentGUI != null ? currentGUI : null;
	}

	public static void ShowGUI (string name)
	{
		// Loads on demand, so a screen can be shown without an earlier LoadGUI call.
		GUIBase gui = Load (name, true);
		if (gui == null) {
			return;
		}
		// 画面はその ShowGUI の前から有効 (GUIScreenMShakeTop.ShowGUI は base.ShowGUI の前に GameObject.Find で自分の部品を探す)
		gui.gameObject.SetActive (true);
		gui.ShowGUI ();
		if (gui is GUIScreen) {
			showGUI = gui;
			// 次の画面が出たら、隠れた画面は消す (画面は開くたびに作り直す: Awake で初期化、OnDestroy で次回のために保存、
			// IsLoadedGUI で今の画面を見る)。AddMultiScreen で覆われた画面は出たまま残る
			foreach (KeyValuePair<string, GUIBase> pair in new List<KeyValuePair<string, GUIBase>> (guis)) {
				// Only inactive screens other than the one just shown are dropped; active screens
				// and GUIs that are not screens stay registered.
				if (pair.Value is GUIScreen && pair.Value != null && pair.Value != gui && !pair.Value.gameObject.activeSelf) {
					guis.Remove (pair.Key);
					Destroy (pair.Value.gameObject);
				}
			}
		}
		// Gauge bars under the shown GUI are shown with it, whether or not it is a screen.
		foreach (GUIGuageBar bar in GuageBarsUnder (gui)) {
			bar.ShowGUI ();
		}
	}

	/// <summary>
	/// GUI の下に登録されたゲージ (GUIGuageBar)。GUI と一緒に出し入れする。
	/// </summary>
	private static List<GUIGuageBar> GuageBarsUnder (GUIBase gui)
	{
		// Destroyed bars are removed first so IsUnder never reads a destroyed transform.
		guageBars.RemoveAll (x => x == null);
		return guageBars.FindAll (x => IsUnder (x.transform, gui.transform));
	}

	private static bool IsUnder (Transform t, Transform parent)
	{
		// Walks up from t itself, so t counts as under parent when they are the same transform.
		for (; t != null; t = t.parent) {
			if (t == parent) {
				return true;
			}
		}
		return false;
	}

	public static void HideGUI (string name)
	{
		GUIBase gui = Find (name);
		if (gui == null) {
			return;
		}
		// The GameObject is not deactivated here; a hidden screen is destroyed by a later ShowGUI
		// only if it is inactive by then.
		gui.HideGUI ();
		if (showGUI == gui) {
			showGUI = null;
		}
		foreach (GUIGuageBar bar in GuageBarsUnder (gui)) {
			bar.HideGUI ();
		}
	}

	public static void BeforeHideGUI (string name)
	{
		if (string.IsNullOrEmpty (name)) {
			return;
		}
		GUIBase gui = Find (name);
		if (gui != null) {
			gui.BeforeHideGUI ();
		}
	}

	/// <summary>
	/// 共通部品を CommonUI から読み、parent (省略時は GUI の下) に置く。無い時は null。
	/// 読んだのがビュー (画面のクラスの部品) なら、次のフレームまでにゲームのコードが出していなければ ShowGUI で出す
	/// (呼び出し元は読んだ直後に自分の値を渡し、ビューは ShowGUI で自分の一覧や部品を作る)。
	/// </summary>
	public static GameObject LoadCommonGUI (string path, GameObject parent = null)
	{
		// The last path segment names both the object and the class search: "Menu/Foo" gives
		// "Foo", and a path without '/' gives itself because LastIndexOf returns -1.
		string name = path.Substring (path.LastIndexOf ('/') + 1);
		// With Component as the base type, CreateObject does not return early when no class
		// matches, and Placeholder.PrefabClass(path) is passed as the fallback type.
		GameObject go = CreateObject (COMMON_PATH + path, name, typeof(Component), parent != null ? parent.transform : Root, Placeholder.PrefabClass (path));
		if (go == null) {
			Debug.LogWarning ("LoadCommonGUI: not found " + path);
			return null;
		}
		GUIScreen view = go.GetComponent (typeof(GUIScreen)) as GUIScreen;
		// The coroutine runs on the view itself, so it needs an active object; an inactive view is
		// never shown automatically.
		if (view != null && go.activeInHierarchy) {
			view.StartCoroutine (ShowLoadedView (view));
		}
		return go;
	}

	private static IEnumerator ShowLoadedView (GUIScreen view)
	{
		// Waits one frame so the caller can configure the view first; if showFlag is set by then,
		// the caller already showed it and it is not shown twice.
		yield return null;
		if (view != null && !view.showFlag) {
			view.ShowGUI ();
		}
	}

	/// <summary>
	/// Resources の prefab を複製して parent の下に置く。prefab が無ければ名前からクラスを探し、
	/// 新しい GameObject に付ける。どちらも無ければ null。
	/// </summary>
	private static GameObject CreateObject (string path, string name, Type baseType, Transform parent, Type blank = null)
	{
		GameObject prefab = Resources.Load (path, typeof(GameObject)) as GameObject;
		GameObject go = null;
		if (prefab != null) {
			go = UnityEngine.Object.Instantiate (prefab) as GameObject;
		} else {
			// a prefab that holds no class of its own stands as its kind's plain class (blank): a screen
			// (UIWorldSelect) as a GUIScreen, a dialog whose answer its caller waits for
			// (PresentBoxListAllDialog) as a CommonDialog, a common part (PresentBoxDialogSelectListPanel)
			// as a blank object
			Type own = FindClass (name, baseType);
			Type type = own ?? blank;
			if (type == null && baseType != typeof(Component)) {
				return null;
			}
			go = BlankPrefab.Create (name, type);
			// 画面名の「…Main」の部品 (UIWorldSelect なら WorldSelectMain) があれば子に置く
			Type main = type == typeof(GUIScreen) ? typeof(GUIManager).Assembly.GetType (name.Substring (2) + "Main") : null;
			if (main != null && typeof(Component).IsAssignableFrom (main)) {
				BlankPrefab.Create (main.Name, main).transform.parent = go.transform;
			}
		}
		// Replaces the "(Clone)" suffix that Instantiate adds, so Find, GetDialog and OwnerName
		// match the plain name.
		go.name = name;
		if (parent != null) {
			Vector3 pos = go.transform.localPosition;
			Quaternion rot = go.transform.localRotation;
			Vector3 scale = go.transform.localScale;
			// Setting transform.parent keeps the world position, so the local position, rotation
			// and scale are saved and restored to keep the prefab's layout relative to its new
			// parent.
			go.transform.parent = parent;
			go.transform.localPosition = pos;
			go.transform.localRotation = rot;
			go.transform.localScale = scale;
		}
		return go;
	}

	/// <summary>
	/// "UIMonsterTop" なら GUIScreenMonsterTop、"MessageDialog01" なら MessageDialog のように
	/// 名前からクラスを探す。
	/// </summary>
	private static Type FindClass (string name, Type baseType)
	{
		// Candidates are tried in the order they are added and the first usable match wins, so
		// earlier rules take precedence.
		List<string> names = new List<string> ();
		names.Add (name);
		names.Add ("GUI" + name);
		if (name.StartsWith ("UI")) {
			names.Add ("GUIScreen" + name.Substring (2));
			names.Add ("GUI" + name.Substring (2));
			// 一覧・他人用の画面が同じクラスの時 (UIFriendList: GUIScreenFriend, UICommentOther: GUIScreenComment)
			foreach (string tail in new [] { "List", "Other" }) {
				if (name.EndsWith (tail)) {
					// For "UIFriendList", Substring(2, 12 - 2 - 4) is "Friend", giving
					// "GUIScreenFriend".
					names.Add ("GUIScreen" + name.Substring (2, name.Length - 2 - tail.Length));
				}
			}
			// "UIColosseumLeagueSelectView" なら GUIViewColosseumLeagueSelect
			if (name.EndsWith ("View")) {
				// Length - 6 removes the two-letter prefix and the four-letter "View" suffix.
				names.Add ("GUIView" + name.Substring (2, name.Length - 6));
			}
		}
		// Strips trailing digits and underscores: "MessageDialog01" gives "MessageDialog".
		names.Add (name.TrimEnd ("0123456789_".ToCharArray ()));
		// "UIGachaWeb_New" なら GUIGachaWeb (版の名の付いた prefab)
		if (name.StartsWith ("UI") && name.IndexOf ('_') > 2) {
			// For "UIGachaWeb_New", IndexOf('_') is 10 and Substring(2, 8) is "GachaWeb".
			names.Add ("GUI" + name.Substring (2, name.IndexOf ('_') - 2));
		}
		// モンスターの情報: UIMonsterInformationDLG は GUIScreenMonsterInfoDLG、UIMonsterInformation(Album) は GUIScreenMonsterInfoPage
		if (name.StartsWith ("UI") && name.Contains ("Information")) {
			names.Add ("GUIScreen" + name.Substring (2).Replace ("Information", "Info"));
			names.Add ("GUIScreen" + name.Substring (2, name.IndexOf ("Information") - 2) + "InfoPage");
		}
		// 演出の画面 (UIGatchaAnimation, UIGatchaRareAnimation) は GUIScreenAnimation、モンスターの演出
		// (UIMonsterEnhanceSSAnimation) は自分のクラス (GUIScreenEnhanceSSAnimation)
		if (name.StartsWith ("UI") && name.EndsWith ("Animation")) {
			names.Add ("GUIScreen" + name.Substring (2).Replace ("Monster", ""));
			names.Add ("GUIScreenAnimation");
		}
		// 一覧の部品の prefab (Help/GUIViewHelp) は一覧のクラス (GUIViewHelpList)
		names.Add (name + "List");
		// 確認ダイアログの prefab "NoFriendConfirmDialog" は NoFriendDialog (はい で GUIViewStageFriend.StartNoFriend)
		names.Add (name.Replace ("Confirm", ""));
		// 初回限定の購入ダイアログの prefab "ShopFirstDialog" は ShopFirstDialog_ex (価格と個数を出す)
		names.Add (name + "_ex");
		foreach (string n in names) {
			// 空の名前 (prefab の空のパス) に当たるクラスはない
			Type type = n.Length > 0 ? typeof(GUIManager).Assembly.GetType (n) : null;
			// A match must derive from baseType and be instantiable; abstract or open generic
			// classes are skipped and the search moves on.
			if (type != null && baseType.IsAssignableFrom (type) && !type.IsAbstract && !type.ContainsGenericParameters) {
				return type;
			}
		}
		return null;
	}
	#endregion

	#region ダイアログ
	/// <summary>
	/// ダイアログを開く。blockBg なら後ろに CommonDialogBarrier を出す。閉じると dialogValue に
	/// 戻り値が入り、action が呼ばれる。parent を渡せばその下に置き、onShow は開いた直後に呼ぶ。
	/// aT は開く時間、sizeX / sizeY は枠の大きさ (0 なら今のまま)、posX / posY / posZ は置く位置
	/// (-1 なら今のまま)。
	/// </summary>
	public static GameObject ShowCommonDialog (Action<int> action, bool blockBg, string dialogName,
		GameObject parent = null, Action<CommonDialog> onShow = null, float aT = 0.3f,
		float sizeX = 0f, float sizeY = 0f, float posX = -1f, float posY = -1f, float posZ = -1f)
	{
		// The fallback type is the one Placeholder.CallerDialog gives; without it, a plain
		// CommonDialog is used only when an action waits for the result, and with neither a
		// missing prefab and class gives null.
		GameObject go = CreateObject (DIALOG_PATH + dialogName, dialogName, typeof(CommonDialog), parent != null ? parent.transform : Root,
			Placeholder.CallerDialog (typeof(CommonDialog)) ?? (action != null ? typeof(CommonDialog) : null));
		if (go == null) {
			Debug.LogError ("ShowCommonDialog: no dialog " + dialogName);
			return null;
		}
		Vector3 pos = go.transform.localPosition;
		// -1 means keep the prefab's own coordinate, so -1 itself can never be requested as a
		// position.
		if (posX != -1f) {
			pos.x = posX;
		}
		if (posY != -1f) {
			pos.y = posY;
		}
		if (posZ != -1f) {
			pos.z = posZ;
		}
		go.transform.localPosition = pos;
		CommonDialog dialog = go.GetComponent<CommonDialog> ();
		if (dialog == null) {
			// An object without a CommonDialog is returned untracked: no stack entry, no barrier,
			// no callback and no dialogValue.
			return go;
		}
		dialogs.Add (dialog);
		if (blockBg) {
			barrierDialogs.Add (dialog);
			// report is false, so a missing barrier is ignored without an error.
			GUIBase barrier = Load (DIALOG_BARRIER, false);
			if (barrier != null) {
				barrier.ShowGUI ();
			}
		}
		// FinishDialog runs first, so when action runs the dialog is already off the stack and the
		// barrier may be hiding; dialogValue is set before action so action can read it.
		dialog.Show ((int idx) => {
			FinishDialog (dialog);
			dialogValue = idx;
			if (action != null) {
				action (idx);
			}
		}, sizeX, sizeY, aT);
		if (onShow != null) {
			onShow (dialog);
		}
		return go;
	}

	private static void FinishDialog (CommonDialog dialog)
	{
		dialogs.Remove (dialog);
		// The barrier hides only when the last blocking dialog closes: with two blocking dialogs
		// open, closing one leaves it up.
		if (barrierDialogs.Remove (dialog) && barrierDialogs.Count == 0) {
			HideCommonDialog ();
		}
	}

	/// <summary>
	/// ダイアログ後ろの CommonDialogBarrier を消す。
	/// </summary>
	public static void HideCommonDialog (bool noFade = false)
	{
		GUIBase barrier = Find (DIALOG_BARRIER);
		if (barrier == null) {
			return;
		}
		if (noFade) {
			barrier.HideGUINoFade ();
		} else {
			barrier.HideGUI ();
		}
	}

	/// <summary>
	/// 開いているダイアログをすべて閉じる (閉じるアニメーション付き)。
	/// </summary>
	public static void AllCommonDialogClose ()
	{
		// Iterates a snapshot so the list may change while dialogs close.
		foreach (CommonDialog dialog in dialogs.ToArray ()) {
			dialog.ClosePanel (true);
		}
	}

	/// <summary>
	/// 開いているダイアログをすべてすぐに閉じる。
	/// </summary>
	public static void CloseAllCommonDialog ()
	{
		foreach (CommonDialog dialog in dialogs.ToArray ()) {
			dialog.ClosePanel (false);
		}
	}

	public static GameObject GetDialog (string name)
	{
		// Unlike CurrentDialog, this only skips destroyed entries and does not prune them.
		foreach (CommonDialog dialog in dialogs) {
			if (dialog != null && dialog.gameObject.name == name) {
				return dialog.gameObject;
			}
		}
		return null;
	}
	#endregion

	#region 登録
	public static void AddTutorialDialog (TutorialDialog dialog)
	{
		tutorialDialogs.Add (dialog);
	}

	/// <summary>
	/// 画面が変わったことをチュートリアルダイアログに知らせる。
	/// </summary>
	public static void UpdateTutorialScreen (string screen)
	{
		tutorialDialogs.RemoveAll (x => x == null);
		// Iterates a snapshot, so a dialog added during UpdateScreen is not told about this
		// change.
		foreach (TutorialDialog dialog in tutorialDialogs.ToArray ()) {
			dialog.UpdateScreen (screen);
		}
	}

	public static void AddGuageBar (GUIGuageBar bar)
	{
		guageBars.Add (bar);
	}

	public static void DeleteGuageBar (GUIGuageBar bar)
	{
		guageBars.Remove (bar);
	}

	public static void AddPullDown (PullDown pullDown)
	{
		// Keyed by instance id, so adding the same pull-down twice keeps a single entry.
		pullDowns [pullDown.GetInstanceID ()] = pullDown;
	}

	public static void AddCollider (GUICollider col)
	{
		// There is no duplicate check; a collider added twice appears twice in gUIColliders and in
		// hit testing.
		colliders.Add (col);
	}

	public static void DeleteCollider (GUICollider col)
	{
		colliders.Remove (col);
	}
	#endregion

	#region タッチ
	/// <summary>
	/// GUI の下の最初の当たり判定。
	/// </summary>
	public static GUICollider ColliderGUI (string name)
	{
		// Rebuilds first so colliders registered since the last Update are included.
		RebuildColliders ();
		LinkedList<ITouchEvent> list;
		if (gUIColliders.TryGetValue (name, out list)) {
			foreach (ITouchEvent ev in list) {
				GUICollider col = ev as GUICollider;
				if (col != null) {
					return col;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// 指定の名前で、表示されている最初の当たり判定のオブジェクト。
	/// </summary>
	public static GameObject GetColliderFirstActive (string name)
	{
		foreach (GUICollider col in colliders) {
			if (col != null && col.gameObject.name == name && col.gameObject.activeInHierarchy) {
				return col.gameObject;
			}
		}
		return null;
	}

	/// <summary>
	/// このタッチをもう誰にも渡さない。
	/// </summary>
	public static void RemoveTouch (Touch touch)
	{
		// Later phases of this finger then reach no collider until a new Began.
		touching.Remove (touch.fingerId);
	}

	/// <summary>
	/// GUI の直下のオブジェクト (GUI が無ければ一番上) の名前を、その当たり判定の属する GUI 名とする。
	/// </summary>
	private static string OwnerName (Transform t)
	{
		Transform root = Root;
		// Stops at the direct child of Root; an object outside the GUI tree takes its topmost
		// ancestor's name.
		while (t.parent != null && t.parent != root) {
			t = t.parent;
		}
		string name = t.name;
		if (name.EndsWith ("(Clone)")) {
			// "(Clone)" is 7 characters; removing it lets the owner name match the registry key.
			name = name.Substring (0, name.Length - 7);
		}
		return name;
	}

	private static void RebuildColliders ()
	{
		colliders.RemoveAll (x => x == null);
		// Rebuilt from scratch on every call; each list keeps registration order.
		gUIColliders.Clear ();
		foreach (GUICollider col in colliders) {
			string owner = OwnerName (col.transform);
			LinkedList<ITouchEvent> list;
			if (!gUIColliders.TryGetValue (owner, out list)) {
				list = new LinkedList<ITouchEvent> ();
				gUIColliders [owner] = list;
			}
			list.AddLast (col);
		}
	}

	/// <summary>
	/// 当たりは BoxCollider があればその範囲、無ければ GUICollider の幅と高さ。
	/// </summary>
	private static bool Contains (GUICollider col, Vector2 pos)
	{
		// 大きさ 0 に縮められたもの (一覧の隠れたひな形の部品など) は当たりを持たない (ray が箱に当たらない)
		for (Transform t = col.transform; t != null; t = t.parent) {
			// A zero scale on any ancestor also counts, since such an object cannot be seen.
			if (t.localScale.x == 0f || t.localScale.y == 0f) {
				return false;
			}
		}
		// Moves the touch into the collider's local space at the collider's own depth, so the rect
		// test below is in local units and already accounts for parent position and scale.
		Vector3 local = col.transform.InverseTransformPoint (new Vector3 (pos.x, pos.y, col.transform.position.z));
		BoxCollider box = col.GetComponent<BoxCollider> ();
		// The box rect is centred on box.center: a center of (0,0) and a size of (200,80) give x
		// from -100 to 100 and y from -40 to 40.
		Rect rect = box != null
			? new Rect (box.center.x - box.size.x / 2f, box.center.y - box.size.y / 2f, box.size.x, box.size.y)
			: col.boundingRect;
		return rect.Contains (new Vector2 (local.x, local.y));
	}

	/// <summary>
	/// pos の下で受け付け中の当たり判定のうち、一番手前 (z が小さい) もの。
	/// </summary>
	private static GUICollider HitCollider (Vector2 pos)
	{
		GUICollider hit = null;
		foreach (GUICollider col in colliders) {
			// GUICollider の enabled ではなく、BoxCollider の enabled で当たりを止める。
			if (col == null || !col.activeCollider || col.pauseCollider || !col.gameObject.activeInHierarchy) {
				continue;
			}
			BoxCollider box = col.GetComponent<BoxCollider> ();
			if (box != null && !box.enabled) {
				continue;
			}
			if (!Contains (col, pos)) {
				continue;
			}
			// A smaller world z is taken as nearer; on a tie, the collider registered earlier
			// keeps the hit.
			if (hit == null || col.transform.position.z < hit.transform.position.z) {
				hit = col;
			}
		}
		return hit;
	}

	private Vector2 ToGUIPosition (Vector2 screenPos)
	{
		// Without a Camera on this object, screen pixels are used unchanged as GUI positions.
		Camera cam = GetComponent<Camera> ();
		if (cam == null) {
			return screenPos;
		}
		Vector3 world = cam.ScreenToWorldPoint (new Vector3 (screenPos.x, screenPos.y, 0f));
		// Depth is dropped because Contains supplies each collider's own z.
		return new Vector2 (world.x, world.y);
	}

	private void Update ()
	{
		// True only in frames where a Began touch arrived, whether or not anything was hit.
		someOneTouch = false;
		RebuildColliders ();
		// Dead keys are collected first because a Dictionary cannot be changed while it is being
		// enumerated.
		List<int> dead = new List<int> ();
		foreach (KeyValuePair<int, PullDown> pair in pullDowns) {
			if (pair.Value == null) {
				dead.Add (pair.Key);
			}
		}
		foreach (int key in dead) {
			pullDowns.Remove (key);
		}

		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch (i);
			Vector2 pos = ToGUIPosition (touch.position);
			GUICollider col;
			switch (touch.phase) {
			case TouchPhase.Began:
				someOneTouch = true;
				col = HitCollider (pos);
				if (col != null) {
					// A finger that begins over nothing is not tracked, so its later phases are
					// ignored.
					touching [touch.fingerId] = col;
					col.OnTouchBegan (touch, pos);
				}
				break;
			case TouchPhase.Moved:
				// Stationary phases are not forwarded.
				if (touching.TryGetValue (touch.fingerId, out col) && col != null) {
					col.OnTouchMoved (touch, pos);
				}
				break;
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				if (touching.TryGetValue (touch.fingerId, out col)) {
					touching.Remove (touch.fingerId);
					if (col != null) {
						// The last argument is true only when the finger lifts normally while
						// still inside the collider that took it; a cancel or a release outside
						// passes false.
						col.OnTouchEnded (touch, pos, touch.phase == TouchPhase.Ended && Contains (col, pos));
					}
				}
				break;
			}
		}
	}
	#endregion
}
