using UnityEngine;
using System.Collections;

/// <summary>
/// I tween rotation.
/// </summary>
public class iTweenRotation : MonoBehaviour {

	public Vector3 rotation;
	public float time;
	public float delay;
	public bool loopFlag;
	public iTween.LoopType loopType;
	public iTween.EaseType easeType;
	
	Hashtable hash = new Hashtable();

	void Awake()
	{
	}

	/// <summary>
	/// Builds the tween once in Start, so later field changes are ignored.
	/// </summary>
	void Start()
	{
		if( loopFlag == true ) {
			hash.Add( "looptype", loopType );
		}
		hash.Add( "islocal", true );
		// The vector goes in under "rotation" and is passed to RotateTo, which treats it as the
		// target local rotation in degrees.
		hash.Add( "rotation", rotation );
		hash.Add( "easetype", easeType );
		hash.Add( "time", time );
		hash.Add( "delay", delay );
		iTween.RotateTo( gameObject, hash );
	}
}
