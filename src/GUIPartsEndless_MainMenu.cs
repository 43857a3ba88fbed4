/*
 * Fills one friend-history row. It shows or hides the New marker, writes the time, the friend name
 * and the floor with a "階" suffix, and shows one of two groups based on ChampionFlg. It then puts
 * the leader monster's icon texture on ICON_MONSTER's material. OnDestroy clears each assigned
 * child object.
 */
using UnityEngine;

public class GUIPartsEndless_MainMenu : GUIListPart
{
	[SerializeField] GameObject New;
	[SerializeField] GameStringsFont Time;
	[SerializeField] GameStringsFont Name;
	[SerializeField] GameStringsFont Floor;
	[SerializeField] GameObject FriendParent;			//友達
	[SerializeField] GameObject TopParent;				//友達いる
	[SerializeField] GameObject ICON_MONSTER;			//モンスターアイコン

	public void SetHistoryData(EndlessDungeonFriendHistory history, bool is_new)
	{
		if(is_new)
			New.SetActive(true);
		else
			New.SetActive(false);

		Time.text			= history.Time;
		Name.text			= history.FriendName;
		Floor.text			= history.Floor + "階";

		// Both groups are hidden first, so exactly one ends up active. A ChampionFlg of 1 picks
		// TopParent, and any other value picks FriendParent.
		FriendParent.SetActive(false);
		TopParent.SetActive(false);
		if(history.ChampionFlg == 1){
			TopParent.SetActive(true);
		}
		else{
			FriendParent.SetActive(true);
		}

		MonsterManager.SetMonsterIconTexture( ICON_MONSTER.renderer.material, history.LeaderMonsterId );
	}

	void OnDestroy()
	{
		base.OnDestroy();

		if(New != null)
			Util.ex2dGoClear(New.gameObject);

		if(Time != null)
			Util.ex2dGoClear(Time.gameObject);

		if(Name != null)
			Util.ex2dGoClear(Name.gameObject);

		if(Floor != null)
			Util.ex2dGoClear(Floor.gameObject);

		if(FriendParent != null)
			Util.ex2dGoClear(FriendParent.gameObject);

		if(TopParent != null)
			Util.ex2dGoClear(TopParent.gameObject);

		if(ICON_MONSTER != null)
			Util.ex2dGoClear(ICON_MONSTER.gameObject);
	}
}
