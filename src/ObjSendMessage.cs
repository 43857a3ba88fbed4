using UnityEngine;

/// <summary>
/// Makes an object with a collider tappable: a tap (press and release on the collider, seen
/// through `camera`) sends functionName(sendParam) to targetGameObject, and holding it for
/// longTapTime seconds sends longTapFunctionName(longTapSendParam) once instead.
/// GameBattle2 sets both parameters to the enemy's index (touchEnemy / longTouchEnemy).
/// </summary>
public class ObjSendMessage : MonoBehaviour
{
	public new Camera	camera;							// 当たり判定に使うカメラ
	public GameObject	targetGameObject;				// 送り先
	public string		functionName		= "";		// タップ時に呼ぶ関数名
	public string		sendParam			= "";		// タップ時の引数
	public string		longTapFunctionName	= "";		// ロングタップ時に呼ぶ関数名
	public string		longTapSendParam	= "";		// ロングタップ時の引数
	public float		longTapTime			= 0.5f;		// ロングタップと判定する時間（秒）

	private bool	isPress		= false;	// 自分の上で押されている
	private bool	isLongTap	= false;	// ロングタップ送信済み
	private float	pressTime	= 0f;

	void Update()
	{
		if (camera == null || targetGameObject == null)
		{
			return;
		}

		if (Input.GetMouseButtonDown(0))
		{
			isPress = IsHit(Input.mousePosition);
			isLongTap = false;
			pressTime = 0f;
		}
		else if (isPress && Input.GetMouseButton(0))
		{
			pressTime += Time.deltaTime;
			// 押し続けたらロングタップを一度だけ送る
			if (!isLongTap && pressTime >= longTapTime && !string.IsNullOrEmpty(longTapFunctionName))
			{
				isLongTap = true;
				targetGameObject.SendMessage(longTapFunctionName, longTapSendParam, SendMessageOptions.DontRequireReceiver);
			}
		}
		else if (isPress && Input.GetMouseButtonUp(0))
		{
			isPress = false;
			// 離した位置も自分の上ならタップ
			if (!isLongTap && IsHit(Input.mousePosition) && !string.IsNullOrEmpty(functionName))
			{
				targetGameObject.SendMessage(functionName, sendParam, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	// スクリーン座標が自分のコライダーに当たっているか
	bool IsHit(Vector3 _screenPos)
	{
		Collider col = GetComponent<Collider>();
		if (col == null || !col.enabled)
		{
			return false;
		}
		Ray ray = camera.ScreenPointToRay(_screenPos);
		RaycastHit hit;
		return col.Raycast(ray, out hit, float.MaxValue);
	}
}
