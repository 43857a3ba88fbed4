/*
 * A single row in the sub-story sub-list. Assigning Data stores the item and calls ShowGUI, which
 * here only runs the base behaviour. The touch handlers record the start and current positions
 * only while activeCollider is set. On release they measure how far the touch moved from where it
 * began.
 */
using UnityEngine;

public class GUIListPartsSStory : GUIListPartBS {

	private SubStorySubListItem data;
	public	SubStorySubListItem	Data
	{
		get { return data; }
		set {
			data = value;
			ShowGUI ();
			}
	}

	private Vector2 nowPostion = new Vector2 ();
	private Vector2 beganPostion = new Vector2 ();

	protected override void Awake ()
	{
		base.Awake ();
		foreach (Transform t in transform) 
		{
			if (t.name == "")
			{
			}
		}
	}

	protected override void InitChild (Transform tran)
	{
		base.InitChild (tran);

	}

	/// <summary>
	/// Changes the sprite on this row's own exSprite. It does nothing if the object has none.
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
		// When the collider is inactive, the base handler is skipped as well, so the touch is
		// ignored entirely.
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
		// Example: a touch that starts at (100,50) and ends at (112,59) gives a distance of 15,
		// which is below the 20 threshold.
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
