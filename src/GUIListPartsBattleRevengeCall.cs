/*
 * A revenge-call list row holds one ColosseumData. Setting colosseumData redraws the row, showing
 * the leader's monster icon and the user's name in the children that InitChild found. Touches on
 * the icon are forwarded into this row's handlers, which track the start and current positions.
 * When a touch ends less than 20 units from where it began, the row passes its data to the
 * revenge-call screen as the chosen enemy.
 */
using UnityEngine;

public class GUIListPartsBattleRevengeCall : GUIListPart
{
	private ColosseumData	_colosseumData		= null;
	private GameObject		monsterIcon			= null;
	private GameStringsFont nameTextFont		= null;

	private Vector2	nowPostion;
	private Vector2	beganPostion;

	public ColosseumData	colosseumData { 
		get { return _colosseumData; }
		set { _colosseumData = value; ShowGUI(); }
	}

	protected override void		InitChild(Transform tran)			{	base.InitChild(tran);
		if (monsterIcon==null && tran.name=="Monster") {
			monsterIcon = tran.gameObject;
		} else if (nameTextFont==null && tran.name=="UserName") {
			nameTextFont = (GameStringsFont)tran.GetComponent<GameStringsFont>();
		}
	}

	public override void		ShowGUI()			{												base.ShowGUI();
		if(null!=monsterIcon)
		{
			MonsterData data = MonsterManager.CreateMonsterIcon( _colosseumData.leader, monsterIcon.transform, false, true, true );

			GUICollider collider = (GUICollider)data.MonsterPrefab.GetComponent<GUICollider>();
			collider.onTouchBegan += (touch, pos) => { OnTouchBegan(touch, pos); };
			collider.onTouchMoved += (touch, pos) => { OnTouchMoved(touch, pos); };
			collider.onTouchEnded += (touch, pos, flag) => { OnTouchEnded(touch, pos, flag); };
		}

		if(null!=nameTextFont)
		{
			nameTextFont.text = _colosseumData.name;
		}
	}

	public override void		OnTouchBegan(Touch touch, Vector2 pos)				{	if (!activeCollider) {	return; }
		nowPostion		= pos;
		beganPostion	= pos;
		base.OnTouchBegan(touch, pos);
	}
	public override void		OnTouchMoved(Touch touch, Vector2 pos)				{	if (!activeCollider) {	return; }
		nowPostion		= pos;
		base.OnTouchMoved(touch, pos);
	}
	public override void		OnTouchEnded(Touch touch, Vector2 pos, bool flag)			{	if (!activeCollider) {	return; }
		nowPostion = pos;
		base.OnTouchEnded(touch, pos, flag);

		// Example: a touch that began at (100,200) and ended at (112,209) gives a distance of 15,
		// which is under 20, so it is a tap. Ending at (100,230) gives 30 and counts as a drag.
		Vector2 diffPos = beganPostion - pos;
		float distance = diffPos.magnitude;
		if( distance < 20f )
		{
			GUIScreenBattleRevengeCall.ListPartsEnemy( colosseumData );
		}
	}
		
	protected void	Update	()	{
	}

	protected override void		OnDestroy					()	{ base.OnDestroy();
	}
}
