/*
 * A list row for one ShakeMonsterHistoryListItem. Assigning SHLData stores the item and calls
 * ShowGUI, which here only runs the base display. ChangeSprite swaps the image of an exSprite on
 * the row's own GameObject and does nothing if there is none. The touch callbacks track the start
 * and current positions while activeCollider is true.
 */
using UnityEngine;

public class GUIListPartsMShakeHistory : GUIListPart{
    private ShakeMonsterHistoryListItem shldt;

    private Vector2		nowPostion;
	private Vector2		beganPostion;

	public ShakeMonsterHistoryListItem SHLData
	{
		get{
			return shldt;
		}
		
		set{ 
            shldt = value;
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
        // Only the row's own GameObject is searched, not its children.
        exSprite thisSprite = gameObject.GetComponent<exSprite>();
        if (thisSprite != null)
        {
            Ex2DUtil.ChangeSpriteExSprite(thisSprite, sprName);
        }
    }

    public override void ShowGUI() {
		base.ShowGUI();
    }

    public override void OnTouchBegan(Touch touch, Vector2 pos) {
		//----バグでこれを通っちゃうケースへの対策----
		if (!activeCollider){
			return;
		}
		// Both positions restart at the touch point, so any later distance is measured from this
		// touch.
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

    }
	
	protected override void Update() {
		base.Update();
	}
	
	protected override void OnDestroy() {
		base.OnDestroy();
    }

    public static void PartsCall(int idx)
    {

    }
}
