/*
 * Plays a list of iTween calls on one target in order. Add stores each hashtable with a completion
 * hook back to this component, and Play starts the current entry. OnComplete advances the index
 * and starts the next entry until the list is done, then invokes the callback with the target.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class iTweenEx : MonoBehaviour {

	public enum iTweenType
	{
		MoveTo,
		MoveBy,
		ScaleTo,
		ScaleBy,
		ValueTo,
	}

	class TweenHashData
	{
		public Hashtable		hashtable;
		public iTweenType		playType;

		public TweenHashData( Hashtable hash, iTweenType type )
		{
			hashtable = hash;
			playType = type;
		}
	}

	List<TweenHashData>		tweenList = new List<TweenHashData>();
	int						playHashNo = 0;
	GameObject				playGo;
	Action<GameObject>		_callBack;

	public Action<GameObject> CallBack
	{
		set
		{
			_callBack = value;
		}
	}

	#region TweenDataControll

	public void Clear()
	{
		tweenList.Clear();
		playHashNo = 0;
	}

	public void Add( Hashtable hashtable, iTweenType tType=iTweenType.MoveTo )
	{
		// Hashtable.Add throws on a key that already exists, so each hashtable must be added only
		// once and must not already hold these keys.
		hashtable.Add( "islocal", true );
		hashtable.Add( "oncomplete", "OnComplete" );
		hashtable.Add( "onCompleteTarget", gameObject );
		tweenList.Add( new TweenHashData( hashtable, tType ) );
	}

	/// <summary>
	/// True once the index has passed the last entry, and also for an empty list.
	/// </summary>
	public bool IsComplete()
	{
		if( tweenList.Count > playHashNo ){
			return false;
		}
		
		return true;
	}

	#endregion

	#region iTweenEvent

	// Complete
	private void OnComplete()
	{
		playHashNo++;
		if( tweenList.Count > playHashNo ){
			Play();
		}else {
			if( _callBack != null ) {
				_callBack( playGo );
			}
		}
	}

	/// <summary>
	/// Passing a target restarts from the first entry; calling without one continues at the current
	/// index with the stored target, and the list needs an entry at that index.
	/// </summary>
	public void Play( GameObject go=null )
	{
		if( null != go ){
			playGo = go;
			playHashNo = 0;
		}
		
		switch( tweenList[playHashNo].playType )
		{
		case iTweenType.MoveBy:
			iTween.MoveBy( playGo, tweenList[playHashNo].hashtable );
			break;
		case iTweenType.MoveTo:
			iTween.MoveTo( playGo, tweenList[playHashNo].hashtable );
			break;
		case iTweenType.ScaleTo:
			iTween.ScaleTo( playGo, tweenList[playHashNo].hashtable );
			break;
		case iTweenType.ScaleBy:
			iTween.ScaleBy( playGo, tweenList[playHashNo].hashtable );
			break;
		case iTweenType.ValueTo:
			iTween.ValueTo( playGo, tweenList[playHashNo].hashtable );
			break;
		default:
			Debug.LogError( "non iTweenType" );
			break;
		}
	}
	#endregion
}
