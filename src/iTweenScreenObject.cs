/*
 * Slides this object between its starting local position and _TargetPos. Start first pushes both y
 * values away from zero by GUIMain.VerticalSpaceSize, then places the object at one of the two
 * according to _Type. Tween moves it in local space, to the start position when showing and to the
 * target when hiding, after stopping any tween already running.
 */
using UnityEngine;

public class iTweenScreenObject : MonoBehaviour
{
	public enum DefaultType
	{
		Origine,	//デフォルト位置は、MoveToで指定した座標
		Target,		//デフォルト位置は、画面外
	}

	[SerializeField]DefaultType _Type	= DefaultType.Origine;				//初期配置の設定

	private Vector3	_OriginePos	= Vector3.zero;
	[SerializeField] Vector3 _TargetPos	= Vector3.zero;

	void Start()
	{
		_OriginePos	= this.gameObject.transform.localPosition;

		_OriginePos.y	= CalcVerticalSpaceSize(_OriginePos.y);
		_TargetPos.y	= CalcVerticalSpaceSize(_TargetPos.y);

		this.gameObject.transform.localPosition	= (_Type == DefaultType.Origine) ? _OriginePos : _TargetPos;
	}

	public void Tween(float time, bool isShow = true, float delay = 0.0f)
	{
		iTween.Stop(this.gameObject);

		Vector3 _pos	= (isShow) ? _OriginePos : _TargetPos;
		iTween.MoveTo(this.gameObject, iTween.Hash("position", _pos,
												   "time"    , time,
												   "islocal" , true,
												   "delay"   , delay,
												   "easetype", iTween.EaseType.easeInCubic
		));
	}

	/// <summary>
	/// Example: with a space size of 40, y 100 becomes 140 and y -100 becomes -140. A y of 0 counts
	/// as negative and becomes -40.
	/// </summary>
	private float CalcVerticalSpaceSize(float y)
	{
		if(y > 0)
		{
			return y + GUIMain.VerticalSpaceSize;
		}
		return y - GUIMain.VerticalSpaceSize;
	}
}
