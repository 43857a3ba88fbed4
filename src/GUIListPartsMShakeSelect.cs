/*
 * A list row for one ShakeMonsterUserListItem. Assigning SHUData stores it and calls ShowGUI,
 * which switches the row's own sprite to "friendsearch_list" once the item's FriendPercentage
 * reaches 100. Touches use the same activeCollider guard and 20-unit tap test as the other rows.
 */
using UnityEngine;

public class GUIListPartsMShakeSelect : GUIListPart{
    private ShakeMonsterUserListItem shudt;

    private Vector2		nowPostion;
	private Vector2		beganPostion;

	public ShakeMonsterUserListItem SHUData
	{
		get{
			return shudt;
		}
		
		set{ 
            shudt = value;
			ShowGUI();
		}
    }

    protected override void Awake(){
        base.Awake();
    }
	
    protected override void InitChild(Transform tran){
		base.InitChild(tran);
    }

    public void ChangeSprite(string sprName)
    {
        exSprite thisSprite = gameObject.GetComponent<exSprite>();
        if (thisSprite != null)
        {
            Ex2DUtil.ChangeSpriteExSprite(thisSprite, sprName);
        }
    }

    public override void ShowGUI() {
		base.ShowGUI();
        // Example: a value of 99 keeps the current sprite, while 100 or 150 swaps it. Nothing here
        // swaps it back, so a row keeps the swapped sprite if a lower value is assigned later.
        // shudt must be set first, since it is read directly.
        if(shudt.FriendPercentage >= 100)
        {
            ChangeSprite("friendsearch_list");
        }
    }

    public override void OnTouchBegan(Touch touch, Vector2 pos) {
		//----バグでこれを通っちゃうケースへの対策----
		if (!activeCollider){
			return;
		}
		// Both positions restart at the touch point.
		nowPostion		= pos;
		beganPostion	= pos;
		
		base.OnTouchBegan(touch,pos);
	}
	
	public override void OnTouchMoved(Touch touch, Vector2 pos) {
		//----バグでこれを通っちゃうケースへの対策----
		if (!activeCollider){
			return;
		}
		nowPostion = pos;
		
		base.OnTouchMoved(touch,pos);
	}
	
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag) {
		//----バグでこれを通っちゃうケースへの対策----
		if (!activeCollider){
			return;
		}

		nowPostion = pos;
		
		base.OnTouchEnded(touch,pos,flag);

        Vector2 distance = beganPostion - pos;

        float magnitude = distance.magnitude;

        if (magnitude < 20)  // タッチ判定
        {
        }
    }
	
	protected override void Update() {
		base.Update();
	}
	
	protected override void OnDestroy() {
		base.OnDestroy();
	}


}
