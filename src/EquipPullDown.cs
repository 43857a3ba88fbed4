/*
 * Opening calls the base pull-down and then loops over each pull-down collider to attach a
 * UI-layer object. Closing defers to the base unchanged.
 */
using UnityEngine;


public class EquipPullDown : PullDown
{
	protected override void OpenPullDown()
	{
		base.OpenPullDown ();
		foreach (GUICollider g in pullDowns)
		{
			GameObject oPrefab = null;
			Vector3 offset = new Vector3(0, 0, 0);
			if (oPrefab != null) {
				Util.SetLayer( oPrefab, LayerMask.NameToLayer("UI") );
				g.SetObject (oPrefab);
				oPrefab.transform.localPosition = -offset;
			}
		}
	}
	
	protected override void ClosePullDown()
	{
		base.ClosePullDown ();
	}
}
