/*
 * Extends the shared monster base, which carries the user id and slot index, with remaining turns
 * and HP. Its DumpLog(int) is a separate overload from the base DumpLog().
 */
using UnityEngine;

public class ColosseumLeagueBattleDetailFinishUserMonster : ColosseumLeagueBattleDetailMonsterBase
{
	private int rest_turn;
	private int hp;

	public ColosseumLeagueBattleDetailFinishUserMonster()
	{
		rest_turn = 0;
		hp = 0;
	}

	public int RestTurn {
		get { return rest_turn; }
		set { rest_turn = value; }
	}

	public int Hp {
		get { return hp; }
		set { hp = value; }
	}

	public void DumpLog(int id)
	{
	}
}
