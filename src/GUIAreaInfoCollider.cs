/*
 * Touching the collider toggles all of its children between shown and hidden; they start hidden in
 * Awake, and touches are ignored while activeCollider is false.
 */
using UnityEngine;

public class GUIAreaInfoCollider : GUICollider {

	public			int			areaId;							//	エリア情報
	private			bool		isOpen;

	protected override void Awake()
	{
		base.Awake();

		isOpen	= false;
		for( int i = 0; i < this.transform.childCount; i ++)
		{
			this.transform.GetChild(i).gameObject.SetActive(false);
		}

	}

	public override void OnTouchEnded( Touch touch, Vector2 pos, bool flag )
	{
		if( !activeCollider ){
			return;
		}

		isOpen	= !isOpen;

		for( int i = 0; i < this.transform.childCount; i ++)
		{
			this.transform.GetChild(i).gameObject.SetActive(isOpen);
		}

	}
}
