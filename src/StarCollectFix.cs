/*
 * Clamps the object's local scale to at least one on each axis after dividing any axis above one
 * by 100, and can pin its local x to vScrollBar_X. This runs in Awake and in every frame.
 */
using UnityEngine;

public class StarCollectFix : MonoBehaviour {
	public bool bIsScrollBar = false;
	public float vScrollBar_X = 0.0f;
	void Awake()
	{
		this.FixScale();
	}
	void FixScale()
	{
		Vector3 vScale = this.transform.localScale;
		if( vScale.x>1.0f ){ vScale.x /= 100.0f; }
		if( vScale.y>1.0f ){ vScale.y /= 100.0f; }
		if( vScale.z>1.0f ){ vScale.z /= 100.0f; }
		
		// For example, 250 becomes 2.5 and stays there, while 50 becomes 0.5 and is raised to 1.
		vScale.x = Mathf.Max(1,vScale.x);
		vScale.y = Mathf.Max(1,vScale.y);
		vScale.z = Mathf.Max(1,vScale.z);
		this.transform.localScale = vScale;
		
		if( this.bIsScrollBar )
		{
			Vector3 vPos = this.transform.localPosition;
			vPos.x = this.vScrollBar_X;
			this.transform.localPosition = vPos;
		}
	}
	void Update()
	{
		FixScale();
	}

}
