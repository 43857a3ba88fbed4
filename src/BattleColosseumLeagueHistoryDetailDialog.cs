/*
 * Shows the details of one colosseum league match record, with the player's and the rival's
 * panels, time, point change, a win or lose background and revenge and replay buttons. A caller
 * passes the record to SetData, which also decides which buttons are shown and where they sit.
 * Button handlers send API requests and name their callbacks by string. On success the dialog
 * closes and control moves either to the replay battle scene or to the league confirm screen.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class BattleColosseumLeagueHistoryDetailDialog : CommonDialog {
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null whenever no dialog is alive.
	/// </summary>
	public static BattleColosseumLeagueHistoryDetailDialog instance;

	[SerializeField]
	private GameStringsFont gsfTitle;
	[SerializeField]
	private GUIColosseumHistoryDetailUser myDetailUser;
	[SerializeField]
	private GUIColosseumHistoryDetailUser rivalDetailUser;
	[SerializeField]
	private GUIColosseumPt uiColosseumPtMove;
	[SerializeField]
	private GameStringsFont gsfTime;
	[SerializeField]
	private GameObject goBgWinRoot;
	[SerializeField]
	private GameObject goBgLoseRoot;
	[SerializeField]
	private GameObject goRevengeButton;
	[SerializeField]
	private GameObject goReplayButton;

	/// <summary>
	/// リベンジ可能か
	/// </summary>
	[SerializeField]
	private bool IsRevengable = false;

	/// <summary>
	/// Set after the first close so repeated taps on close call ClosePanel only once.
	/// </summary>
	private bool m_close = false;

	protected override void OnDestroy() {
		base.OnDestroy();
		instance = null;
	}

	protected override void Awake() {
		base.Awake();
		instance = this;
		name = "BattleColosseumLeagueHistoryDetailDialog";
	}

	/// <summary>
	/// GUIColosseumHistoryDetailUserのデータをセット
	/// </summary>
	/// <param name="data">戦績データ</param>
	/// <param name="_title">タイトル</param>
	public void SetData(ColosseumLeagueHistoryItem data, string _title) {
		// Both panels read the same record; the bool tells each panel which side of the match to
		// show.
		myDetailUser.SetUpData(data, true);
		rivalDetailUser.SetUpData(data, false);

		// 日時
		if (gsfTime != null) {
			gsfTime.text = data.Time;
		}

		// PTの数値
		uiColosseumPtMove.SetNum(data.ResultPoint);

		// Win/Lose
		bool isWin = data.MatchResultOwn == ColosseumQuestData.MATCH_RESULT.WIN ? true : false;
		// Only a WIN result counts as a win; any other result shows the lose background.
		goBgWinRoot.SetActive(isWin);
		goBgLoseRoot.SetActive(!isWin);

		// Revenge is offered if the record allows it or if the serialized IsRevengable field is
		// set.
		var isRevengable = data.IsRevengeEnabledBool || IsRevengable;
		// リベンジ出来ない場合
		if (!isRevengable) {
			goRevengeButton.SetActive(false);
			// With revenge hidden, the replay button moves to x = 0 so the single button is
			// centered.
			Util.SetLocalX(goReplayButton.transform, 0f);
		}
		// リプレイ出来ないばあい
		if (!data.IsReplayEnabledBool) {
			goReplayButton.SetActive(false);
			// Checked after the revenge step, so the revenge button is centered only when it is
			// still shown; activeInHierarchy is also false if a parent is inactive.
			if (goRevengeButton.activeInHierarchy) {
				Util.SetLocalX(goRevengeButton.transform, 0f);
			}
		}

		gsfTitle.text = _title;
	}

	// Use this for initialization
	void Start() {
		if (showAfter) {
			ShowAfter();
		}
	}

	/// <summary>
	/// 閉じる
	/// </summary>
	private void Btn_Close() {
		if ( m_close ) { return; }
		ClosePanel(true);
		m_close = true;
	}

	/// <summary>
	/// リベンジ申し込み
	/// </summary>
	private void Btn_Revenge() {

		// Cleared before the request goes out.
		masterDataManager.Instance.colosseumQuestData.info.UnknownLeagueHistoryDefense = new ColosseumLeagueUnknownHistory();
		// Callbacks are found by method name, so renaming CB_RevengeMatchingSuccess or
		// CB_RevengeMatchingError would disconnect them.
		APIAgent.Instance.Access(APIAccessId.COLOSSEUM_LEAGUE_REVENGE_MATCHING, this
			, "CB_RevengeMatchingSuccess"
			, "CB_RevengeMatchingError", null, false, false);
	}

	/// <summary>
	/// リプレイ
	/// </summary>
	private void Btn_Replay() {

		masterDataManager.Instance.colosseumQuestData.info.UnknownLeagueHistoryDefense = new ColosseumLeagueUnknownHistory();
		APIAgent.Instance.Access(APIAccessId.COLOSSEUM_LEAGUE_REPLAY, this
			, "CB_ReplaySuccess"
			, "CB_ReplayError", null, false, false);
	}

	//--------
	// コロシアムリーグリプレイ
	private void CB_ReplaySuccess() {
		// Closes this dialog and drops the history and colosseum top screens before the battle
		// scene loads in replay mode.
		ClosePanel(true);
		GUIViewColosseumLeagueHistorySelect.DestroyOwn();

		if (GUIScreenColosseumLeagueTop.instance != null) {
			GUIScreenColosseumLeagueTop.instance.Destroy2();
		}
		if (GUIScreenColosseumTop.instance != null) {
			GUIScreenColosseumTop.instance.Destroy2();
		}
		GUIBase guiCurrent = GUIManager.GetCurrentGUI();
		if (GUIScreenStageCommon.commonInst != null) {
			GUIScreenStageCommon.commonInst = null;
			print("#### commonInst destroyed!");
		}
		GameManager.instance.GameMode = GameManager._GAME_MODE._GAME_MODE_BATTLE_COLOSSEUM_REPLAY;
		GUIMain.LoadScene("BattleColosseumMain");
	}

	private void CB_ReplayError() {
	}

	//--------
	// コロシアムリーグリベンジ申し込み
	private void CB_RevengeMatchingSuccess() {
		ClosePanel(true);
		// Set before the confirm screen is requested.
		GUIScreenColosseumLeagueConfirm.IsRevenged = true;
		GUIViewColosseumLeagueHistorySelect.DestroyOwn();
		GUIMain.ReqScreen("UIColosseumLeagueConfirm", true);
	}

	private void CB_RevengeMatchingError() {
	}
}
