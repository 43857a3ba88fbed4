/*
 * Moves this object along a named iTweenPath, optionally turning it to face a target every
 * LateUpdate. TweenAnimation gets the path, reversed if asked, and TweenPath stops any running
 * tween, saves the last point and starts the move. iTween's oncomplete then calls
 * CallBackOnComplete, which sets End. SetEndFrameAnimation jumps straight to that saved point and
 * marks the tween as ended.
 */
using UnityEngine;
using System.Collections;

public class iTweenCameraObject : MonoBehaviour
{
	enum State
	{
		Idle	= 0,
		Animation,
		End,
	}

	private State		_AnimeState		= State.Idle;
	private Transform	_Target			= null;						//カメラの向き先
	private Vector3		_AnimeEndPosition	= Vector3.zero;

	public bool IsEnd() { return _AnimeState == State.End;}
	public bool IsAnime() { return _AnimeState == State.Animation;}

	//演出一時停止
	public void SetEndFrameAnimation()
	{
		if(_AnimeState != State.Animation)
			return;


		this.transform.localPosition	= _AnimeEndPosition;
		this.transform.LookAt(_Target);
		CallBackOnComplete();

		// Stopping the tween stops iTween from moving the object away from the end point it was
		// just given.
		iTween.Stop(this.gameObject);
	}

	public void TweenAnimation(string pathname, float _TweenTime, bool reverse = false, Transform _LookTarget = null)
	{
		Vector3[] _path	= null;
		if(!reverse){
			_path		= iTweenPath.GetPath(pathname);
		} else {
			_path		= iTweenPath.GetPathReversed(pathname);
		}

		// An unknown path name leaves the state and any running tween as they were.
		if(_path == null)
			return;

		TweenPath(_path, _TweenTime, _LookTarget);
	}

	private void TweenPath (Vector3[] paths, float _TweenTime, Transform _LookTarget) 
	{
		//履歴抹消
		iTween.Stop(this.gameObject);

		//最後の方向は直行
		if(paths.Length > 0){
			// With an empty path, the end position saved for the previous tween is kept.
			_AnimeEndPosition	= paths[paths.Length - 1];
		}

		_Target		= _LookTarget;
		Hashtable _ht	= new Hashtable();
		_ht.Clear();
		_ht.Add("path", paths);
		_ht.Add("time", _TweenTime);
		_ht.Add("movetopath", false);
		_ht.Add("oncomplete", "CallBackOnComplete");
		_ht.Add("oncompletetarget", this.gameObject);
		_ht.Add("easetype", iTween.EaseType.easeOutSine);
		iTween.MoveTo(this.gameObject, _ht);

		_AnimeState	= State.Animation;
	}

	public void LateUpdate()
	{
		//注視点が必要な場合
		if(_Target != null)
			this.transform.LookAt(_Target);
	}

	private void CallBackOnComplete()
	{
		_AnimeState	= State.End;
	}
}
