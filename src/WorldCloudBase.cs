using UnityEngine;
using System.Collections.Generic;

// ワールド選択の雲演出（WorldCloudIn / WorldCloudOut）の共通部分
/// <summary>
/// Each time the object is activated, its child clouds move over PlayTime from Rate(0) to Rate(1)
/// times their placed positions; IsEnd tells when the move is over.
/// </summary>
public abstract class WorldCloudBase : MonoBehaviour
{
	[SerializeField] private float PlayTime = 1.0f;		// 動ききるまでの時間
	[SerializeField] protected float MoveRate = 3.0f;	// 外側の位置（配置位置の何倍外か）

	private List<Transform> clouds = null;
	private List<Vector3> basePos = null;
	private float elapsed = 0f;

	/// <summary>
	/// 進み具合 t (0〜1) の時の、配置位置に対する倍率
	/// </summary>
	protected abstract float Rate(float t);

	void OnEnable()
	{
		if (clouds == null)
		{
			clouds = new List<Transform>();
			basePos = new List<Vector3>();
			foreach (Transform child in transform)
			{
				clouds.Add(child);
				basePos.Add(child.localPosition);
			}
		}
		elapsed = 0f;
		Apply();
	}

	void Update()
	{
		if (IsEnd()) return;
		elapsed += Time.deltaTime;
		Apply();
	}

	/// <summary>
	/// 雲が動ききったか
	/// </summary>
	public bool IsEnd()
	{
		return elapsed >= PlayTime;
	}

	void Apply()
	{
		if (clouds == null) return;
		float t = (PlayTime > 0f) ? Mathf.Clamp01(elapsed / PlayTime) : 1f;
		float rate = Rate(t);
		for (int i = 0; i < clouds.Count; i++)
		{
			if (clouds[i] == null) continue;
			Vector3 pos = basePos[i];
			clouds[i].localPosition = new Vector3(pos.x * rate, pos.y * rate, pos.z);
		}
	}
}
