using UnityEngine;

/// <summary>
/// ステージスター(白)挙動管理
/// 1.サイン波に従ってアルファアニメーションする。
/// </summary>
public class BackStar2 : MonoBehaviour
{
	[SerializeField] private float	BlinkTime = 3;				// 点滅に掛かる時間

	private float NowTime;
	private Mesh _mesh;											// メッシュクラスへのアクセッサ
	private Color[] _newColor;

	/// <summary>
	/// 初期化
	/// </summary>
	void Start ()
	{
		// A random start phase keeps stars that share a BlinkTime from pulsing in step.
		NowTime = Random.value * BlinkTime;
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	void Update ()
	{
		_mesh = gameObject.GetComponent<MeshFilter>().mesh;
		_newColor = _mesh.colors;
		
		// 【 Blink で使われるアルゴリズム！ 】
		NowTime += Time.deltaTime;
		
		// ⇒　cos カーブ
		float blink = (Mathf.Cos(NowTime / BlinkTime * Mathf.PI * 2) + 1f) * 0.5f;	
		
		// ⇒　 M字カーブ(0.9 〜 1.4)
		blink = ((1.0f - blink) * 0.5f) + 0.9f;
		
		// Inverting and offsetting gives 0.9 to 1.4; halving yields a final alpha of 0.45 to 0.7.
		blink *= 0.5f;
		Color materialColor = new Color(1,1,1,blink);
		
		gameObject.renderer.material.SetColor("_TintColor", materialColor );
	}
}
