/*
 * Adds tutorial paging to the monster info screen. It hides two buttons and routes
 * INVISIBLE_BUTTON taps to TouchAction. Each tap advances the static infoCounter through
 * MonsterIdList, and after the last entry it opens the world select screen. Callers must fill
 * MonsterIdList and set infoCounter before taps arrive.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Monster Info Tutorial Page用
/// </summary>
public class GUITutorialMonsterInfoPage : GameBehaviour
{
	public static GUITutorialMonsterInfoPage instance;
	/// <summary> 表示するMonsterID </summary>
	public static List<MonsterData> MonsterIdList;
	public static int infoCounter;
	
	/// <summary> 
	/// Monster Info画面 
	/// </summary>
	private GUIScreenMonsterInfoPage screen;
	
	protected void Awake()
	{
		instance = this;
		screen = gameObject.GetComponent<GUIScreenMonsterInfoPage>();
		screen.faceindicatorType = FaceIndicatorType.Outside; // FaceIndicatorをつけるかけないか
	}

	protected void Start()
	{
		// Only direct children of the screen's transform are checked by name.
		foreach(Transform t in screen.transform)
		{
			// WorldMap遷移ボタンはつけない
			if ("Strengthen_Btn" == t.name)
			{
				t.gameObject.SetActive(false);
			}
			else  if ("ChangePage_Btn" == t.name)
			{
				t.gameObject.SetActive(false);
			}
			else if ("INVISIBLE_BUTTON" == t.name)
			{
				var gc = t.gameObject.GetComponent<GUICollider>();
				gc.CallBackClass = gameObject;
				gc.MethodToInvoke = "TouchAction";
			}
		}
	}

	public void TouchAction()
	{
		infoCounter++;
		// For example, with 3 entries, a tap that moves the counter from 2 to 3 makes 3 > 2 true
		// and opens world select. A null MonsterIdList would throw here.
		if (infoCounter > MonsterIdList.Count - 1)
		{
			GUIMain.ReqScreen("UIWorldSelect", true);
		}
		else
		{
			GUIScreenMonsterInfoPage.monsterView = MonsterIdList[infoCounter];
			GUIScreenMonsterInfoPage.instance.ShowGUI();
		}
	}
}
