/*
 * Fades a cloud mesh in as it nears TargetObject by writing one white vertex colour, with an alpha
 * based on distance, to every vertex each frame; Start first makes all vertices fully transparent.
 */
using UnityEngine;

// 地球オブジェクトに被せる雲オブジェクト
public class EarthCloud : MonoBehaviour
{
	[SerializeField] private float StartLenThreshold = 1.5f;
	[SerializeField] private float EndLenThreshold = 0.85f;
	[SerializeField] private GameObject TargetObject;
	
	private Mesh _mesh;											// メッシュクラスへのアクセッサ
	private Color[] _newColor;

	/// <summary>
	/// 初期化
	/// </summary>
	void Start ()
	{
		_mesh = gameObject.GetComponent<MeshFilter>().mesh;
		_newColor = _mesh.colors;

		// 最初に全て透過にしておく
		Color materialColor = new Color(0,0,0,0);
		for (int i = 0; i < _mesh.colors.Length; i++) 
		{
			_newColor[i] = materialColor;
		}
		_mesh.colors = _newColor;
	}
	
	/// <summary>
	/// 更新処理
	/// </summary>
	void Update ()
	{
		_mesh = gameObject.GetComponent<MeshFilter>().mesh;
		_newColor = _mesh.colors;
		
		// 現在の距離からフェード値を求める。
		float Len = Vector3.Distance(transform.position, TargetObject.transform.position);
		// With the defaults 1.5 and 0.85, a distance of 1.5 gives 0, 0.85 gives 1 and 1.175 gives
		// 0.5; Clamp keeps nearer or farther distances within 0 to 1.
		float fade = 1.0f - (Len - EndLenThreshold) / (StartLenThreshold - EndLenThreshold);
		fade = Mathf.Clamp(fade,0,1);
		
		Color materialColor = new Color(1,1,1,fade);
		for (int i = 0; i < _mesh.colors.Length; i++) 
		{
			_newColor[i] = materialColor;
		}
		_mesh.colors = _newColor;
	}
}
