/*
 * Confirms starting without a friend. On yes it plays a sound, then either starts the no-friend
 * coroutine at once or, when gold is at the threshold, first asks through GoldOverDialog.
 */
using UnityEngine;

/// <summary>
/// フレンドなし確認ダイアログ
/// </summary>
public class NoFriendDialog : CommonDialog
{
	private exSpriteFont enterText;          // 確認テキスト
	
	/// <summary>
	/// 初期化
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

	}
	
	/// <summary>
	/// 子供の初期化
	/// </summary>
	/// <param name="tran">Tran.</param>
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
		if(tran.name == "F_CONFIRM_TEXT")
		{
			enterText = tran.gameObject.GetComponent<exSpriteFont>();
		}
	}
	
	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);
	}
	
	private void OnBtnYes()
	{
		// The sound depends on whether the monster count is at or above MonsterNumMax.
		if (MonsterManager.GetMonsterCount() >= MonsterManager.MonsterNumMax)
		{
			GameSoundManager.Instance.playSE(
				GameSoundManager._SOUND_SE._SOUND_SE_OK,
				false,
				false,
				3
				);
		}
		else
		{
			GameSoundManager.Instance.playSE(
				GameSoundManager._SOUND_SE._SOUND_SE_DUNGEON_START,
				false,
				false,
				3
				);
		}

		// At 9999999 or more, the start and close wait for the GoldOverDialog callback and run
		// only when it returns 0.
		if(masterDataManager.Instance.userDataInfo.Gamemoney >= 9999999){
			GUIManager.ShowCommonDialog(
				(int x) => {
					if (x == 0)
					{
						// The coroutine is hosted on the party view instance.
						GUIViewStageParty.instance.StartCoroutine(GUIViewStageFriend.instance.StartNoFriend());
						ClosePanel(true);
					}
				}, true, "GoldOverDialog"
				, null, null, 0.2f, 0f, 0f, -1f, -1f, -500f);
		}else{
			GUIViewStageParty.instance.StartCoroutine(GUIViewStageFriend.instance.StartNoFriend());
			// The summon and dungeon views are hidden only when their instance exists.
			if(GUIViewStageSummon.instance != null)
			{
				GUIViewStageSummon.instance.HideDungeon();
			}
			if(GUIViewStageDungeon2.instance != null)
			{
				GUIViewStageDungeon2.instance.HideDialogPanel();
			}
			// The slide close effect is set only on this path, before closing.
			CloseEffect = EFFECT_TYPE.SLIDE_FL;
			ClosePanel(true);
		}


		
	}
	
	private void OnBtnNo()
	{
		ClosePanel(true);
	}
}
