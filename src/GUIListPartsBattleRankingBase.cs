/*
 * A list row shows one ColosseumData entry. Assigning colosseumData stores it and calls ShowGUI at
 * once, which fills the child widgets that InitChild found by name. ShowGUI builds the leader's
 * monster icon under the "Monster" child and forwards that icon's touch events into this row's own
 * handlers, so touches on the icon count as touches on the row. OnTouchBegan records the start
 * point in beganPostion, which subclasses compare with the end point to tell a tap from a drag.
 */
using UnityEngine;

public class GUIListPartsBattleRankingBase : GUIListPart
{
	private ColosseumData	_colosseumData = null;

	private GameObject		monsterIcon		= null;
	private exSpriteBorder	exsbWindow		= null;

	private GameStringsFont lvText			= null;
	private GameStringsFont lastTimeText	= null;
	private GameStringsFont nameTextFont	= null;
	private GameStringsFont hpText			= null;
	private GameStringsFont atkText			= null;

	protected Vector2	nowPostion;
	protected Vector2	beganPostion;

	/// <summary>
	/// The setter redraws on every assignment, and ShowGUI reads leader and name from the value
	/// without checks, so the value must be non-null once the Monster or UserName child has been
	/// found.
	/// </summary>
	public ColosseumData colosseumData { 
		get { return _colosseumData; }
		set { _colosseumData = value; ShowGUI(); }
	}

	/// <summary>
	/// Called once per child transform. Each reference is taken only from the first child with a
	/// matching name, and later children with the same name are ignored.
	/// </summary>
	protected override void		InitChild(Transform tran)			{	base.InitChild(tran);
		if (monsterIcon==null && tran.name=="Monster") {
			monsterIcon = tran.gameObject;
		} else if (lvText==null && tran.name=="Lv2") {
			lvText = (GameStringsFont)tran.GetComponent<GameStringsFont>();
		} else if (lastTimeText==null && tran.name=="LastTime2") {
			lastTimeText = (GameStringsFont)tran.GetComponent<GameStringsFont>();
		} else if (nameTextFont==null && tran.name=="UserName") {
			nameTextFont = (GameStringsFont)tran.GetComponent<GameStringsFont>();
		} else if (hpText==null && tran.name=="Hp2") {
			hpText = (GameStringsFont)tran.GetComponent<GameStringsFont>();
		} else if (atkText==null && tran.name=="Atk2") {
			atkText = (GameStringsFont)tran.GetComponent<GameStringsFont>();
		}
	}

	public virtual void			ShowGUI()
	{
		base.ShowGUI();

		exsbWindow = gameObject.GetComponent<exSpriteBorder>();
		// Only the row at index 0 gets the alternate window sprite, and only if the row carries an
		// exSpriteBorder.
		if(IDX == 0 && null != exsbWindow)
		{ 
				Ex2DUtil.ChangeSpriteExSpriteBorder(exsbWindow, "CommonUI01_Waku2_02");
		}

		if(null!=monsterIcon)
		{
			MonsterData data = MonsterManager.CreateMonsterIcon(_colosseumData.leader, monsterIcon.transform, false, true, true);

			GUICollider collider = (GUICollider)data.MonsterPrefab.GetComponent<GUICollider>();
			// Forwarding the icon collider's events sends touches that land on the icon into this
			// row's position tracking and tap detection.
			collider.onTouchBegan += (touch, pos) => { OnTouchBegan(touch, pos); };
			collider.onTouchMoved += (touch, pos) => { OnTouchMoved(touch, pos); };
			collider.onTouchEnded += (touch, pos, flag) => { OnTouchEnded(touch, pos, flag); };
		}

		if(null!=lvText)
		{
		}
		if(null!=lastTimeText)
		{
		}
		if(null!=nameTextFont)
		{
			nameTextFont.text = _colosseumData.name;
		}
		if(null!=hpText)
		{
		}
		if(null!=atkText)
		{
		}
	}

	/// <summary>
	/// Both positions start at the touch point. beganPostion then stays fixed until the next touch
	/// begins, while nowPostion follows the touch.
	/// </summary>
	public override void		OnTouchBegan(Touch touch, Vector2 pos)				{	if (!activeCollider) {	return; }
		nowPostion		= pos;
		beganPostion	= pos;
		base.OnTouchBegan(touch, pos);
	}
	public override void		OnTouchEnded(Touch touch, Vector2 pos, bool flag)			{	if (!activeCollider) {	return; }
		nowPostion = pos;
		base.OnTouchEnded(touch, pos, flag);
	}
		
	protected void	Update	()	{
	}

	protected override void		OnDestroy				()			{ base.OnDestroy ();
	}
}
