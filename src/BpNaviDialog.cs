/*
 * Shows the user's star piece count, refreshed every frame from user data. Once the colosseum rest
 * time reaches zero, the yes button stops taking input and is drawn gray.
 */
using UnityEngine;
using System;

public class BpNaviDialog : CommonDialog
{
	[SerializeField]
	private GameStringsFont gsfStarPiece;
	
	[SerializeField] GUICollider btnYes;
	
	#region implemented abstract members of CommonDialog
	
	protected override void Awake ()
	{
		base.Awake();
	}
	
	protected override void InitChild (UnityEngine.Transform tran)
	{
		base.InitChild(tran);
	}	
	#endregion
	
	protected override void Update ()
	{
		// The activeCollider check makes the disabling and graying happen once, not on every
		// frame.
		if(btnYes!=null && GUIEventFaceIndicator_Colosseum.restTime <=0)
		{
			if( btnYes.activeCollider )
			{
				btnYes.activeCollider = false;
			
				exSprite	sp = btnYes.GetComponent<exSprite>();
				sp.color = Color.gray;
			
				GameStringsFont	font = btnYes.GetComponentInChildren<GameStringsFont>();
				font.color = Color.gray;
			}
		
		}
		base.Update ();
		// Called each frame, so the count follows any change in user data while the dialog is
		// open.
		UpdateText();
	}
	
	private void UpdateText() {
		if( null != gsfStarPiece ) {
			gsfStarPiece.text = masterDataManager.Instance.userDataInfo.StarPiece.ToString();
		}
	}
	
	public override void Show (Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show (f,sizeX,sizeY,aT);
		UpdateText();
	}
}
