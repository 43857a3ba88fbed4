/*
 * At Start, runs one iTween MoveTo on its own object, moving in local space to the set position
 * with the set time, delay and easing, and adds a loop type only when loopFlag is set.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// I tween move.
/// </summary>
public class iTweenMove : MonoBehaviour {

	public Vector3 position;
	public float time;
	public float delay;
	public bool loopFlag;
	public iTween.LoopType loopType;
	public iTween.EaseType easeType;
	
	Hashtable hash = new Hashtable();

	void Awake()
	{
	}

	void Start()
	{
		if( loopFlag == true ) {
			hash.Add( "looptype", loopType );
		}
		hash.Add( "islocal", true );
		hash.Add( "position", position );
		hash.Add( "easetype", easeType );
		hash.Add( "time", time );
		hash.Add( "delay", delay );
		iTween.MoveTo( gameObject, hash );
	}
}
