// The puzzle board, through GameBattle2's own board code: deletePuzzle2 finds a row of three equal
// eggs, deleteCheckPuzzleDelete removes them, dropCheckDorpPuzzle lets the eggs above fall in, and
// gb2Puzzle.manager (called by puzzleManager every frame) plays the delete and the fall.
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class BattleTests
{
	const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

	static object Get(object o, string name) { return o.GetType().GetField(name, Any).GetValue(o); }
	static void Set(object o, string name, object value) { o.GetType().GetField(name, Any).SetValue(o, value); }
	static object Call(object o, string name, params object[] args) { return o.GetType().GetMethod(name, Any).Invoke(o, args); }

	static T[][] Board<T>(T value)
	{
		var b = new T[8][];
		for (int x = 0; x < 8; x++) { b[x] = new T[6]; for (int y = 0; y < 6; y++) b[x][y] = value; }
		return b;
	}

	// the egg prefab as initPuzzle expects it: a root with a "PieceSprite" child
	static GameObject EggPrefab()
	{
		var egg = new GameObject("egg");
		var piece = new GameObject("PieceSprite");
		piece.transform.parent = egg.transform;
		piece.AddComponent<UISprite>();
		piece.AddComponent<UISpriteAnimation>();
		return egg;
	}

	[Fact]
	public void RowOfThreeIsRemovedAndTheEggsAboveFallIn()
	{
		EngineHost.Reset();
		new GameObject("sound").AddComponent<GameSoundManager>();

		// The battle object stays inactive: its Awake/Start (the whole battle set-up) do not run and
		// its coroutines (particles, labels) are not started; the board is set up as its start does.
		var root = new GameObject("GameBattle2");
		root.SetActive(false);
		var gb = root.AddComponent<GameBattle2>();
		var panel = new GameObject("eggPanel");
		Set(gb, "eggPanel", panel);
		Set(gb, "puzzlePrefab", EggPrefab());
		var bg = new GameObject("eggBg");
		bg.AddComponent<UISprite>();
		bg.AddComponent<UnitLightAnim>();
		Set(gb, "puzzleBgPrefab", bg);

		var mas = Array.CreateInstance(typeof(GameBattle2.PUZZLE_MAS[]), 8);
		for (int x = 0; x < 8; x++)
		{
			var column = new GameBattle2.PUZZLE_MAS[6];
			for (int y = 0; y < 6; y++)
			{
				column[y].x = -272 + 78 * x;
				column[y].y = -200 + 78 * y;
				column[y].pzl = -1;
			}
			mas.SetValue(column, x);
		}
		Set(gb, "pzlMas", mas);
		foreach (var name in new[] { "checkPzlHor", "checkPzlVar", "checkPzlBom", "checkMovePzl", "checkPzlDeleteHor",
			"checkPzlDeleteVar", "checkPzlDeleteBom", "checkBomUse", "checkCreateBom", "checkCreateBlock" })
			Set(gb, name, Board(false));
		foreach (var name in new[] { "setEggEffectColor", "keepBomSubColor", "tutorialEggType" })
			Set(gb, name, Board(gb2Puzzle._PZL_TYPE._PZL_TYPE_NONE));
		Set(gb, "setBomMas", Board(gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE));
		Set(gb, "shuffleCheck", Board(-1));
		Set(gb, "unitData", new gb2PlayerUnit[0]);
		Set(gb, "eggBreakParticleObj", new GameObject[0]);
		// every effect slot busy, so a removed egg does not look for a free particle object
		var effects = (Array)Get(gb, "effectData");
		for (int i = 0; i < effects.Length; i++)
		{
			object slot = effects.GetValue(i);
			slot.GetType().GetField("effectState").SetValue(slot, Enum.Parse(slot.GetType().GetField("effectState").FieldType, "_EFFECT_STATE_ACTIVE"));
			effects.SetValue(slot, i);
		}

		// 48 eggs, made by GameBattle2 itself
		var pzl = gb.Pzl;
		for (int i = 0; i < 48; i++)
		{
			pzl[i] = new gb2Puzzle(gb);
			Call(gb, "initPuzzle", i);
		}
		// a 2x2 pattern of blue, yellow, green and purple has no row of three; the bottom row
		// starts with three reds
		int n = 0;
		for (int x = 0; x < 8; x++)
			for (int y = 0; y < 6; y++, n++)
			{
				var type = (x < 3 && y == 0) ? gb2Puzzle._PZL_TYPE._PZL_TYPE_RED
					: (gb2Puzzle._PZL_TYPE)(1 + x % 2 + 2 * (y % 2));
				gb.PzlMas[x][y].pzl = n;
				pzl[n].setPuzzle(type, gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE, gb2Puzzle._OPTION_TYPE._OPTION_TYPE_NONE, gb.PzlMas[x][y].x, gb.PzlMas[x][y].y);
			}
		int[] red = { gb.PzlMas[0][0].pzl, gb.PzlMas[1][0].pzl, gb.PzlMas[2][0].pzl };
		int[] above = { gb.PzlMas[0][1].pzl, gb.PzlMas[1][1].pzl, gb.PzlMas[2][1].pzl };
		int untouched = gb.PzlMas[3][1].pzl;

		// found: exactly the three reds are marked as a horizontal run
		Assert.True((bool)Call(gb, "deletePuzzle2", true));
		var hor = (bool[][])Get(gb, "checkPzlDeleteHor");
		for (int x = 0; x < 8; x++)
			for (int y = 0; y < 6; y++)
				Assert.Equal(x < 3 && y == 0, hor[x][y]);

		// removed: the cells are emptied and the eggs play their delete animation until they are free
		Call(gb, "deleteCheckPuzzleDelete");
		for (int x = 0; x < 3; x++) Assert.Equal(-1, gb.PzlMas[x][0].pzl);
		Assert.Equal(3, (int)Call(gb, "allCheckPzlStateNum", gb2Puzzle._PZL_STATE._PZL_STATE_DELETE));
		for (int frame = 0; frame < 60 && (int)Call(gb, "allCheckPzlStateNum", gb2Puzzle._PZL_STATE._PZL_STATE_DELETE) > 0; frame++)
		{
			EngineHost.Step(1f / 60f);
			Call(gb, "puzzleManager");
		}
		foreach (int i in red)
		{
			Assert.Equal(gb2Puzzle._PZL_STATE._PZL_STATE_NONE, pzl[i].state);
			Assert.False(pzl[i].obj.activeSelf);
		}

		// fall in: each egg above drops one cell, the column is refilled from the top, and after the
		// drop frames every egg is live again in its new cell
		Call(gb, "dropCheckDorpPuzzle");
		for (int x = 0; x < 3; x++)
		{
			Assert.Equal(above[x], gb.PzlMas[x][0].pzl);
			Assert.Equal(gb2Puzzle._PZL_STATE._PZL_STATE_DROP, pzl[above[x]].state);
			Assert.NotEqual(-1, gb.PzlMas[x][5].pzl);
		}
		Assert.Equal(untouched, gb.PzlMas[3][1].pzl);
		for (int frame = 0; frame < 60 && !(bool)Call(gb, "allCheckPzlState", gb2Puzzle._PZL_STATE._PZL_STATE_LIVE); frame++)
		{
			EngineHost.Step(1f / 60f);
			Call(gb, "puzzleManager");
		}
		Assert.True((bool)Call(gb, "allCheckPzlState", gb2Puzzle._PZL_STATE._PZL_STATE_LIVE));
		for (int x = 0; x < 3; x++)
		{
			Assert.Equal(gb.PzlMas[x][0].y, pzl[above[x]].getLocalPos().y);
			Assert.Equal(gb.PzlMas[x][0].x, pzl[above[x]].getLocalPos().x);
		}
		Assert.Equal(gb.PzlMas[3][1].y, pzl[untouched].getLocalPos().y);
	}

	// two units whose auto skill revives the party, at 30% and then 50%: the party revives once, at
	// 50%, and only that unit's revival is used up
	[Fact]
	public void ARevivalUsesUpOnlyTheUnitWhoseRateIsTaken()
	{
		EngineHost.Reset();
		var root = new GameObject("GameBattle2");
		root.SetActive(false);
		var gb = root.AddComponent<GameBattle2>();
		var units = new gb2PlayerUnit[2];
		for (int i = 0; i < 2; i++)
		{
			units[i] = (gb2PlayerUnit)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(gb2PlayerUnit));
			units[i].skillData = (gb2PlayerUnitSkillData)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(gb2PlayerUnitSkillData));
			units[i].skillData.autoRevivalPoint = i == 0 ? 30 : 50;
			units[i].skillData.autoRevivalNum = 1;
		}
		Set(gb, "unitData", units);

		Assert.True((bool)Call(gb, "checkAutoSkillRevival"));
		Assert.Equal(50, (int)Call(gb, "getAutoSkillRevivalRecover"));
		Assert.Equal(1, units[0].skillData.autoRevivalNum);
		Assert.Equal(0, units[1].skillData.autoRevivalNum);
	}
}
