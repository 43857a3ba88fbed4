/*
 * List item for one dungeon stage. Assigning stageData fills the name, stamina and battle-count
 * labels, hides either the new or the cleared marker, then redraws. A press and release less than
 * 20 units apart reports the stage to GUIScreenStageCommon as the selection.
 */
using UnityEngine;

public class GUIListPartsStageDungeon : GUIListPart
{
	private UserDungeonData _stageData;
	private Vector2 nowPostion;
	private Vector2 beganPostion;
	
	public UserDungeonData stageData{
		get{ return _stageData;}
		set{ _stageData = value;
			RefreshData();
			ShowGUI();
		}
			
	}

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
		
	}	
	
	public override void ShowGUI(){
		base.ShowGUI();
	}
	
	public override void OnTouchBegan( Touch touch, Vector2 pos )
	{
		if (!activeCollider){
			return;
		}
		nowPostion = pos;
		beganPostion = pos;
		
		base.OnTouchBegan( touch, pos );
	}
	
	public override void OnTouchMoved( Touch touch, Vector2 pos )
	{
		if (!activeCollider){
			return;
		}
		nowPostion = pos;
		base.OnTouchMoved( touch, pos );
	}

	void RefreshData(){
		SetChildText("Name",_stageData.DungeonName );
		SetChildText("life2",_stageData.Stamina.ToString());
		SetChildText("battle2",_stageData.BattleNum.ToString());
		// Cleared stages hide the new child and others hide the cleared child; neither is turned
		// back on here.
		if( _stageData.IsClear ){
			Transform tr = transform.Find("new");
			if( tr!=null )
			{
				tr.gameObject.SetActive(false);
			}
		}
		else{
			Transform tr = transform.Find("cleared");
			if( tr!=null )
			{
				tr.gameObject.SetActive(false);	
			}
		}
	}

	public override void OnTouchEnded( Touch touch, Vector2 pos, bool flag )
	{
		if (!activeCollider){
			return;
		}
		nowPostion = pos;

		base.OnTouchEnded( touch, pos, flag );
		
		Vector2 dis = beganPostion - pos;
		float distance = dis.magnitude;
		// Only the straight start-to-end distance counts, so a drag that returns near its start
		// still selects.
		if( distance < 20 ){
			GUIScreenStageCommon.ListPartsSelected(stageData, null, null);
		}
	}

	// Update is called once per frame
	protected void Update ()
	{
	}
	
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
}
