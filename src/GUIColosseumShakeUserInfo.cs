using UnityEngine;

/// <summary>
/// One user row of the colosseum shake (対戦相手) list: name, level, comment and the leader
/// monster's icon, with a battle button that the confirm screen hides.
/// </summary>
public class GUIColosseumShakeUserInfo : GUIListPart
{
	//参照
	[SerializeField] private GameStringsFont	gsfUserName;		// ユーザー名
	[SerializeField] private GameStringsFont	gsfUserLevel;		// ユーザーレベル
	[SerializeField] private GameStringsFont	gsfComment;			// 一言コメント
	[SerializeField] private GameObject			goMonsterIcon;		// リーダーモンスターアイコン
	[SerializeField] private GameObject			goBtnBattle;		// 対戦ボタン

	//メンバ変数
	private string	userName	= string.Empty;		// ユーザー名
	private int		userLevel	= 0;				// ユーザーレベル
	private string	comment		= string.Empty;		// 一言コメント
	private int		monsterId	= 0;				// リーダーモンスターID

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
		// 未設定の参照はプレハブの子の名前で拾う
		switch (tran.name)
		{
		case "UserName":	if (gsfUserName == null) gsfUserName = tran.GetComponent<GameStringsFont>(); break;
		case "UserLevel":	if (gsfUserLevel == null) gsfUserLevel = tran.GetComponent<GameStringsFont>(); break;
		case "Comment":		if (gsfComment == null) gsfComment = tran.GetComponent<GameStringsFont>(); break;
		case "monsterIcon":	if (goMonsterIcon == null) goMonsterIcon = tran.gameObject; break;
		case "BtnBattle":	if (goBtnBattle == null) goBtnBattle = tran.gameObject; break;
		}
	}

	public override void ShowGUI()
	{
		base.ShowGUI();
		SetCommonUI();
	}

	private void SetCommonUI()
	{
		if (gsfUserName != null) {
			gsfUserName.text = userName;
		}
		if (gsfUserLevel != null) {
			gsfUserLevel.text = userLevel.ToString();
		}
		if (gsfComment != null) {
			gsfComment.text = comment;
		}
		if (goMonsterIcon != null && monsterId > 0) {
			MonsterManager.SetMonsterIconTexture(goMonsterIcon.renderer.material, monsterId);
		}
	}

	//リストにデータセットしたい時に利用
	public void SetListInfo(userFriendData _data)
	{
		// 表示はShowGUIで行うので、ここではデータだけコピーする
		userName	= _data.UserName;
		userLevel	= _data.UserLevel;
		comment		= _data.Description;
		monsterId	= (_data.LeaderMonster != null) ? _data.LeaderMonster.MonsterId : 0;
		SetCommonUI();
	}

	//対戦ボタンの表示切替（確認画面では非表示）
	public void SetButtonActive(bool flg)
	{
		if (goBtnBattle != null) {
			goBtnBattle.SetActive(flg);
		}
	}
}
