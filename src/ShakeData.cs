//ふるふる
// ふるふるデータ
public class ShakeData
{
	public enum SHAKE_STATUS
	{
		INVALID,//選択していない
		WAIT,//放置中
		SUCCESS,//選択成功
	}

	/// <summary>
	/// Starts at -1 in the constructor rather than 0.
	/// </summary>
	private int shakeMonsterSelectUser;// ふられて状態中のユーザID
	private SHAKE_STATUS shakeMonsterStatus;// 自分の放置状態

	public ShakeMonsterTopInfo shakeMonsterTopInfo;
	public ShakeMonsterUserListItem[] shakeMonsterUserListItems;
	public ShakeMonsterHistoryDetail[] shakeMonsterResultDetails;// 結果発表 対象履歴リスト
	public ShakeMonsterUserHistoryListItem[] shakeMonsterUserHistoryListItems;// 履歴画面 対象リスト
	public ShakeMonsterHistoryListItem[] shakeMonsterHistoryListItems;// 履歴画面 履歴一覧
	public ShakeMonsterHistoryDetail shakeMonsterHistoryDetail;// 履歴画面 詳細
	public ShakeMonsterAlbumData shakeMonsterAlbumData;// ふるふるアルバム
	public ShakeMonsterRewardListItem[] shakeMonsterRewardListItems;// 報酬一覧

	/// <summary>
	/// Every array starts empty and every single object is created, so UpdateOnClient can loop over
	/// and call into them on a fresh instance.
	/// </summary>
	public ShakeData()
	{
		shakeMonsterSelectUser = -1;
		shakeMonsterStatus = SHAKE_STATUS.INVALID;
		shakeMonsterTopInfo = new ShakeMonsterTopInfo();
		shakeMonsterUserListItems = new ShakeMonsterUserListItem[0];
		shakeMonsterResultDetails = new ShakeMonsterHistoryDetail[0];
		shakeMonsterUserHistoryListItems = new ShakeMonsterUserHistoryListItem[0];
		shakeMonsterHistoryListItems = new ShakeMonsterHistoryListItem[0];
		shakeMonsterHistoryDetail = new ShakeMonsterHistoryDetail();
		shakeMonsterAlbumData = new ShakeMonsterAlbumData();
		shakeMonsterRewardListItems = new ShakeMonsterRewardListItem[0];
	}

	public int ShakeMonsterSelectUser
	{
		get { return shakeMonsterSelectUser; }
		set { shakeMonsterSelectUser = value; }
	}

	public SHAKE_STATUS ShakeMonsterStatus
	{
		get { return shakeMonsterStatus; }
		set { shakeMonsterStatus = value; }
	}

	/// <summary>
	/// Forwards the frame tick to the objects that carry a ShakeMonsterUserStatus countdown: the
	/// user list, the user history list, the result details and the single history detail. The
	/// history list, album, top info and reward list are not ticked. Every array element and
	/// shakeMonsterHistoryDetail must be non-null here, since they are public fields that callers
	/// can replace.
	/// </summary>
	public void UpdateOnClient(float deltaTime)
	{
		for (int i = 0; i < shakeMonsterUserListItems.Length; ++i)
		{
			shakeMonsterUserListItems[i].UpdateOnClient(deltaTime);
		}

		for (int i = 0; i < shakeMonsterUserHistoryListItems.Length; ++i)
		{
			shakeMonsterUserHistoryListItems[i].UpdateOnClient(deltaTime);
		}

		for (int i = 0; i < shakeMonsterResultDetails.Length; ++i)
		{
			shakeMonsterResultDetails[i].UpdateOnClient(deltaTime);
		}

		shakeMonsterHistoryDetail.UpdateOnClient(deltaTime);
	}
}
