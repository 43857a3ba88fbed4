/*
 * Each frame sets a sprite's alpha from the X scale of the object named bg, fading the sprite out
 * as that scale grows from _Min to _Max.
 */
using UnityEngine;

/*==========================================================================*/
/*!
 * @brief   マップにてスケール値によるアルファ制御を行う
 *///========================================================================*/

public class GUIScaleAlphaObject : MonoBehaviour {
	[SerializeField]
	private GUIMapParam _Param;
	private exSprite _Sprite;
	private GameObject _Target;
	float _Min;
	float _Max;
	
	/// <summary>
	/// CalcAlpha never returns -1, so the first Update always writes the alpha.
	/// </summary>
	float _Current = -1;

	void Awake ()
	{
		if (_Param == null) return;

		_Sprite = GetComponent<exSprite>();
		_Min = _Param.STAGE_MAX;
		_Max = _Param.AREA_SCALE;
		_Target = GameObject.Find ("bg");
	}

	public void Update ()
	{
		var alpha = CalcAlpha();
		if (_Current != alpha)
		{
			UpdateAlpha(alpha);
		}
	}

	float CalcAlpha()
	{
		if (_Target == null)
		{
			return 0;
		}

		var scale = _Target.transform.localScale.x - _Min;
		var max = _Max - _Min;
		// Example: _Min 1, _Max 3 and scale 2 give 1 - 1/2 = 0.5; a scale of 3 or more clamps to
		// 0, and 1 or less clamps to 1.
		scale = 1 - scale / max;
		scale = Mathf.Clamp(scale, 0, 1);
		return scale;
	}

	void UpdateAlpha (float alpha)
	{
		this._Current = alpha;
		Color temp = _Sprite.color;
		temp.a = _Current;
		_Sprite.color = temp;
	}
}
