using System;
using UnityEngine;

/// <summary>
/// One player's panel in multiplayer (room members, join requests, the quest score): name, level,
/// comment, dungeon level, status, party icons and the friend state with its request button.
/// Filled by Initialize; PartsData keeps the data it was given.
/// </summary>
public class UIMultiPlayPlayerParts : UIBase
{
	/// <summary>
	/// 表示の種類
	/// </summary>
	public enum LIST_TYPE
	{
		NORMAL = 0,		// 通常
	}

	/// <summary>
	/// フレンド状態（サーバーの isFriend と同じ値）
	/// </summary>
	public enum TYPE
	{
		NOT_FRIEND = 0,		// フレンドではない
		FRIEND,				// フレンド
		FRIEND_REQUEST,		// フレンド申請済み
	}

	/// <summary>
	/// 初期化データ
	/// </summary>
	public class PlayerPartsData
	{
		public int Type;						// LIST_TYPE
		public bool IsPlayer;					// 自分か
		public int UserId;
		public string UserName = string.Empty;
		public int UserLv;
		public string Comment = string.Empty;
		public int TotalDamage;					// 与えたダメージ合計
		public int DungeonLevel;
		public int FriendStatus;				// TYPE
		public int Hp;
		public int Atk;
		public int Magic;
		public int[] MonsterIdArray = new int[0];	// パーティのモンスターID（0は空き）
		public Action<int> FriendRequestCallback;	// フレンド申請ボタン（引数はUserId）
		public Action PressPlayerSettingCallback;	// プレイヤー設定ボタン
	}

	#region Workプレハブデータ
	[SerializeField] UILabel userName;
	[SerializeField] UILabel userLv;
	[SerializeField] UILabel comment;
	[SerializeField] UILabel dungeonLevel;
	[SerializeField] UILabel totalDamage;
	[SerializeField] UILabel hp;
	[SerializeField] UILabel atk;
	[SerializeField] UILabel magic;
	[SerializeField] UITexture[] monsterIcons;
	[SerializeField] GameObject playerMark;			// 自分のマーク
	[SerializeField] GameObject friendMark;			// フレンドのマーク
	[SerializeField] GameObject friendRequestButton;	// フレンド申請ボタン
	[SerializeField] GameObject friendRequestedMark;	// 申請済みのマーク
	#endregion

	PlayerPartsData partsData = new PlayerPartsData();

	public PlayerPartsData PartsData
	{
		get { return partsData; }
	}

	/// <summary>
	/// データを受け取って表示する
	/// </summary>
	public void Initialize(PlayerPartsData data)
	{
		partsData = data;

		if (userName != null) userName.text = data.UserName;
		if (userLv != null) userLv.text = data.UserLv.ToString();
		if (comment != null) comment.text = data.Comment;
		if (dungeonLevel != null) dungeonLevel.text = data.DungeonLevel.ToString();
		if (totalDamage != null) totalDamage.text = data.TotalDamage.ToString();
		if (hp != null) hp.text = data.Hp.ToString();
		if (atk != null) atk.text = data.Atk.ToString();
		if (magic != null) magic.text = data.Magic.ToString();
		if (playerMark != null) playerMark.SetActive(data.IsPlayer);

		// パーティのアイコン（足りない枠・空き枠は非表示）
		if (monsterIcons != null)
		{
			for (int i = 0; i < monsterIcons.Length; i++)
			{
				if (monsterIcons[i] == null) continue;
				int monsterId = (data.MonsterIdArray != null && i < data.MonsterIdArray.Length) ? data.MonsterIdArray[i] : 0;
				monsterIcons[i].gameObject.SetActive(monsterId > 0);
				if (monsterId > 0)
				{
					String fileName = String.Format("Images/MonsterIcons/MonsterIcon_{0:D4}", monsterId);
					monsterIcons[i].mainTexture = AssetManager.LoadTexture(fileName, 1, 1, TextureFormat.ARGB4444, false, false);
				}
			}
		}

		SetFriendStatus(data.FriendStatus);
	}

	/// <summary>
	/// フレンド状態の表示を切り替える。自分にはフレンド表示も申請ボタンも出さない
	/// </summary>
	public void SetFriendStatus(int status)
	{
		partsData.FriendStatus = status;
		bool isOther = !partsData.IsPlayer;
		if (friendMark != null) friendMark.SetActive(isOther && status == (int)TYPE.FRIEND);
		if (friendRequestButton != null) friendRequestButton.SetActive(isOther && status == (int)TYPE.NOT_FRIEND && partsData.FriendRequestCallback != null);
		if (friendRequestedMark != null) friendRequestedMark.SetActive(isOther && status == (int)TYPE.FRIEND_REQUEST);
	}

	/// <summary>
	/// フレンド申請ボタン（プレハブのボタンから呼ばれる）
	/// </summary>
	void OnPressFriendRequest()
	{
		if (partsData.FriendRequestCallback != null)
		{
			partsData.FriendRequestCallback(partsData.UserId);
		}
	}

	/// <summary>
	/// プレイヤー設定ボタン（プレハブのボタンから呼ばれる）
	/// </summary>
	void OnPressPlayerSetting()
	{
		if (partsData.PressPlayerSettingCallback != null)
		{
			partsData.PressPlayerSettingCallback();
		}
	}
}
