// The colosseum party check before a league battle (ColosseumPartyCheckView, which the league
// confirm's start opens once): the attack party's members whose action skill the season bans
// (COLOSSEUM_GET_INFO's invalidActionSkillIds) are listed, and OK goes on to the battle's start.
using System.Linq;
using UnityEngine;
using Xunit;

public partial class ApiJobTests
{
	[Fact]
	public void ThePartyCheckBeforeALeagueBattleListsTheMembersWithABannedSkill()
	{
		SceneMonsterManager();
		foreach (int master in new[] { APIAccessId.MASTER_GET_MONSTER, APIAccessId.MASTER_GET_MONSTER_ACTION_SKILL })
			Assert.Equal("ok", Access(master));
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		Singleton<MonsterManager>.Instance.setMonsterManagerData();
		Assert.Equal("ok", Access(APIAccessId.COLOSSEUM_GET_INFO));
		MonsterParty party = MonsterManager.GetCurrentMonsterPartyAtack();
		int members = party.monsterData.Count(m => m != null);
		Assert.True(members > 1);

		GameObject go = GUIManager.LoadCommonGUI("Colosseum/UIColosseumPartyCheckView", client.gameObject);
		ColosseumPartyCheckView view = go.GetComponent<ColosseumPartyCheckView>();
		bool ok = false;
		view.SetButtonAction(() => ok = true, () => { });
		view.CheckMonsterList(ColosseumPartyCheckView.TYPE.BATTLE, party.monsterData);
		Assert.True(go.activeSelf);		// shown: each member has the banned skill 1
		Assert.Equal(members, go.GetComponentInChildren<ColosseumPartyCheckSelectListPanel>().partObjs.Count);
		Assert.False(ok);

		view.SendMessage("PushOkButton");
		Assert.True(ok);
	}
}
