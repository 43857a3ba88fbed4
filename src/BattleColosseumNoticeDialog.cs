/*
 * Shows a league rank change notice. The before and after leagues come from the master data's rank
 * move. The title, news text, record title and win and loss counts are fixed strings set in Start.
 * Each font is written only if it is assigned. Tapping next hides the tap block layer and closes
 * the dialog once.
 */
using UnityEngine;

/// <summary>
/// コロシアムリーグ昇格・降格ダイアログ
/// </summary>
public class BattleColosseumNoticeDialog : CommonDialog {

	public static BattleColosseumNoticeDialog instance;

	[SerializeField]
	private GameObject	m_block;			// 多重おしタップ防止レイヤー

	[SerializeField]
	private exSpriteFont	m_spfont_titlewindow; // "お知らせ(仮)"
	[SerializeField]
	private exSpriteFont	m_spfont_news; // "所属リーグが降格しました(仮)"
	[SerializeField]
	private exSpriteFont	m_spfont_title_left; // "アルティメット↓"
	[SerializeField]
	private exSpriteFont	m_spfont_title_right; // "↓ゴールド"
	[SerializeField]
	private GameObject		m_gobje_icon_left; // アイコンレフト
	[SerializeField]
	private GameObject		m_gobje_icon_right; // アイコンライト
	[SerializeField]
	private exSpriteFont	m_spfont_history_title; // 白帯
	[SerializeField]
	private exSpriteFont	m_spfont_history_win; // "100"(仮)
	[SerializeField]
	private exSpriteFont	m_spfont_history_lose; // "100"(仮)
	public string			m_str_titlewindow = "コロシアム：お知らせ";

	private bool m_close = false;

	void Awake() {
		// The static instance is assigned before base.Awake runs.
		instance = this;
		base.Awake ();
	}

	// Use this for initialization
	void Start () {
		// The rank move is read once in Start, so later changes to the master data do not update
		// the dialog.
		ColosseumLeagueRankMove cl_rank = masterDataManager.Instance.colosseumQuestData.leagueInfo.RankMove;

		// "お知らせ(仮)"
		if ( m_spfont_titlewindow != null ) {
			m_spfont_titlewindow.text = m_str_titlewindow;
		}

		// "所属リーグが降格しました(仮)"
		if ( m_spfont_news != null ) {
			m_spfont_news.text = "所属リーグが降格しました";
		}

		// 移動前のリーグ
		if ( m_spfont_title_left != null ) {
			// The league values are shown with ToString, so the text is whatever that conversion
			// produces.
			m_spfont_title_left.text = cl_rank.BeforeLeague.ToString();
		}

		// 移動後のリーグ
		if ( m_spfont_title_right != null ) {
			m_spfont_title_right.text = cl_rank.AfterLeague.ToString();
		}

		// "アルティメットゴールドリーグ戦績"
		if ( m_spfont_history_title != null ) {
			m_spfont_history_title.text = "アルティメットゴールドリーグ戦績";
		}

		// "100"(仮:今週の勝ち数)
		if ( m_spfont_history_win != null ) {
			// The win and loss counts are fixed text and are not taken from cl_rank.
			m_spfont_history_win.text = "100";
		}
		
		// "100"(仮:今週の負け数)
		if ( m_spfont_history_lose != null ) {
			m_spfont_history_lose.text = "100";
		}
	}

	private void Nothing() {}

	public void PushNextButton(){
		// The m_close guard keeps repeated taps from closing the panel twice; the block layer is
		// hidden only on the first tap.
		if ( m_close ) { return; }
		m_block.SetActive( false );
		ClosePanel(true);
		m_close = true;
	}
}
