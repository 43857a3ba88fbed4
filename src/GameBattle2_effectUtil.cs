using UnityEngine;
using System.Collections;

public partial class GameBattle2 : MonoBehaviour
{
	/// <summary>
	/// _delay 秒後に _obj の iTween を止めて非表示にする（演出の終わり）
	/// </summary>
	private IEnumerator itweenAnimeStop(float _delay, GameObject _obj)
	{
		yield return new WaitForSeconds(_delay);
		if (_obj == null) {
			yield break;
		}
		iTween.Stop(_obj);
		_obj.SetActive(false);
	}

	/// <summary>
	/// _delay 秒後に (_x, _y)（eggPanel のローカル位置）を通るラインの爆発エフェクトを出す。
	/// _side が true なら1本目は横（X方向）、false なら縦。_lineNum が2なら直交する2本目も出す（交差）。
	/// </summary>
	private IEnumerator setLineEffect(float _delay, float _x, float _y, int _lineNum, bool _side)
	{
		yield return new WaitForSeconds(_delay);
		Vector3 pos = new Vector3(_x, _y, -300.0f);
		for (int i = 0; i < _lineNum; i++) {
			// lineBombEffectAnim の animType：0 が横、1 が縦
			bool horizontal = (i % 2 == 0) ? _side : !_side;
			lineBombEffectAnim(horizontal ? _ANIM_TYPE_HORIZONTAL : _ANIM_TYPE_VERTICAL, pos, gb2Puzzle._PZL_TYPE._PZL_TYPE_NONE, "LineBombEffect");
		}
	}
}
