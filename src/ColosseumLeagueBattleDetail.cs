/*
 * Holds a league battle in three parts: setup, turns and finish, each created empty in the
 * constructor. When APIAgent.Instance.IsOnline is false, CreateDummyData fills the setup with
 * fixed sample teams; when it is true, the object is left unchanged.
 */
using UnityEngine;

public class ColosseumLeagueBattleDetail
{
	private ColosseumLeagueBattleDetailSetup setup;
	private ColosseumLeagueBattleDetailTurn[] turns;
	private ColosseumLeagueBattleDetailFinish finish;

	public ColosseumLeagueBattleDetail()
	{
		setup = new ColosseumLeagueBattleDetailSetup();
		turns = new ColosseumLeagueBattleDetailTurn[0];
		finish = new ColosseumLeagueBattleDetailFinish();
	}

	public ColosseumLeagueBattleDetailSetup Setup {
		get { return setup; }
		set { setup = value; }
	}

	public ColosseumLeagueBattleDetailTurn[] Turns {
		get { return turns; }
		set { turns = value; }
	}

	public ColosseumLeagueBattleDetailFinish Finish {
		get { return finish; }
		set { finish = value; }
	}

	private void CreateDummyDataSetup()
	{
		// Replaces the whole setup, so any earlier environment, teams or config are discarded and
		// the config returns to its default.
		setup = new ColosseumLeagueBattleDetailSetup();

		ColosseumLeagueBattleDetailSetupMonster[] monstersOwn = new ColosseumLeagueBattleDetailSetupMonster[5];
		ColosseumLeagueBattleDetailSetupMonster[] monstersOpponent = new ColosseumLeagueBattleDetailSetupMonster[5];

		// These are parallel arrays indexed by slot, each with five values to match the team size
		// of 5.
		int[] monsterIds = new int[] { 1, 4, 7, 496, 498 };
		int[] maxHps = new int[] { 1100, 1200, 1300, 1400, 1500 };
		int[] actionSkillIds = new int[] { 14, 2, 3, 4, 5 };
		int[] autoSkillIds = new int[] { 1, 2, 3, 4, 5 };
		int[] restTurns = new int[] { 6, 5, 4, 3, 2 };

		for (int i = 0; i < monstersOwn.Length; i++) {
			monstersOwn[i] = new ColosseumLeagueBattleDetailSetupMonster();
			// The own team uses user id 1 and the opponent uses 2; apart from that, the two teams
			// are identical, with MonsterIndex equal to the slot.
			monstersOwn[i].UserId = 1;
			monstersOwn[i].MonsterIndex = i;
			monstersOwn[i].MonsterId = monsterIds[i];
			monstersOwn[i].MaxHp = maxHps[i];
			monstersOwn[i].ActionSkillId = actionSkillIds[i];
			monstersOwn[i].AutoSkillId = autoSkillIds[i];
			monstersOwn[i].RestTurn = restTurns[i];
		}

		for (int i = 0; i < monstersOpponent.Length; i++) {
			monstersOpponent[i] = new ColosseumLeagueBattleDetailSetupMonster();
			monstersOpponent[i].UserId = 2;
			monstersOpponent[i].MonsterIndex = i;
			monstersOpponent[i].MonsterId = monsterIds[i];
			monstersOpponent[i].MaxHp = maxHps[i];
			monstersOpponent[i].ActionSkillId = actionSkillIds[i];
			monstersOpponent[i].AutoSkillId = autoSkillIds[i];
			monstersOpponent[i].RestTurn = restTurns[i];
		}

		setup.MonstersOwn = monstersOwn;
		setup.MonstersOpponent = monstersOpponent;

		ColosseumLeagueBattleDetailSetupEnvironment environment = new ColosseumLeagueBattleDetailSetupEnvironment();
		// Sample battles are capped at 20 turns.
		environment.MaxTurn = 20;
		setup.Environment = environment;
	}

	private void CreateDummyDataTurns()
	{
	}

	// オフライン時のみダミーデータを作成する
	public void CreateDummyData()
	{
		// When online, this returns before touching anything, so data loaded from the server is
		// kept.
		if (APIAgent.Instance.IsOnline) {
			return;
		}
		CreateDummyDataSetup();
		CreateDummyDataTurns();
	}

	public void DumpLog()
	{
	}
}
