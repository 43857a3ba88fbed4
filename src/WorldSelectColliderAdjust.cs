using UnityEngine;
using System.Resources;

public class WorldSelectColliderAdjust : MonoBehaviour
{
	private GameObject			WorldCam	= null;
	// Colliderへのアクセス.
	private BoxCollider			Col			= null;
	// 現在のColliderの大きさ.
	private Vector3				defaultSize	= Vector3.zero;
	// 初期化済みFlag.
	private bool				m_bIsInitialize = false;

	// さらにサイズを大きくする割合係数.
	[SerializeField]
	private float	RateX	= 0.5f;
	[SerializeField]
	private float	RateY	= 2.0f;

	// Use this for initialization
	void Start()
	{
		this.m_bIsInitialize = false;
		this.WorldCam	= GameObject.Find("UIWorldCamera");
		this.Col		= this.gameObject.GetComponentInChildren<BoxCollider>();
		if( this.Col != null )
		{
			this.defaultSize = this.Col.size;
		}
		
		// Set only when both the BoxCollider and the camera were found, since Update uses them without a null
		// check.
		m_bIsInitialize = ( this.Col != null && this.WorldCam != null );
	}

	void Update()
	{
		if (!m_bIsInitialize)
		{
			return;
		}

		/// コライダの拡大率の調整
		float rateX = ( this.WorldCam.transform.localPosition.z + 1.0f ) * this.RateX;
		float rateY = ( this.WorldCam.transform.localPosition.z + 1.0f ) * this.RateY;
		Vector3 size	= this.defaultSize;
		// Always derived from defaultSize, so sizes do not compound between frames.
		size.x = this.defaultSize.x + ( size.x * rateX );
		size.y = this.defaultSize.y + ( size.y * rateY );
		size.z = this.defaultSize.z;
		this.Col.size = size;
	}
}
