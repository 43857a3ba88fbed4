/*
 * Asks whether to resume a saved quest. On Yes it restores the saved GameManager, the temporary
 * user data and the next game mode from GBResume, then asks the server to resume, with the
 * handlers on GUIMain. On No it only closes.
 */
using UnityEngine;

/// <summary>
/// 再開クエスト確認ダイアログ
/// </summary>
public class ResumeQuestConfirmDialog : CommonDialog
{
	//--------------------------------------------------
	// ダイアログキャラ
	//--------------------------------------------------
	exSpriteFont				enterText;


    //--------------------------------------------------
    // 初期化
    //--------------------------------------------------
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

        if(tran.name == "F_CONFIRM_TEXT")
        	enterText = tran.gameObject.GetComponent<exSpriteFont>();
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


    // Yesボタン
    private void OnBtnYes()
    {
        ClosePanel(true);
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_DUNGEON_START);
		// Restore order matters: GameManager is replaced first, so the saved next mode is applied
		// to the restored instance and not the old one. Parts of the save that are null or NONE
		// keep the current values.
		GBResume.ResumeData resumeData = GBResume.Load();
		if (resumeData.gameManager !=  null) {
			GameManager.instance = new GameManager( resumeData.gameManager);
			GUIScreenStageCommon.ReadInfoFromGameManager();
		}
		if (resumeData.userTemporary != null) {
			masterDataManager.Instance.userTemporary = resumeData.userTemporary;
		}
		if (resumeData.nextGameMode != GameManager._GAME_MODE._GAME_MODE_NONE) {
			GameManager.instance.GameMode = resumeData.nextGameMode;
		}
		APIAccessParameter in_param = new APIAccessParameter();
		in_param.m_nStartId = APIAgent.Instance.StartId;
		// Success and error are reported by method name to the GUIMain singleton.
		APIAgent.Instance.Access(APIAccessId.WORLD_DUNGEON_RESUME, Singleton<GUIMain>.Instance, "resumeConnectSuccess", "resumeConnectError", in_param);
    }

    // Noボタン
    private void OnBtnNo()
    {
        ClosePanel(true);
    }
}
