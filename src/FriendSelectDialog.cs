/*
 * Dialog for a chosen friend. On wake it sets the return order to sort by name, and it keeps the
 * child named PlayerLightInfo as a parent object. When destroyed it clears the shared static
 * friend data.
 */
using UnityEngine;
using System;

public class FriendSelectDialog : CommonDialog
{
	public static userFriendData friendData;
	private GameObject goLightInfoParent;
	private GameObject goLightInfo;
	
	protected override void Awake()
	{
		base.Awake();
		returnOrder = ReturnOrder.SortName;
	}

	private void OnDestroy()
	{
		base.OnDestroy();
		// friendData is static, so it outlives this dialog; clearing it here means the next dialog
		// opened does not see this friend.
		friendData = null;
	}

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);

		if("PlayerLightInfo" == tran.name)
		{
			goLightInfoParent = tran.gameObject;
		}
		
	}

	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);

		if ( null != goLightInfoParent && null != goLightInfo )
		{
			GameObject.Destroy( goLightInfo );
		}

	}
}
