/*
 * Builds and scrolls a vertical list of party check rows, one per flagged monster entry. AllBuild
 * lays the rows out from top to bottom at equal spacing, hands each row its monster and skill
 * kind, then works out the scroll limits and clamps the current scroll position. The touch
 * handlers record the latest pointer position and pass on to the base panel. The two insert
 * location helpers map a screen point back to a row slot using the same spacing as AllBuild.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColosseumPartyCheckSelectListPanel : GUISelectPanelParts
{
	/// <summary>
	/// Holds the row components made by the last AllBuild. A rebuild clears the list rather than
	/// replacing it.
	/// </summary>
	List<ColosseumPartyCheckParts> listparts;
	Vector2 nowPostion;
	Vector2 beganPostion;
	Dictionary<int, int> sortWork = new Dictionary< int, int >();

	/// <summary>
	/// When true, the next layout resets the scroll position to the top limit and clears this flag.
	/// </summary>
	public bool  initLocation {get; set;}

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}

	public override void ShowGUI()
	{
		base.ShowGUI();
	}

	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{
		// Touches are ignored while the collider is inactive, so nowPostion and beganPostion keep
		// their earlier values.
		if (!activeCollider) return;

		nowPostion = pos;
		beganPostion = pos;

		base.OnTouchBegan(touch, pos);
	}
	
	public override void OnTouchMoved(Touch touch, Vector2 pos)
	{
		if (!activeCollider) return;
				
		nowPostion = pos;
		base.OnTouchMoved(touch, pos);
	}
	
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		if (!activeCollider) return;

		nowPostion = pos;

		base.OnTouchEnded(touch, pos, flag);
	}
	
	public void ResetBuild(List<MonsterData> datas)
	{
	}

	public void AllBuild(List<MonsterData> datas , List<int> datasSkill, int sortid)
	{
		EnableScroll = true;

		if ( GUIScreenStageCommon.isTutorial )
		{
			EnableScroll = false;
		}

		InitBuid();
		sortWork.Clear();
		if (listparts == null)
		{
			listparts = new List< ColosseumPartyCheckParts >();
		}
		else
		{
			listparts.Clear();
		}

		if ((selectCollider != null) && (datas != null) && (datasSkill != null))
		{

			partsCount = datas.Count;
			Vector3 nowlocation;
			// Row pitch and total height. With a collider height of 100, a margin of 10, a border
			// of 20 and 3 rows, the pitch is 110, the total is 3*110+40=370, and the first row
			// centre is 370/2-20-55=110, followed by 0 and -110.
			float uheight = (selectCollider.height + verticalMargin);
			float allheight = partsCount * uheight + verticalBorder * 2;
			float lok = allheight / 2 - verticalBorder - uheight / 2;
			
			int i =0;
			foreach(MonsterData data in datas)
			{
				int addcount = i;
				string actstswork = "action" ;
				
				// Skill kind 1 marks an auto skill. Any other value is named action in the object
				// name and is passed to the row unchanged.
				if( datasSkill[i] == 1 )
				{
					actstswork = "auto";
				}
				
				GameObject parts = AddBuidPart(true);
				parts.SetActive(true);
				
				// Rows are named by index, skill kind and monster id, for example "2:auto_57", so
				// the same monster listed for both skill kinds gets two distinct names.
				parts.name = addcount.ToString() + ":" + actstswork + "_" + data.monsterId.ToString();
				
				nowlocation = new Vector3(-10.0f, lok, -10.0f);
				parts.transform.localPosition = nowlocation;
				
				ColosseumPartyCheckParts partsp = parts.GetComponent<ColosseumPartyCheckParts>();
				
				if (partsp != null)
				{
					partsp.SetMonsterData( data ,datasSkill[i]);
					listparts.Add(partsp);
					// In the tutorial, only the first row stays touchable.
					if ( GUIScreenStageCommon.isTutorial && i > 0)
					{
						partsp.activeCollider = false;
					}
				}
				
				lok = lok - uheight;
				i++;
			}

			height = allheight;
			listViewRect = boundingRect;
			
			// The scroll range runs from minLocate to minLocate plus the part of the content
			// taller than the parent view. If the content is shorter than the view, maxLocate is
			// raised to minLocate, so the list cannot scroll.
			minLocate = listViewRect.yMin - parent2.listViewRect.yMin;
			maxLocate = minLocate + allheight - parent2.listViewRect.height;
			
			if (maxLocate < minLocate)
				maxLocate = minLocate;
			
			// The current position snaps to the top limit when it lies above it or when
			// initLocation asks for a reset, and is then clamped to the bottom limit.
			if (minLocate > selectLoc || initLocation )
			{
				selectLoc = minLocate;
			    initLocation   = false;
			}
			
			if (maxLocate < selectLoc)
			{
				selectLoc = maxLocate;
			}

			IconDisplayAtt( sortid );
		}
				
	}

	public void IconDisplayAtt( int sort )
	{
		if ( listparts == null ) return;
	}

	void InitMinMaxLocation()
	{
		Debug.Log("FInitMinMaxLocation");
		listViewRect = boundingRect;
		
		minLocate = listViewRect.yMin - parent2.listViewRect.yMin;
		maxLocate = minLocate + height - parent2.listViewRect.height;
		
		if (maxLocate < minLocate)
			maxLocate = minLocate;
		
		if (minLocate > selectLoc || initLocation )
		{
			selectLoc = minLocate;
			initLocation   = false;
		}
		
		if (maxLocate < selectLoc)
		{
			selectLoc = maxLocate;
		}
	}
	
	/// <summary>
	/// Turns a screen point into a slot index by measuring down from the list's top edge in row
	/// pitches. With a pitch of 110 and a total height of 370, a point at the panel centre gives
	/// lok 185+55=240, which truncates to slot 2.
	/// </summary>
	public int GetInsertLoactionOfScreenPoint(Vector2 pos)
	{
		Camera cam = GUIManager.Instance.camera;
		Vector3 decPos = cam.ScreenToWorldPoint(pos) - transform.position;
		
		float uheight = selectCollider.height;
		float allheight = (partsCount * (selectCollider.height + verticalMargin) + verticalBorder * 2);
		
		float lok = -decPos.y + allheight / 2 + (selectCollider.height + verticalMargin) / 2;
		
		return (int)(lok / (selectCollider.height + verticalMargin));
	}	

	public Vector3 GetInsertLoactionOfPanelPoint(Vector2 pos)
	{
		int loc = GetInsertLoactionOfScreenPoint (pos);
		
		// Turns the slot back into a world position. Slot 2 with a pitch of 110 and a border of 20
		// gives locpos 240 and y = 185-240 = -55 from the panel centre, placed 2 units lower on z.
		float locpos = (selectCollider.height + verticalMargin) * loc + verticalBorder;
		float allheight	  = (partsCount * (selectCollider.height + verticalMargin) + verticalBorder * 2);
		float y;
		Vector3 nowloc;
		y = (allheight / 2 - locpos); // グリッドの配置場所補正
		nowloc = new Vector3(transform.position.x, transform.position.y + y, transform.position.z - 2.0f);
		
		return nowloc;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
}
