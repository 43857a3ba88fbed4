/*
 * Adds a leader-monster icon and a user name to the shared status row. Base Awake walks the
 * hierarchy through the virtual InitChild, so this override captures both objects at any depth.
 * SetListInfo stores the item, lets the base class draw the status, then fills in the name and
 * icon texture.
 */
using UnityEngine;

public class GUIScreenMShakeUserInfo : GUIScreenMShakeUserStatus {

	private ShakeMonsterUserListItem myListInfo;

	protected GameObject monsterIcon;
	private string iconStr;

	protected override void InitChild(Transform tran ) {
		base.InitChild(tran);

		// モンスターのアイコン
		if ( monsterIcon == null && tran.name == "monsterIcon" ) {
			monsterIcon = tran.gameObject;
		}

		// ユーザーのネーム
		if ( userNameText == null && tran.name == "UserName" ) {
			userNameText = tran.GetComponent<GameStringsFont>();
		}

		// This is cleared again on every child visited during the walk, not only once.
		iconStr = string.Empty;
	}

	public void SetListInfo (ShakeMonsterUserListItem InListInfo) {
		myListInfo = InListInfo;
		base.SetListInfo(InListInfo);

		// This runs after base.SetListInfo, whose immediate Update has already drawn the status,
		// so the name and icon come last; until an item is set, SetView returns at once.
		SetView();
	}

	private void SetView() {
		if (myListInfo == null) {
			return;
		}

		if ( userNameText != null ) {
			userNameText.text = myListInfo.UserName;
		}
		if ( monsterIcon != null ) {
			MonsterManager.SetMonsterIconTexture(monsterIcon.renderer.material, myListInfo.LeaderMonsterId);
		}
	}
}
