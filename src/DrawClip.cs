using UnityEngine;

/// <summary>
/// 一覧の外側を隠すクリップ面 ("ClipParts/DrawClip")。境界の上下左右どちら側を隠すかと
/// 境界の位置を受けて、自分をその位置へ置く。当たり判定を持てば外側のタッチも止める。
/// </summary>
public class DrawClip : MonoBehaviour
{
	public enum STATE
	{
		CLIP_UP = 0,	// 境界より上を隠す
		CLIP_DW,		// 境界より下を隠す
		CLIP_LE,		// 境界より左を隠す
		CLIP_RI,		// 境界より右を隠す
	}

	public STATE state = STATE.CLIP_UP;

	/// <summary>
	/// 境界の座標 (上下なら y、左右なら x)。
	/// </summary>
	public float border = 0f;


	/// <summary>
	/// 隠した所のタッチを止めるか。
	/// </summary>
	public bool ActiveCollider {
		set {
			BoxCollider box = GetComponent<BoxCollider> ();
			if (box != null) {
				box.enabled = value;
			}
			GUICollider col = GetComponent<GUICollider> ();
			if (col != null) {
				col.activeCollider = value;
			}
		}
	}

	/// <summary>
	/// ワールド座標で設定する。pos: 境界、zoffset: 置く z、zsize: 奥行き。
	/// </summary>
	public void SetUpUDRLParam (STATE _state, float pos, float zoffset, float zsize)
	{
		transform.position = Place (_state, transform.position, pos, zoffset, zsize);
	}

	/// <summary>
	/// 親からのローカル座標で設定する。
	/// </summary>
	public void SetUpUDRLParamLocal (STATE _state, float pos, float zoffset, float zsize)
	{
		transform.localPosition = Place (_state, transform.localPosition, pos, zoffset, zsize);
	}

	/// <summary>
	/// 斜めに隠す面を pos (ローカル) に置く。depth: 奥行き、wide: 幅。向きは SetRotate で決める。
	/// </summary>
	public void SetUpRotateMask (Vector3 pos, float depth, float wide)
	{
		transform.localPosition = pos;
		transform.localScale = new Vector3 (wide, transform.localScale.y, depth);
	}

	/// <summary>
	/// 面を z 軸のまわりに rotZ 度回す。
	/// </summary>
	public void SetRotate (float rotZ)
	{
		transform.localEulerAngles = new Vector3 (0f, 0f, rotZ);
	}

	private Vector3 Place (STATE _state, Vector3 p, float pos, float zoffset, float zsize)
	{
		state = _state;
		border = pos;
		if (state == STATE.CLIP_UP || state == STATE.CLIP_DW) {
			p.y = pos;
		} else {
			p.x = pos;
		}
		p.z = zoffset;
		Vector3 scale = transform.localScale;
		scale.z = zsize;
		transform.localScale = scale;
		return p;
	}
}
