using UnityEngine;
using System.Collections;

/// <summary>
/// 回復エフェクト（GameBattle2.cureEffect）。MoveStart で表示して演出を流し、終わると呼び出し元の
/// オブジェクトに _callBackFuncName を SendMessage して自分を非表示に戻す。
/// 表示中は再生中なので、呼び出し側は activeSelf が false のときだけ MoveStart する。
/// </summary>
public class CureEffectMove : MonoBehaviour
{
	public float moveTime = 1.0f;		// 演出の長さ（秒）。終わりにコールバックする

	private GameObject callBackObj;
	private string callBackFuncName;

	public void MoveStart(GameObject _callBackObj, string _callBackFuncName)
	{
		callBackObj = _callBackObj;
		callBackFuncName = _callBackFuncName;
		gameObject.SetActive(true);
		StartCoroutine(move());
	}

	private IEnumerator move()
	{
		yield return new WaitForSeconds(moveTime);
		if (callBackObj != null && !string.IsNullOrEmpty(callBackFuncName)) {
			callBackObj.SendMessage(callBackFuncName);
		}
		gameObject.SetActive(false);
	}
}
