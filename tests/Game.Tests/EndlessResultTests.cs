// The endless run's result on the fixture of ApiJobTests.cs: the end of a run (090203) brings the rewards of
// the floors reached for the first time, read from the reward master into the result, given once (star pieces
// in the next user info), and the reward dialog that the battle's end opens (CMDEndlessDungeonReward) lists
// the dungeon's floor rewards.
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

public partial class ApiJobTests
{
	[Fact]
	public void AnEndlessRunsFloorRewardsComeOnceAndTheRewardDialogListsThem()
	{
		WorldMasters();
		Assert.Equal("ok", Access(APIAccessId.MASTER_GET_WORLD_ENDLESS_DUNGEON_REWARD));
		Assert.Equal("ok", Access(APIAccessId.WORLD_GET_ENDLESS_DUNGEON_INFO, new APIAccessParameter { m_nWorldId = 5 }));
		player.Stamina = player.StaminaMax;
		int starPieces = masterDataManager.Instance.userDataInfo.StarPiece;
		WorldQuestData world = masterDataManager.Instance.worldQuestData;

		// a run of the tower's first dungeon to its third floor, as the battle's end sends it
		GameManager.instance.SelectDungeonId = ServerState.ENDLESS_STAGE_ID * 100 + 1;
		var run = new APIAccessParameter { m_nWorldDungeonIdForStart = GameManager.instance.SelectDungeonId, m_nWorldDungeonBattleFloorReached = 3 };
		Assert.Equal("ok", Access(APIAccessId.WORLD_ENDLESS_DUNGEON_START, run));
		Assert.Equal(3, world.endlessDungeonRewards.Length);		// the dungeon's rewards: floors 2, 3 and 5
		Assert.Equal("ok", Access(APIAccessId.WORLD_ENDLESS_DUNGEON_RESULT, run));
		Assert.Equal(new[] { 2, 3 }, world.dungeonResultData.EndlessRewards.Select(r => r.NeedFloorNum));
		Assert.Equal(starPieces + 1 + 1, masterDataManager.Instance.userDataInfo.StarPiece);	// the floor 2 reward and the first clear's

		// the reward dialog as the battle's end shows it, its view shown as its prefab shows it
		StageScene();
		GUIManager.ShowCommonDialog(idx => { }, false, "CMDEndlessDungeonReward");
		EngineHost.Step();
		GameObject view = GameObject.Find("GUI/CMDEndlessDungeonReward/View");
		view.GetComponent<GUIViewEndless_Reward>().ShowGUI();
		EngineHost.Step();
		Assert.Equal(3, view.GetComponentsInChildren<GUIPartsEndless_Reward>(true).Count(p => p.name.StartsWith("RewardList_")));

		// the same floors again: nothing more
		Assert.Equal("ok", Access(APIAccessId.WORLD_ENDLESS_DUNGEON_START, run));
		Assert.Equal("ok", Access(APIAccessId.WORLD_ENDLESS_DUNGEON_RESULT, run));
		Assert.Empty(world.dungeonResultData.EndlessRewards);
		Assert.Equal(starPieces + 2, masterDataManager.Instance.userDataInfo.StarPiece);
	}
}
