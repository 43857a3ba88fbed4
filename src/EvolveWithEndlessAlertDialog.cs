/*
 * Shows an alert dialog with one row per monster, taken from a static list that callers fill
 * beforehand. A caller first passes monsters to SetAlertMonsterList, which copies them into that
 * shared list. Show then runs the base display and builds the rows. Each row is a clone of a
 * template object placed under the list root, labeled with rarity text and name, and stacked
 * downward by a fixed height. The dialog frame then grows, and the secondary root moves down to
 * make room.
 */
using UnityEngine;
using System.Collections.Generic;

public class EvolveWithEndlessAlertDialog : CommonDialog
{
	
	public static EvolveWithEndlessAlertDialog Instance = null;
	
	/// <summary>
	/// Static, so it is shared by every instance and must be filled through SetAlertMonsterList
	/// before Show builds the rows.
	/// </summary>
	private static List<MonsterData> m_alertMonsterList = new List<MonsterData>();
	[SerializeField]
	private GameObject goMonsterInfoBase;
	private GameObject goMonsterListRoot;
	private GameObject goSubObjectRoot;
	
	[SerializeField]
	int InfoHight = 30;
	
	protected override void Awake()
	{
		base.Awake();
		EvolveWithEndlessAlertDialog.Instance = this;
	}
	
	void OnDestroy()
	{
		base.OnDestroy();
		EvolveWithEndlessAlertDialog.Instance = null;
	}
	protected override void InitChild (Transform tran)
	{
		base.InitChild (tran);
	}
	
	void SetCommonUI()
	{
		foreach(Transform t in transform)
		{
			if(t.name == "MonsterListRoot")
			{
				goMonsterListRoot = t.gameObject;
			}
			else if(t.name == "SubObjectRoot")
			{
				goSubObjectRoot = t.gameObject;
			}
		}
			
		
		GameObject newGameObject;
		GameStringsFont gsfMonsterName;
		int iYoffset = 0;
		foreach(MonsterData md in m_alertMonsterList)
		{
			newGameObject = ((GameObject)Instantiate(goMonsterInfoBase));
			newGameObject.transform.parent = goMonsterListRoot.transform;
			// Row n sits at y = -n*InfoHight; with the default of 30, the third row lands at -60.
			newGameObject.transform.localPosition = new Vector3(0,-iYoffset,-400f);
			newGameObject.transform.localScale = Vector3.one;
		
			MonsterParameter tParam = MonsterManager.GetMonsterParamByMID(md.monsterId);
		
			foreach(Transform t in newGameObject.transform)
			{
				if(t.name == "NAME")
				{
					gsfMonsterName = t.gameObject.GetComponent<GameStringsFont>();
					gsfMonsterName.text = MonsterRarityText.GetText(tParam.rarity)+" "+tParam.name;	
				}
			}
			iYoffset += InfoHight;
		}
		
		exSpriteBorder esb = GetComponent<exSpriteBorder>();
		esb.height += iYoffset;
		// Moving down by half the added height keeps this root below the list; with two rows
		// (offset 60) it drops 30.
		Util.SetLocalY(goSubObjectRoot.transform,goSubObjectRoot.transform.localPosition.y-iYoffset/2f);
	}
	
	public override void ClosePanel (bool animation = true)
	{
		// Always passes true to the base, so the animation argument has no effect here.
		base.ClosePanel (true);
	}
	
	public override void Show (System.Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show (f, sizeX, sizeY, aT);
		SetCommonUI();
	}
	
	public static void SetAlertMonsterList(List<MonsterData> pList)
	{
		// Copies the entries, so later adds or removals on the caller's list do not change the
		// rows; an empty list yields no rows and no resize.
		m_alertMonsterList.Clear();
		for(int i=0; i<pList.Count; i++)
		{
			m_alertMonsterList.Add(pList[i]);
		}
	}
}
