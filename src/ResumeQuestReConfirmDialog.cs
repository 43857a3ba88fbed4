/*
 * Second confirmation, shown before a saved quest is given up. Yes closes the dialog and sends a
 * result request with empty battle counts and scores, choosing the endpoint from the saved
 * GameManager; the handlers on GUIMain receive the outcome. No only closes.
 */
using UnityEngine;

/// <summary>
/// 再開クエスト再確認ダイアログ
/// </summary>
public class ResumeQuestReConfirmDialog : CommonDialog {

	/// <summary>
    /// 初期化
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// 子の初期化
    /// </summary>
    /// <param name="tran">Tran.</param>
    protected override void InitChild(Transform tran)
    {
        base.InitChild(tran);
    }

    /// <summary>
    /// ダイアログ表示
    /// </summary>
    /// <param name="f">アクション</param>
    /// <param name="sizeX">ダイアログの大きさｘ</param>
    /// <param name="sizeY">ダイアログの大きさy</param>
	/// <param name="aT">aT</param>
    public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
    {
        base.Show(f, sizeX, sizeY, aT);
    }

    /// <summary>
    /// 確認ダイアログNoボタン
    /// </summary>
    private void OnBtnReConfirmNo()
    {
		ClosePanel(true);
    }

    /// <summary>
    /// 確認ダイアログYesボタン
    /// </summary>
    private void OnBtnReConfirmYes()
	{
		ClosePanel(true);
		GBResume.ResumeData resumeData = GBResume.Load();
		APIAccessParameter in_apiAccess = new APIAccessParameter();
		in_apiAccess.m_nStartId = APIAgent.Instance.StartId;
		in_apiAccess.m_naWorldDungeonLogCounts = new int[0];	// ダイ..戦の回数 = 0
		in_apiAccess.m_naWorldDungeonLogScores = new int[0];	// ダイ..戦のスコアー 式は上記と同様
		if (resumeData.gameManager.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.EVENT_NORMAL)) {
			APIAgent.Instance.Access(APIAccessId.WORLD_EVENT_DUNGEON_RESULT, Singleton<GUIMain>.Instance, "resumeCancelConnectSuccess", "resumeCancelConnectError", in_apiAccess);
		} else if (resumeData.gameManager.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.ADVENT)) {
			APIAgent.Instance.Access(APIAccessId.WORLD_DUNGEON_ADVENT_RESULT, Singleton<GUIMain>.Instance, "resumeCancelConnectSuccess", "resumeCancelConnectError", in_apiAccess);
		} else if (resumeData.gameManager.SelectGuerrillaDungeonId > 0) {
			in_apiAccess.m_nGuerrilaDungeonId = resumeData.gameManager.SelectGuerrillaDungeonId;
			APIAgent.Instance.Access(APIAccessId.WORLD_GUERRILLA_DUNGEON_RESULT, Singleton<GUIMain>.Instance, "resumeCancelConnectSuccess", "resumeCancelConnectError", in_apiAccess);
		} else if (resumeData.gameManager.GameMode == GameManager._GAME_MODE._GAME_MODE_ENDLESS) {
			// Endless also sends the starting dungeon id and a reached floor of 0.
			in_apiAccess.m_nWorldDungeonIdForStart = resumeData.gameManager.SelectDungeonId;
			in_apiAccess.m_nWorldDungeonBattleFloorReached	= 0;
			APIAgent.Instance.Access(APIAccessId.WORLD_ENDLESS_DUNGEON_RESULT, Singleton<GUIMain>.Instance, "resumeCancelConnectSuccess", "resumeCancelConnectError", in_apiAccess);
		} else {
			APIAgent.Instance.Access(APIAccessId.WORLD_DUNGEON_RESULT, Singleton<GUIMain>.Instance, "resumeCancelConnectSuccess", "resumeCancelConnectError", in_apiAccess);
		}
    }
}
