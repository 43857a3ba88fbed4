/*
 * Shows one news entry as a list part. ShowGUI calls RefreshData, which copies the user name and
 * description from the public newsData into the bound children, toggles the "new" badge by isNew,
 * and builds a monster icon. InitChild binds children by name without null checks.
 */
using UnityEngine;

public class GUIListPartsFriendNews
	: GUIListPartLR {

	/// <summary>
	/// Assigned from outside before ShowGUI. While it is null, RefreshData changes nothing.
	/// </summary>
	public DummyNewsData newsData = null;
	exSprite	newinfo;
	GameObject monster;
	GameStringsFont	username;
	exSpriteFont	desc;

	Vector2 nowPostion;
	Vector2 beganPostion;
	
	// ------------------------------------------

	public void RefreshData()
	{
		if (newsData != null) {
			// username, desc, newinfo and monster are used without checks, so all four children
			// must have been bound.
			username.text = newsData.UserName ;
			desc.text = newsData.Desc ;
			newinfo.gameObject.SetActive ( newsData.isNew  );

			// Only uniqueID and monsterId are set. uniqueID is the tick count cast to int, which
			// keeps the low 32 bits.
			MonsterManager.CreateMonsterIcon( new MonsterData (){ uniqueID= (int)System.DateTime.Now.Ticks, monsterId= newsData.monsterID}, monster.transform, true, true, true );
		}
	}

	protected override void InitChild(Transform tran) {
		base.InitChild(tran);
		
		// Without a null check, a later child with the same name replaces the earlier one.
		if (tran.name == "new")
		{
			newinfo = tran.gameObject.GetComponent<exSprite>();
		} 
		else if (tran.name == "monster")
		{
			monster = tran.gameObject;
		}
		else if (tran.name == "uname")
		{
			username = tran.gameObject.GetComponent<GameStringsFont>();
		}
		else if (tran.name == "desc")
		{
			desc = tran.gameObject.GetComponent<exSpriteFont>();
		} 
	}
	public override void ShowGUI ()
	{
		base.ShowGUI ();
		RefreshData();
	}

	public override void OnTouchBegan (Touch touch, Vector2 pos)
	{
		if (activeCollider == false) {
			return;
		}
		nowPostion = pos;
		beganPostion = pos;
		
		base.OnTouchBegan (touch, pos);
	}
	
	public override void OnTouchMoved (Touch touch, Vector2 pos)
	{
		if (activeCollider == false) {
			return;
		}
		nowPostion = pos;
		
		base.OnTouchMoved (touch, pos);
	}
	
	public override void OnTouchEnded (Touch touch, Vector2 pos, bool flag)
	{
		if (activeCollider == false) {
			return;
		}
		nowPostion = pos;
		
		base.OnTouchEnded (touch, pos, flag);
		
		// Distance between the start and release points. The branch below runs only when it is
		// under 20 units.
		Vector2 vec = (beganPostion - pos);
		float d = vec.magnitude;
		if( d < 20.0f ) {
		}
	}
	
	protected override void Update () {
		base.Update ();
	}
	
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
	}

}
