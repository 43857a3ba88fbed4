/*
 * Shows one saved party row: its name "パーティ" plus the one-based party number, a shrunken copy of
 * each member's icon prefab, and the leader's auto-skill name. Setting monsterParty runs
 * RefreshData and then ShowGUI; partyIndex must be set first because the name reads it. The touch
 * handlers record positions, and a short tap is detected but triggers no action.
 */
using UnityEngine;

public class GUIListPartsStageParty : GUIListPartLR {
	/// <summary>
	/// Zero-based: index 0 is shown as party 1.
	/// </summary>
	public int partyIndex;

	private MonsterParty _monsterParty;
	private Vector2 nowPostion;
	private Vector2 beganPostion;
	
	public MonsterParty monsterParty{
		get{ return _monsterParty;}
		set{
			_monsterParty = value;
			RefreshData();
			ShowGUI();
		}
	}
	
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}
	public override void ShowGUI()
	{
		base.ShowGUI();
	}

	private void RefreshData()
	{
		SetChildText("Name", "パーティ" + (partyIndex + 1));
		
		// Member i goes into the child "CharIcon" + (i + 1), so member 0 fills CharIcon1; any old
		// icon there is destroyed first so repeated refreshes don't stack icons.
		for (int i = 0; i < monsterParty.monsterData.Count; i++)
		{
			Transform t = this.transform.Find("CharIcon" + (i + 1));
			
			if (t.childCount > 0)
			{
				for (int j = t.childCount - 1; j >= 0; j--)
				{
					Destroy(t.GetChild(j).gameObject);
				}
			}
            if (i < _monsterParty.monsterData.Count && _monsterParty.monsterData[i] != null)
            {
                if (_monsterParty.monsterData[i].MonsterPrefab != null)
                {
                    // The copy is scaled to 70%, moved one unit toward the camera along -z, and
                    // has its collider turned off so taps reach the row.
                    GameObject monsterIcon = Instantiate(_monsterParty.monsterData[i].MonsterPrefab) as GameObject;
                    monsterIcon.transform.parent = t;
                    monsterIcon.transform.localPosition = -Vector3.forward;
                    monsterIcon.transform.localScale = Vector3.one * 0.7f; //70%縮小
                    GUICollider col = monsterIcon.GetComponent<GUICollider>();
                    if (col != null)
                    {
                        col.activeCollider = false;
                    }
                }
            }
		}
		
		// The first member counts as leader; its auto-skill name goes into the "skill2" text.
		if (_monsterParty.monsterData[0] != null){
			SetChildText("skill2", MonsterManager.GetSkillName(_monsterParty.monsterData[0].autoSkillId));
		}
	}
	
	/// <summary>
	/// Looks up a child by name under this row and sets its exSpriteFont text; if the child or the
	/// font is missing, nothing happens.
	/// </summary>
	protected void SetChildText(string child_id, string text)
	{
		Transform tr = this.transform.Find(child_id);
		
		if (tr)
		{
			exSpriteFont sp = tr.gameObject.GetComponent<exSpriteFont>();
			
			if (sp)
			{
				sp.text = text;
			}
		}
	}

	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{
		if(!activeCollider){
			return;
		}
        nowPostion = pos;
		beganPostion = pos;
		base.OnTouchBegan(touch, pos);
	}
	public override void OnTouchMoved(Touch touch, Vector2 pos)
	{
		if(!activeCollider){
			return;
		}
        nowPostion = pos;
		base.OnTouchMoved(touch, pos);
	}
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		if(!activeCollider){
			return;
		}
        nowPostion = pos;
		base.OnTouchEnded(touch, pos, flag);
		
		Vector2 moveVec = beganPostion - pos;
		float range = moveVec.magnitude;
		if(range < 20.0f)
		{
		}
	}

	protected override void Update()
	{
		base.Update();
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
}
