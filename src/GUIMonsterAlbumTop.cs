/*
 * Drives the album's top bar. It wires the sort button to a pull-down of six sort labels, keeps
 * the local sort index in step with MonsterManager.sortBehaviour, and once fills OWN_NUM with the
 * number of album entries whose status is GET. Awake finds the OWN_NUM text and hooks the sort
 * button's collider. Update reads shared static state each frame. Which album list gets counted
 * depends on the name of the previous screen, as returned by GUIMain.GetBeforeUIName.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIMonsterAlbumTop : GameBehaviour 
{
	/// <summary>
	/// Static, so the chosen sort index is shared by every instance of this bar. It indexes
	/// sortPullDownItems and must stay within 0 to 5.
	/// </summary>
	private static int sortItemNum = 0;
	private static string[] sortPullDownItems = { "入手順", "種族", "属性", "レアリティ", "生息地" ,"番号"};

	private exSprite sortSelectBase = null;
	private GameObject sortBehaviourButton = null;
	private GameStringsFont sortBehaviourTextFont = null;
	
	[SerializeField]
	protected GameObject sortOrderSelectPullDown_;
	public GameObject sortOrderSelectPullDown
	{
		get
		{
			return sortOrderSelectPullDown_;
		}
		set
		{
			sortOrderSelectPullDown_ = value;
		}
	}

	GameStringsFont OWN_NUM = null;
	GameStringsFont SELL_NUM = null;
	GameStringsFont COST_NUM = null;
	Vector3 originalPos;

	/// <summary>
	/// Depth-first walk over the hierarchy below tran, checking tran itself after its children. If
	/// several nodes are named OWN_NUM, the last one visited sets the field.
	/// </summary>
	void SearchString(Transform tran) { foreach(Transform child in tran) { SearchString(child); } if(tran.name == "OWN_NUM"){ OWN_NUM = tran.GetComponent<GameStringsFont>();} }
	void Awake()
	{
		SearchString(transform);

		foreach(Transform child in transform)
		{
			switch(child.name)
			{
				case "SortBehaviourButton":
				sortBehaviourButton = child.gameObject;
				if(sortBehaviourButton != null)
				{
					GUICollider guiCollider = sortBehaviourButton.GetComponent<GUICollider>();
					if(guiCollider != null)
					{
						// Copies child into a local so the touch lambda opens the pull-down
						// anchored at this button's position.
						Transform tmTmp = child;
						guiCollider.onTouchBegan += (touch, pos) => 
						{
							OpenSortPullDown(tmTmp);
						};
					}
				}
				foreach(Transform s in child)
				{
					if(s.name == "SORT_BEHAVIOR_BTN_TEXT")
					{
					}
				}
				break;
			}
		}
	}
	
	private void Start () {
		
		if(sortBehaviourTextFont != null)
		{
			sortBehaviourTextFont.text = sortPullDownItems[sortItemNum];
		}
	}
	
	private void OpenSortPullDown( Transform tr )
	{
		GUITextPullDown pullDown = sortBehaviourButton.GetComponent<GUITextPullDown>();
		
		if( pullDown != null )
		{
			// Anchors the pull-down 1000 units lower on z than the button; for example, a button
			// at z 0 gives z -1000.
			Vector3 originPosition = new Vector3(tr.position.x, tr.position.y, tr.position.z - 1000.0f);
			// The callback stores the picked index in the static sortItemNum. The 0 and the label
			// font are passed through to Show.
			pullDown.Show( 
				delegate(int x) { sortItemNum = x;},
				originPosition,
				sortPullDownItems, 
				0,
				sortBehaviourTextFont);
		}
	}

	bool isOwnNumSHowed = false;

	private void Update () 
	{
		if(sortBehaviourTextFont != null)
		{
			// MonsterManager.sortBehaviour wins. Any difference overwrites the local index and,
			// through it, the label.
			if( MonsterManager.sortBehaviour != sortItemNum )
			{
				sortItemNum = MonsterManager.sortBehaviour;
				sortBehaviourTextFont.text = sortPullDownItems[sortItemNum];
			}
		}

		// isOwnNumSHowed limits the count to the first frame on which OWN_NUM exists.
		if(OWN_NUM != null && !isOwnNumSHowed)
		{
			isOwnNumSHowed = true;
			UserMonster userMonster = masterDataManager.Instance.userMonster;
			List<monsterAlbumData> mList; 
			string beforeName = GUIMain.GetBeforeUIName();
			// Coming from UIMonsterAlbum4, GUIScreenMonsterAlbum4.IsMine picks the list. Coming
			// from UIWorldSelect, the own list is used. Any other screen uses the list for another
			// user.
			if(beforeName == "UIMonsterAlbum4"){
				if(GUIScreenMonsterAlbum4.IsMine) {
					mList = userMonster.monsterAlbumDataList;
				}else{
					mList = userMonster.monsterAlbumDataListForOther;
				}
			}else if(beforeName == "UIWorldSelect"){
				mList = userMonster.monsterAlbumDataList;
			}else{
				mList = userMonster.monsterAlbumDataListForOther;
			}
			// For example, five entries with two in STATUS.GET show 2.
			int eNum = 0;
			foreach(monsterAlbumData p in mList) {
				if(p.Status == monsterAlbumData.STATUS.GET) eNum++;
			}
			OWN_NUM.text = eNum.ToString();
		}
	}
}
