/*
 * Drives the multiplayer result screen: player rows, a continue bonus, optional first-clear and
 * rank-up dialogs, and a friend-request flow. CreateUserData adds a row per player and keeps a
 * UserFriend record, so SetRequestParam can fill the FriendRequest dialog for a row. The Yes,
 * success and error handlers then chain through MessageWindow. SetFirstClearRewards and
 * SetMultiRankup build hidden dialogs whose button calls NextButtonClickHandler. That handler
 * shows first-clear, then rank-up, then runs the StartSequence callback. Every window opens and
 * closes through GameBattle2's fade methods.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// gb2 PlayerMultiResult用
/// </summary>
public class gb2MultiPlayQuestScore : MonoBehaviour
{
	[SerializeField] public GameBattle2 ScriptGameBattle2;
	
	/// <summary>
	/// User id chosen in SetRequestParam. The Yes handler sends the request to it, and the success
	/// handler marks rows with it.
	/// </summary>
	private int m_TargetUserId;
	
	/// <summary>
	/// Set by StartSequence, then called once and cleared when Next is pressed with no dialog left
	/// to show. If StartSequence was never called, the last press does nothing.
	/// </summary>
	private System.Action m_EndCallback;

	// タイトル文字
	[SerializeField] private GameStringsFont m_TitleStrings;
	// 振り左のメッセージウィンドウ
    [SerializeField] private GameObject m_MessageWindowObj;
	// フレンド申請のダイアログ
    [SerializeField] private GameObject m_FriendRequestObj;
	// リザルト画面本体
    [SerializeField] private GameObject m_ResultWindowObj;
	// コンティニュー報酬
    [SerializeField] private GameObject m_ContinueBonusObj;

	// プレイヤー部分のオブジェクト生成元
	[SerializeField] private GameObject m_PlayerBasePointObj;
	// プレイヤー部分プレハブ
	[SerializeField] private GameObject m_PlayerPartsObj;
	// 結果リスト
	private List<UserFriend>m_UserFriendList = new List<UserFriend>();
	
	// 初クリア報酬
	private bool m_FirstClearBonusFlag;
	// 初クリア報酬ダイアログ
	private GameObject m_FirstClearRewardDialogObj;
	// マルチ用ランクアップControl
	private bool m_MultiRankupFlag;
	// マルチ用Rankup
	private GameObject m_MultiRankupDialogObj;
	
	void Start()
	{
		// The title is the name of the selected dungeon, looked up in master data.
		m_TitleStrings.text = masterDataManager.Instance.getWorldDungeonMasterData(GameManager.instance.SelectDungeonId).Name;
	}
	
	/// <summary>
	/// 自壊
	/// </summary>
	public void SelfDestroy()
	{
		// コンティニュー報酬分のシェーダーを通さない
		m_ContinueBonusObj.GetComponent<UIAtlasChangeShaderManager>().Free();
	}
	
	/// <summary>
	/// ユーザーデータ生成
	/// </summary>
    public void CreateUserData(gb2PlayerUnit UnitData, BattlePlayerMonsterList BattlePlayerMonsterLeader, BattlePlayerMonsterList[] BattlePlayerMonsterParty, int UserId, string Name, int UserLv, int TotalDamage, string Comment, int FriendStatus, bool IsPlayer, int DungeonLevel)
	{
		// Each call adds one row as a child of m_PlayerBasePointObj and one matching entry to
		// m_UserFriendList.
		GameObject Obj = Instantiate(m_PlayerPartsObj) as GameObject;
		Obj.transform.parent = m_PlayerBasePointObj.transform;
		Obj.transform.localScale = Vector3.one;
		
		// 初期化構造体
        UIMultiPlayPlayerParts.PlayerPartsData Data = new UIMultiPlayPlayerParts.PlayerPartsData();
		Data.Type = (int)UIMultiPlayPlayerParts.LIST_TYPE.NORMAL;
		Data.IsPlayer = false;
		Data.UserId = UserId;
		Data.UserName = Name;
		Data.UserLv = UserLv;
		Data.Comment = Comment;
		Data.TotalDamage = TotalDamage;
		Data.DungeonLevel = DungeonLevel;
		Data.FriendStatus = FriendStatus;
		// The row reports a user id through this callback, which SetRequestParam matches against
		// m_UserFriendList.
		Data.FriendRequestCallback = SetRequestParam;
		Data.IsPlayer = IsPlayer;
		// Only monster ids are copied from the party, one per entry; a null party array throws
		// here.
		Data.MonsterIdArray = new int[BattlePlayerMonsterParty.Length];
		for(int i = 0; i < BattlePlayerMonsterParty.Length; i++)
		{
			Data.MonsterIdArray[i] = BattlePlayerMonsterParty[i].MonsterId;
		}
		
		UIMultiPlayPlayerParts PlayerParts = Obj.GetComponent<UIMultiPlayPlayerParts>();
		PlayerParts.Initialize(Data);
		
		// Keeps the unit data and leader, which were not put into the row's data, for use by the
		// friend dialog.
		UserFriend NewData = new UserFriend();
		NewData.UnitData = UnitData;
		NewData.PlayerParts = PlayerParts;
		NewData.BattlePlayerMonsterLeader = BattlePlayerMonsterLeader;
		m_UserFriendList.Add(NewData);
	}

	/// <summary>
	/// コンティニュー報酬なしの場合
	/// </summary>
	public void SetNoContinueClear(AssetData[] Rewards, int ContinueCount)
	{
		// The bonus widgets are looked up by child name and hidden first; only a displayed reward
		// turns them back on.
		UITexture BonusIcon = (UITexture)m_ContinueBonusObj.transform.FindChild("BonusIcon").GetComponent<UITexture>();
		UILabel BonusNum = (UILabel)m_ContinueBonusObj.transform.FindChild("BonusNum").GetComponent<UILabel>();
		GameObject IconBG= (GameObject)m_ContinueBonusObj.transform.FindChild("BonusIconBG").gameObject;
		
		BonusIcon.gameObject.SetActive(false);
		BonusNum.gameObject.SetActive(false);
		IconBG.SetActive(false);
		
		// コンティニュー報酬がないならここで、
		if(ContinueCount <= 0)
		{
			// Only the first reward is shown, since the loop breaks after one pass. An empty array
			// leaves NoBonus true and hides the whole bonus panel, and a null array throws.
			bool NoBonus = true;
			foreach(AssetData NowReward in Rewards)
			{
				// Icon and text follow the category. For example, 500 gold gives "500G", 3 star
				// pieces give "x3", and a material with AssetValue 12 loads MonsterMaterial_0012
				// and also shows the icon background. Any other category still shows the icon and
				// number as they were last set.
				switch(NowReward.AssetCategoryId)
				{
					case AssetData.CATEGORY.STAR_PIECE:
					BonusIcon.mainTexture = (Texture2D)Resources.Load("Images/Reward/Present_icon_star", typeof(Texture));
					BonusNum.text = "x" + NowReward.AssetNum;
					break;
						
					case AssetData.CATEGORY.GAME_MONEY:
					BonusIcon.mainTexture = (Texture2D)Resources.Load("Images/Reward/Present_icon_gold", typeof(Texture));
					BonusNum.text = NowReward.AssetNum + "G";
					break;
						
					case AssetData.CATEGORY.FRIEND_POINT:
					BonusIcon.mainTexture = (Texture2D)Resources.Load("Images/Reward/Present_icon_gacha", typeof(Texture));
					BonusNum.text = NowReward.AssetNum + "Pt";
					break;
									
					case AssetData.CATEGORY.MONSTER:
					BonusIcon.mainTexture = MonsterManager.SetMonsterIconTexture(null, NowReward.AssetValue);
					BonusNum.text = "x" + NowReward.AssetNum;
					break;
					
					case AssetData.CATEGORY.MULTI_MATERIAL:
					string FileName = string.Format("Images/MonsterMaterials/MonsterMaterial_{0:0000}", NowReward.AssetValue);
					BonusIcon.mainTexture = AssetManager.LoadTexture(FileName);
					BonusNum.text = "x" + NowReward.AssetNum;
					IconBG.SetActive(true);
					break;
				}
				
				BonusIcon.gameObject.SetActive(true);
				BonusNum.gameObject.SetActive(true);
				NoBonus = false;
				break;
			}
			if(NoBonus)
			{
				m_ContinueBonusObj.SetActive(false);
			}
		}
		else
		{
			// After one or more continues, the bonus stays visible. The shader manager's Change is
			// called, paired with the Free call in SelfDestroy, and every widget, inactive ones
			// included, is tinted white at half alpha.
			m_ContinueBonusObj.GetComponent<UIAtlasChangeShaderManager>().Change(null, true);
			SetWidgetColor(m_ContinueBonusObj, new Color(1f, 1f, 1f, 0.5f));
		}
	}

	/// <summary>
	/// 初クリア報酬設定
	/// </summary>
    public void SetFirstClearRewards(AssetData[] Rewards)
	{
		// A null Rewards leaves the flag false, so NextButtonClickHandler skips the first-clear
		// step.
		if(Rewards != null)
		{
			m_FirstClearBonusFlag = true;

            m_FirstClearRewardDialogObj = Instantiate(Resources.Load("UI/Dialog/UIFirstClearRewardDialog")) as GameObject;
            m_FirstClearRewardDialogObj.transform.parent       = this.gameObject.transform;
            m_FirstClearRewardDialogObj.transform.localScale   = Vector3.one;
            m_FirstClearRewardDialogObj.GetComponent<UIFirstClearRewardDialog>().SetParameter
																(Rewards,
																"初クリアボーナス",
																NextButtonClickHandler);
			// The dialog is built hidden and parented to this screen; it appears only when
			// NextButtonClickHandler fades it in.
			m_FirstClearRewardDialogObj.SetActive(false);
		}
	}
	
	/// <summary>
	/// マルチ用ランクアップダイアログ
	/// </summary>
    public void SetMultiRankup(bool Rankup, string DungeonLevelUpMessage)
	{
		// When Rankup is false, no dialog is made and the rank-up step is skipped. The message
		// goes through Misc.AdjustReturnKeyWord before display.
		if(Rankup)
		{
			m_MultiRankupFlag = true;
			
			m_MultiRankupDialogObj = Instantiate(Resources.Load("UI/Dialog/UIMultirankupDialog")) as GameObject;
			m_MultiRankupDialogObj.transform.parent       = this.gameObject.transform;
			m_MultiRankupDialogObj.transform.localScale   = Vector3.one;
			m_MultiRankupDialogObj.GetComponent<UIMultiRankupDialog>().SetParameter(
			                                    Misc.AdjustReturnKeyWord(DungeonLevelUpMessage),
			                                    NextButtonClickHandler);
			m_MultiRankupDialogObj.SetActive(false);
		}
	}
	
	/// <summary>
	/// 演出開始
	/// </summary>
	public void StartSequence(System.Action endCallback = null)
	{
		// Only stores the end callback; the screen advances through NextButtonClickHandler.
		m_EndCallback = endCallback;
	}

	/// <summary>
	/// 次に進む
	/// </summary>
    void NextButtonClickHandler()
    {
		// Each press performs one step: the first-clear dialog if pending, else the rank-up
		// dialog, else the end sequence. Because both dialogs use this as their button handler,
		// pressing Next in one moves on to the following step.
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK);
		
		// 初クリア報酬があるなら
		if(m_FirstClearBonusFlag)
		{
			// 消す
			ScriptGameBattle2.windowFadeOutAnim(m_ResultWindowObj, GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_NONE);
			// 初クリア報酬
			ScriptGameBattle2.windowFadeinAnim(m_FirstClearRewardDialogObj, string.Empty);
			m_FirstClearRewardDialogObj.GetComponent<UIFirstClearRewardDialog>().PlayClearStumpAnim();
			
			// フラグを折る
			m_FirstClearBonusFlag = false;
		}
		else if(m_MultiRankupFlag)
		{
			ScriptGameBattle2.windowFadeOutAnim(m_ResultWindowObj, GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_NONE);
			ScriptGameBattle2.windowFadeOutAnim(m_FirstClearRewardDialogObj, GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_NONE);
			// マルチランクアップ
			ScriptGameBattle2.windowFadeinAnim(m_MultiRankupDialogObj, string.Empty);
			
			// フラグを折る
			m_MultiRankupFlag = false;
		}
		else
		{
			// With no pending dialog the sequence ends, and SeqEndFunc runs the end callback at
			// most once.
			SeqEndFunc();
		}
	}

	/// <summary>
	/// 振り返り開始
	/// </summary>
	void	SeqEndFunc( ){
		if(m_EndCallback != null)
		{
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK);
			m_EndCallback();
			m_EndCallback = null;
		}
	}
	
	/// <summary>
	/// フレンドリクエストのパラメーター登録
	/// </summary>
	void SetRequestParam(int UserId)
	{
		// Only the first row whose user id matches is used. With no match, no dialog opens and
		// m_TargetUserId keeps its previous value.
		FriendRequest FriendRequest  = m_FriendRequestObj.GetComponent<FriendRequest>();
		FriendRequest.FriendData Data = new FriendRequest.FriendData();
		
		foreach(UserFriend NowData in m_UserFriendList)
		{
			if((int)NowData.PlayerParts.PartsData.UserId == UserId)
			{
				m_TargetUserId = NowData.PlayerParts.PartsData.UserId;
				Data.Name         = NowData.PlayerParts.PartsData.UserName;
				Data.UserLv       = NowData.PlayerParts.PartsData.UserLv;
				// The login time is fixed text, not taken from the player data.
				Data.LastLoginTime = "0分前";
				Data.Comment      = NowData.PlayerParts.PartsData.Comment;
				// 登録デッキ;
				FriendRequest.SetRequestData(NowData.UnitData, NowData.BattlePlayerMonsterLeader, Data);
				// ダイアログボタンのコールバック設定
				FriendRequest.SetButtonCallback(this.pushBtnFriendYes, this.pushBtnFriendNo);

				ScriptGameBattle2.windowFadeinAnim(m_FriendRequestObj, string .Empty );
				break;
			}
		}
	}	
	
	/// <summary>
	/// フレンド申請YESボタン [FriendRequest.cs] から呼び出し
	/// </summary>
	private void pushBtnFriendYes()
	{
		// 申請受信担当&送信
		FriendRequest FriendRequest  = m_FriendRequestObj.GetComponent<FriendRequest>();
		FriendRequest.SetRequestCallback(friendRequestSuccess, friendRequestError);
		// The result arrives through friendRequestSuccess or friendRequestError, and both close
		// the request dialog and open the message window.
		FriendRequest.Request(m_TargetUserId);
	}
	
	/// <summary>
	/// フレンド申請NOボタン[FriendRequest.cs] から呼び出し
	/// </summary>
	private void pushBtnFriendNo()
	{
		ScriptGameBattle2.windowFadeOutAnim(m_FriendRequestObj, GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_NONE);
	}
	
	/// <summary>
	/// フレンド申請成功時
	/// </summary>
	private void friendRequestSuccess()
	{
		MessageWindow MessageWindow = m_MessageWindowObj.GetComponent<MessageWindow>();
		MessageWindow.SetWindowMessage("フレンド申請", "フレンド申請しました。");
		MessageWindow.SetButtonMessage("OK", this.pushBtnMessageBack, null, null );
		
		ScriptGameBattle2.windowFadeOutAnim(m_FriendRequestObj, GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_NONE);
		ScriptGameBattle2.windowFadeinAnim(m_MessageWindowObj, string .Empty );
		
		// Every row with the target id is switched to the requested status, not only the first.
		foreach(UserFriend Data in m_UserFriendList)
		{
			if((int)Data.PlayerParts.PartsData.UserId == m_TargetUserId)
			{
				Data.PlayerParts.SetFriendStatus((int)UIMultiPlayPlayerParts.TYPE.FRIEND_REQUEST);
			}
		}
	}
	
	/// <summary>
	/// フレンド申請エラー時
	/// </summary>
	private void friendRequestError(bool Error)
	{
		// The Error flag is not read; any failure shows the same message.
		MessageWindow MessageWindow = m_MessageWindowObj.GetComponent<MessageWindow>();
		MessageWindow.SetWindowMessage("フレンド申請", "フレンド申請できませんでした。");
		MessageWindow.SetButtonMessage("OK", this.pushBtnMessageBack, null, null );
		
		ScriptGameBattle2.windowFadeOutAnim(m_FriendRequestObj, GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_NONE);
		ScriptGameBattle2.windowFadeinAnim(m_MessageWindowObj, string .Empty );
	}
	
	/// <summary>
	/// メッセージ画面やめるボタン
	/// </summary>
	private void pushBtnMessageBack()
	{
		GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_OK );
		
		ScriptGameBattle2.windowFadeOutAnim(m_MessageWindowObj, GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_NONE);
	}
		
	/// <summary>
	/// 指定したオブジェクトから子要素のWidgetのカラーを変更する
	/// </summary>
	private void SetWidgetColor(GameObject Obj, Color col )
	{
		if(Obj != null)
		{
			// Passing true includes inactive children, so hidden widgets are tinted as well.
			UIWidget[] WidgetArr = (UIWidget[])Obj.transform.GetComponentsInChildren<UIWidget>(true);
			foreach(UIWidget Widget in WidgetArr)
			{
				Widget.color = col;
			}
		}
	}
	
	/// <summary>
	/// ユーザー情報のクラス
	/// </summary>
	private class UserFriend
	{
		public gb2PlayerUnit UnitData;
		public BattlePlayerMonsterList BattlePlayerMonsterLeader;
		public UIMultiPlayPlayerParts PlayerParts;
	}
}
