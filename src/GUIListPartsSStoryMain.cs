/*
 * A single row in the main sub-story list. Awake caches the character icon, the new/clear icon and
 * the title text from the row's children by name. Assigning Data stores the item and calls
 * ShowGUI, which here only runs the base behaviour. The touch handlers track start and current
 * positions only while activeCollider is set. On release they measure the drag distance from the
 * start.
 */
using UnityEngine;

public class GUIListPartsSStoryMain : GUIListPartBS {

	private SubStoryListItem data;
	public	SubStoryListItem	Data
	{
		get { return data; }
		set {
			data = value;
			ShowGUI ();
			}
	}

	GameObject goIconChara;
	exSprite sprIconChara;
	GameObject goIconNewClear;
	exSprite sprIconNewClear;

	GameObject goTitle;
	GameStringsFont gsfTitle;

	private Vector2 nowPostion = new Vector2 ();
	private Vector2 beganPostion = new Vector2 ();

	protected override void Awake ()
	{
		base.Awake ();
		// Only direct children are checked. Each name is tested with a separate if, so when two
		// children share a name, the last one found wins.
		foreach (Transform t in transform) 
		{
			if (t.name == "SPR_ICON_CHARA")
			{
				goIconChara = t.gameObject;
				sprIconChara = goIconChara.GetComponent<exSprite>();
			}
			if (t.name == "SPR_ICON_NEW_CLEAR")
			{
				goIconNewClear = t.gameObject;
				sprIconNewClear = goIconNewClear.GetComponent<exSprite>();

			}


			if (t.name == "SPRF_TITLE")
			{
				goTitle = t.gameObject;
				gsfTitle = goTitle.GetComponent<GameStringsFont>();
			}

		}
	}

	protected override void InitChild (Transform tran)
	{
		base.InitChild (tran);

	}

	/// <summary>
	/// Swaps the sprite on the row's own exSprite, not on a cached child icon. It does nothing if
	/// there is none.
	/// </summary>
	public void ChangeSprite (string sprName)
	{
		exSprite spr = gameObject.GetComponent<exSprite>();
		if( spr != null )
		{
			Ex2DUtil.ChangeSpriteExSprite( spr,sprName );
		}
	}

	public override void ShowGUI ()
	{
		base.ShowGUI ();
	}
	public override void OnTouchBegan (Touch touch,  Vector2 pos)
	{
		// An inactive collider also blocks the base handler, so the row ignores the touch
		// completely.
		if(!activeCollider)
		{
			return;
		}
		nowPostion = pos;
		beganPostion = pos;
		base.OnTouchBegan( touch, pos );
		
	}
	
	public override void OnTouchMoved (Touch touch, Vector2 pos)
	{
		if(!activeCollider)
			return;
		nowPostion = pos;
		base.OnTouchMoved( touch, pos );
	}
	
	public override void OnTouchEnded (Touch touch, Vector2 pos, bool flag)
	{
		if(!activeCollider)
			return;
		nowPostion = pos;
		base.OnTouchEnded (touch, pos, flag);

		Vector2 v;
		// Example: a touch that starts at (0,0) and ends at (30,40) gives a distance of 50, which
		// is not under 20.
		v = beganPostion - pos;
		float fDis = v.magnitude;
		if (fDis < 20f) {			
		}
	}
	
	protected override void Update ()
	{
		base.Update ();
	}
	
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
	}

	private void OnClicked ()
	{
	}

}
