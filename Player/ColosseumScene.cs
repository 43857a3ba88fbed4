// The scene BattleColosseumMain (the colosseum league's battle, played from the server's battle
// detail), built the way Program.LoadBattleScene builds GameBattle2: MEMain's GUI root held across
// the load (with its GUIManager), the map's camera and its rotating root, the blank scene objects that the battle finds
// by name (the header with its turn gauge, the enemy header's anchor, the centre panel, the fence),
// and BattleColosseumMain with its prefab fields blank. Its opening (BattleColosseumOpening) is the
// scene's one object that points back at the battle and at the map's camera.
using System;
using System.Reflection;
using UnityEngine;

static class ColosseumScene
{
	public static void Load()
	{
		// the GUI root is MEMain's, held across the load; one is built only where none is held
		if (GameObject.Find("GUI") == null)
		{
			var gui = new GameObject("GUI");
			gui.AddComponent<Camera>();
			gui.camera.orthographic = true;
			gui.camera.orthographicSize = 480f;
			gui.AddComponent("GUIManager");
		}
		var cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		// EasyTouch turns touches into the taps that the opening's skill panels wait for
		new GameObject("EasyTouch").AddComponent("EasyTouch");
		GameObject mapCamera = new GameObject("MapCamera");
		mapCamera.AddComponent<Camera>();
		new GameObject("MapRotateRoot");
		foreach (string name in new[] { "EnemyHeaderAnchor", "CenterPanel", "BattleColosseumHeaderParent", "fence" })
			Placeholder.Create(name, null);
		GameObject battle = Placeholder.Create("BattleColosseumMain", Type.GetType("BattleColosseumMain, Assembly-CSharp"));
		Component main = battle.GetComponent("BattleColosseumMain");
		Component opening = (Component)Field(main, "battleColosseumOpening").GetValue(main);
		// the blank battle that filled the opening's field goes: the opening points at the scene's
		var blank = (Component)Field(opening, "battleColosseumMain").GetValue(opening);
		if (blank != null && blank != main) UnityEngine.Object.DestroyImmediate(blank.gameObject);
		Field(opening, "battleColosseumMain").SetValue(opening, main);
		Field(opening, "mapCamera").SetValue(opening, mapCamera);
		// each side's skill panel stands in a window of its own, which closes after the panel's tap
		foreach (string ui in new[] { "playerAutoSKillUI", "enemyAutoSKillUI" })
		{
			var panel = (GameObject)Field(opening, ui).GetValue(opening);
			var window = new GameObject(ui + "Window");
			window.transform.parent = panel.transform.parent;
			panel.transform.parent = window.transform;
		}
		// the result window is the scene's object (NGUIBattleColosseumResult_Win), hidden until the
		// battle's end shows it: its Awake then makes it the one ResultStart finds
		var win = (GameObject)Field(main, "NGUIBattleColosseumResultWinGo").GetValue(main);
		win.SetActive(false);
		win.GetComponent("NGUIBattleColosseumResult_Win");
		// its two party rows (NGUIBattleColosseumResult_PartyItem2) hold an icon and a knock-out mark
		// for each of a party's five places
		Type row = Type.GetType("NGUIBattleColosseumResult_PartyItem2, Assembly-CSharp");
		foreach (Component party in win.GetComponentsInChildren(row, true))
			foreach (var list in new[] { "texIcons", "sprNockouts" })
			{
				var items = (System.Collections.IList)Field(party, list).GetValue(party);
				Type item = Field(party, list).FieldType.GetGenericArguments()[0];
				while (items.Count < 5)
				{
					var place = new GameObject(list + items.Count);
					place.transform.parent = party.transform;
					items.Add(place.AddComponent(item));
				}
			}
		// the battle-start effect's animation plays once
		var start = (GameObject)Field(opening, "colosseumBattleStart").GetValue(opening);
		start.AddComponent<SsSprite>().PlayCount = 1;
	}

	static FieldInfo Field(Component component, string name)
	{
		return component.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
	}
}
