/*
 * Common dialog that sets its return order to SortName after base setup.
 */
using UnityEngine;

public class ItemSelectDialog : CommonDialog
{
	override protected void Awake()
	{
		base.Awake();
		this.returnOrder = ReturnOrder.SortName;
	}	
}
