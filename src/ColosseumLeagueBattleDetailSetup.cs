/*
 * Holds the starting state of a battle: the environment, each side's monster array and a config.
 * All four are created empty in the constructor, so they can be read before being set.
 * CreateDummyDataSetup in ColosseumLeagueBattleDetail fills one of these with two five-monster
 * teams and an environment capped at 20 turns.
 */
using UnityEngine;

public class ColosseumLeagueBattleDetailSetup
{
	private ColosseumLeagueBattleDetailSetupEnvironment environment;
	private ColosseumLeagueBattleDetailSetupMonster[] monstersOwn;
	private ColosseumLeagueBattleDetailSetupMonster[] monstersOpponent;
	private ColosseumLeagueBattleDetailSetupConfig config;

	public ColosseumLeagueBattleDetailSetup()
	{
		environment = new ColosseumLeagueBattleDetailSetupEnvironment();
		monstersOwn = new ColosseumLeagueBattleDetailSetupMonster[0];
		monstersOpponent = new ColosseumLeagueBattleDetailSetupMonster[0];
		config = new ColosseumLeagueBattleDetailSetupConfig();
	}

	public ColosseumLeagueBattleDetailSetupEnvironment Environment {
		get { return environment; }
		set { environment = value; }
	}

	public ColosseumLeagueBattleDetailSetupMonster[] MonstersOwn {
		get { return monstersOwn; }
		set { monstersOwn = value; }
	}

	public ColosseumLeagueBattleDetailSetupMonster[] MonstersOpponent {
		get { return monstersOpponent; }
		set { monstersOpponent = value; }
	}

	public ColosseumLeagueBattleDetailSetupConfig Config {
		get { return config; }
		set { config = value; }
	}

	public void DumpLog()
	{
	}
}
