/*
 * Shows a confirmation dialog for one friend. It fills a leader monster icon and the name,
 * comment, level and last-login texts from the static friendData, which a caller must set before
 * Show runs.
 */
using UnityEngine;

public class FriendRequestConfirmationDialog : CommonDialog
{
	public static FriendRequestConfirmationDialog instance = null;

	/// <summary>
	/// Show reads this for every child it found without a null check, so it must be assigned first;
	/// OnDestroy resets it to null.
	/// </summary>
	public static userFriendData friendData = null;



	protected GameObject monsterIcon = null;

	public GameObject deleteButton = null;

	private GameStringsFont lvText;

	private GameStringsFont lastTimeText;

	private GameStringsFont nameTextFont;

	private GameStringsFont commentTextFont;

	protected override void Awake()
	{
		base.Awake();
		instance = this;
	}

	private void OnDestroy()
	{
		base.OnDestroy();
		
		// Clearing both statics after destruction keeps later callers from reaching this dialog or
		// its friend.
		instance = null;

		friendData = null;
	}

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);

		// Each field keeps only the first child whose name matches, and the else-if chain assigns
		// at most one field per child.
		if (monsterIcon == null
		&& tran.name == "Monster")
		{
			monsterIcon = tran.gameObject;
		}
		else
		if (lastTimeText == null
		&& tran.name == "LastPlayFont")
		{
			lastTimeText = tran.GetComponent<GameStringsFont>();
		}
		else
		if (nameTextFont == null
		&& tran.name == "UserName")
		{
			nameTextFont = tran.GetComponent<GameStringsFont>();
		}
		else
		if (commentTextFont == null
		&& tran.name == "CommentFont")
		{
			commentTextFont = tran.GetComponent<GameStringsFont>();
		}
		else
		if (lvText == null
		&& tran.name == "Lv2")
		{
			lvText = tran.GetComponent<GameStringsFont>();
		}
	}

	public override void Show
	(
		System.Action<int> f
	,	float sizeX
	,	float sizeY
	,	float aT
	)
	{

		base.Show(f, sizeX, sizeY, aT);



		if (null != monsterIcon)
		{
			MonsterData d = new MonsterData();

			// The leader monster is copied into a fresh MonsterData, then an icon is built under
			// monsterIcon and its prefab is reparented there.
			d = MonsterManager.ReplaceUserMonster(d, friendData.LeaderMonster);

			d = MonsterManager.CreateMonsterIcon(d, monsterIcon.transform, false, true, true);

			d.MonsterPrefab.transform.parent = monsterIcon.transform;
		}

		if (null != lastTimeText)
		{
			lastTimeText.text = friendData.LoginTime;
		}

		if (null != nameTextFont)
		{
			nameTextFont.text = friendData.UserName;
		}

		if (null != commentTextFont)
		{
			commentTextFont.text = friendData.Description;
		}

		if (null != lvText)
		{
			lvText.text = friendData.UserLevel.ToString();
		}
		
	}
}
