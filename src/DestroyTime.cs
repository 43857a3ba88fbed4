using UnityEngine;

/// <summary>
/// 生成から Time 秒後に自分のオブジェクトを破棄する
/// </summary>
public class DestroyTime : MonoBehaviour
{
	public float Time = 1.0f;

	void Start()
	{
		Destroy(gameObject, Time);
	}
}
