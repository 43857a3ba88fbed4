/*
 * A list row that displays a GUIInfoText. Setting Data stores it and calls ShowGUI, which writes
 * its text to a TextMesh on the child named INFO_SYS if one was found, and otherwise to an
 * exSpriteFont on INFO_TEXT. Awake looks up those children, plus an exSpriteBorder on the row
 * itself, which it clears if present. Touches are tracked as in the other rows, with a 20-unit tap
 * threshold.
 */
using UnityEngine;

public class GUIListPartsInformation : GUIListPart {
	private GUIInfoText txdt;
	private exSpriteBorder Base;
	
	private exSpriteFont sprfInfo;
    private TextMesh sysInfo;
    private GameStringsFont sysInfoFont;

    private Vector2		nowPostion;
	private Vector2		beganPostion;

    public GUIInfoText Data
	{
		get{
			return txdt;
		}
		
		set{ 

			txdt = value;
			ShowGUI();
		}
	}
	
	protected override void Awake() {
		base.Awake();
		Base		= gameObject.GetComponent<exSpriteBorder>();

        // The border is optional; a row without one skips the Clear call.
        if(Base != null)
		{
			Base.Clear();
		}
		
		// Enumerating a Transform yields only its direct children, so deeper descendants named
		// INFO_TEXT or INFO_SYS are not found. If several children share a name, the last one
		// matched wins.
		foreach (Transform tran in transform) { 
			if(tran.name == "INFO_TEXT")
			{
                sprfInfo = tran.gameObject.GetComponent<exSpriteFont>();
			}

            if (tran.name == "INFO_SYS")
            {
                sysInfo = tran.gameObject.GetComponent<TextMesh>();
                sysInfoFont = tran.gameObject.GetComponent<GameStringsFont>();
            }
		}
	}
	
	protected override void InitChild(Transform tran){
		base.InitChild(tran);
    }
	
	public override void ShowGUI() {
		base.ShowGUI();
        // The TextMesh path takes priority, so a row that has both children updates only INFO_SYS.
        // Data must already be set, because its text is read directly.
        if (sysInfo != null)
        {
            sysInfo.text = Data.text;
        }
        else if (sprfInfo != null)
        {
            sprfInfo.text = Data.text;
        }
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
	
	private void OnClickedEdit(){
	}

}
