/*
 * A row derived from GUIListPartLR that holds one GameObject reference. Assigning MonsterInfoGo
 * stores it and calls ShowGUI, which only runs the base display. Touches are ignored while
 * activeCollider is false and tracked otherwise, and a touch that ends within 20 units of its
 * start counts as a tap.
 */
using UnityEngine;

public class GUIListPartsMonsterInfo : GUIListPartLR
{
    private GameObject _monsterInfoGo;

    private Vector2		nowPostion;
	private Vector2		beganPostion;

    public GameObject MonsterInfoGo
    {
		get{
			return _monsterInfoGo;
		}
		
		set{
            _monsterInfoGo = value;
			ShowGUI();
		}
    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void InitChild(Transform tran)
    {
		base.InitChild(tran);
    }

    public override void ShowGUI() {
		base.ShowGUI();
    }

    public override void OnTouchBegan(Touch touch, Vector2 pos) {
		//----バグでこれを通っちゃうケースへの対策----
		if (!activeCollider){
			return;
		}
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

        // Example: a touch that starts at (50,40) and ends at (50,58) has length 18, so it falls
        // inside the 20-unit tap radius.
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
