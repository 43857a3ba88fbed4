/*
 * Continue window that shows the player's current star piece count and can switch every button's
 * collider on or off at once; Init binds the battle, re-enables the buttons, refreshes the count
 * and then runs the callback straight away.
 */
using UnityEngine;

////////////////////////////////////////////////////////////////////////////////////////////////////
// クエスト戦闘中のコンティニューウインドウ
public class GUIGB2QuestContinueWindow : MonoBehaviour {

	// 参照用
	private GameBattle2 m_GameBattle;

	// スターピース数
	private UILabel m_StarNumLabel;

	// ボタン有効フラグ
	private bool m_IsAllButtonEnable = true;
	/// <summary>
	/// Setting this toggles the BoxCollider on each UIButton found under the window;
	/// GetComponentsInChildren without includeInactive skips inactive objects, so buttons hidden at
	/// that moment keep their old collider state.
	/// </summary>
	public bool AllButtonEnable
	{
		get { return this.m_IsAllButtonEnable; }
		set
		{
			this.m_IsAllButtonEnable = value;
			UIButton[] buttons = this.transform.GetComponentsInChildren<UIButton>();
			foreach (UIButton button in buttons) {
				button.transform.GetComponent<BoxCollider>().enabled = this.m_IsAllButtonEnable;
			}
		}
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	// 初期設定
	void Awake () {
		this.m_StarNumLabel = this.transform.FindChild("StarNumText").GetComponent<UILabel>();
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	// 処理開始時の初期化処理
	void Start () {
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	// 更新
	void Update () {
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	// GUI初期化処理
	public void Init(GameBattle2 gameBattle, System.Action callback=null) {
		// 各情報の参照を取得しておく
		this.m_GameBattle = gameBattle;

		this.AllButtonEnable = true;

		// スターピース数更新
		this.UpdateStarNum();

		if (callback != null) callback();
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	// スターピース数更新
	public void UpdateStarNum() {
		// Reads the count from user data on each call, so calling it again after the value changes
		// refreshes the label.
		this.m_StarNumLabel.text = masterDataManager.Instance.userDataInfo.StarPiece.ToString();
	}
}
