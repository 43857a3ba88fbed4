/*
 * Result row for the present box. It keeps the first "Icon" and "Message" children it finds, and
 * its ShowGUI adds nothing to the base. A touch that ends close to where it began passes this row
 * and its item to GUIScreenPresentBox.
 */
using UnityEngine;

public class GUIListPartsPresentBoxResult : GUIListPart {
	private PresentListItem _item;
	
	private GameObject presentIcon;
	private GameStringsFont messageText;
	
	public PresentListItem item
	{
		get {return _item;}
		set {_item = value; ShowGUI();}
	}

	protected Vector2 nowPostion;
	protected Vector2 beganPostion;
	
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);

		// The null checks keep the first match, so a later child with the same name does not
		// replace it.
		if(presentIcon == null && tran.name == "Icon")
		{
			presentIcon = tran.gameObject;
		}
		else if(messageText == null && tran.name == "Message")
		{
			messageText = tran.GetComponent<GameStringsFont>();
		}
	}

	public override void ShowGUI()
	{
		base.ShowGUI();
	}
	
	#region Touch

	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{
		if(activeCollider == false)
			return;
		
		nowPostion = pos;
		beganPostion = pos;
		base.OnTouchBegan(touch, pos);
	}
	
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		if(activeCollider == false)
			return;
		
		nowPostion = pos;
		base.OnTouchEnded(touch, pos, flag);
		Vector2 vec = beganPostion - pos;
		float dis = vec.magnitude;
		// Counts as a tap only when the touch ended less than 20 units from where it began. For
		// example, a move of (12, 15) has length about 19.2 and passes, while (15, 15) has length
		// about 21.2 and does not.
		if(dis < 20f)
		{
			GUIScreenPresentBox.ListPartsPresentBoxManagement(this.gameObject, this.item);
		}
	}

	#endregion



	#region Flow
	
	protected void Update()
	{
		
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
	
	#endregion
}
