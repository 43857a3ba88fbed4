/*
 * Confirmation dialog that writes the static ShakeUserData's user name into its UserName label on
 * Show. ShakeUserData must be assigned before Show whenever that label exists.
 */
using UnityEngine;

public class ShakeConfirmationDialog : CommonDialog
{
	public static ShakeMonsterUserListItem ShakeUserData;
	private GameObject imageGo ;
	private GameStringsFont userNameText;

	override protected void Awake()
	{
		base.Awake ();
	}

	private void OnDestroy()
	{
		base.OnDestroy ();
	}

	override protected void InitChild(Transform tran)
	{
		//キャッシュ
		base.InitChild( tran );
		
		
		// The null checks keep the first child found for each name, and the else-if lets one child
		// fill at most one field.
		if( imageGo == null && "Image" == tran.name )
			imageGo = tran.gameObject;
		else if (userNameText == null && tran.name == "UserName")
						userNameText = tran.GetComponent<GameStringsFont> ();
	}

	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT){
		base.Show (f, sizeX, sizeY, aT);

		if( null != imageGo ) 
		{
		}
		if( null != userNameText ) {
						userNameText.text = ShakeUserData.UserName;
				}
	}
}
