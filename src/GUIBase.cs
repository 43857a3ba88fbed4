using UnityEngine;

/// <summary>
/// GUI の基本クラス。画面、部品、ダイアログ、当たり判定はすべてこれを継承する。
/// Awake で子を深さ優先に InitChild へ渡し、ShowGUI / HideGUI で表示を切り替える。
/// </summary>
public class GUIBase : GameBehaviour
{
	/// <summary>
	/// ShowGUI で true、HideGUI で false。APIAccess はこれで画面の表示を待つ。
	/// </summary>
	public bool showFlag = false;

	public GameObject gObject {
		get {
			return gameObject;
		}
	}

	protected virtual void Awake()
	{
		foreach (Transform child in Children(transform)) {
			InitChild(child);
		}
	}

	/// <summary>
	/// 子の一覧の写し。InitChild が子を付け替えても回り続けられる。
	/// </summary>
	protected static Transform[] Children(Transform tran)
	{
		Transform[] children = new Transform[tran.childCount];
		for (int i = 0; i < children.Length; i++) {
			children[i] = tran.GetChild(i);
		}
		return children;
	}

	/// <summary>
	/// 子の初期化。既定では孫以下へ再帰するので、継承先は base.InitChild を呼べば全子孫を受け取る。
	/// </summary>
	protected virtual void InitChild(Transform tran)
	{
		foreach (Transform child in Children(tran)) {
			InitChild(child);
		}
	}

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
	}

	protected virtual void OnDestroy()
	{
	}

	public virtual void ShowGUI()
	{
		showFlag = true;
		gameObject.SetActive(true);
	}

	public virtual void HideGUI()
	{
		showFlag = false;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// フェード無しで消す。HideGUI の継承先のフェードを通らない。
	/// </summary>
	public virtual void HideGUINoFade()
	{
		showFlag = false;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// 画面切替の前に呼ばれる。消える準備が要る画面は isFadeOutReady を落として準備する。
	/// </summary>
	public virtual void BeforeHideGUI()
	{
	}
}
