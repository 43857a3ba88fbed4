/*
 * Shows an alert dialog with one row per monster, taken from a static list that
 * SetAlertMonsterList fills while dropping null array entries. Show runs the base display, then
 * clones a template row per monster under the list root. Each row's label is set to rarity text
 * plus name, and the rows are stacked downward by a fixed height. Afterwards the frame grows by
 * the total offset. The secondary root then moves down by half of that offset and the list root
 * moves up by half.
 */
using UnityEngine;

public class EvolveWithFavoriteAlertDialog : CommonDialog
{
	
	public static EvolveWithFavoriteAlertDialog Instance = null;
	
	private static System.Collections.Generic.List<MonsterData> m_alertMonsterList = new System.Collections.Generic.List<MonsterData>();
	[SerializeField]
	private GameObject goMonsterInfoBase;
	private GameObject goMonsterListRoot;
	private GameObject goSubObjectRoot;
	
	[SerializeField]
	int InfoHight = 30;
	
	protected override void Awake()
	{
		base.Awake();
		EvolveWithFavoriteAlertDialog.Instance = this;
	}
	
	void OnDestroy()
	{
		base.OnDestroy();
		EvolveWithFavoriteAlertDialog.Instance = null;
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
		// Starts at 20 rather than 0, so the first row sits 20 units below the list root, and the
		// frame grows by 20 even with no monsters.
		int iYoffset = 20;
		foreach(MonsterData md in m_alertMonsterList)
		{
			newGameObject = ((GameObject)Instantiate(goMonsterInfoBase));
			newGameObject.transform.parent = goMonsterListRoot.transform;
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
		Util.SetLocalY(goSubObjectRoot.transform,goSubObjectRoot.transform.localPosition.y-iYoffset/2f);
		// With two rows the offset is 80, so the list root rises 40 while the sub root drops 40.
		Util.SetLocalY(goMonsterListRoot.transform,goMonsterListRoot.transform.localPosition.y+iYoffset/2f);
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

	public static void SetAlertMonsterList(MonsterData[] _inAlertMonsterList)
	{
		m_alertMonsterList.Clear();
		for(int i=0; i<_inAlertMonsterList.Length; i++)
		{
			// Null slots are skipped, so a sparse array creates no empty rows.
			if(_inAlertMonsterList[i] != null)
			{
				m_alertMonsterList.Add(_inAlertMonsterList[i]);
			}
		}
	
	}
}
