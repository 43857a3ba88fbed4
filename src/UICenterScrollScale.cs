/*
 * Shrinks an item as it moves horizontally away from its parent UIPanel's clip offset, looking the
 * panel up once and caching it. Within distance.x the item takes scale.y; beyond it the scale
 * falls linearly toward scale.x, reaching it at distance.y, and frames with an unchanged distance
 * do no work.
 */
using UnityEngine;

public class UICenterScrollScale : MonoBehaviour {
	[RsMinMax(0.0f, 480.0f)]
	[SerializeField] private Vector2 distance				= new Vector2( 0.0f, 480.0f );
	[RsMinMax(0.0f, 2.0f)]
	[SerializeField] private Vector2 scale					= new Vector2( 0.0f, 1.0f );

	// 最大と最小のスケールを求める
	Vector3 difScale;
	Vector3 maxScale;

	private UIPanel			_panel;
	private UIPanel			panel
	{
		get
		{
			if( _panel == null )
			{
				_panel = GetComponentInParent<UIPanel>();
			}
			return _panel;
		}
	}

	private float oldMagnitude		= 0.0f;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		float dif = scale.y - scale.x;
		difScale = new Vector3(dif , dif , dif);
		maxScale = new Vector3(scale.y , scale.y , scale.y);
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update()
	{
		// パネルの中心からの距離を算出
		var magnitude = Mathf.Abs( this.transform.localPosition.x - panel.clipOffset.x );
		
		// 前回と位置が変わったらスケーリング処理をする（無駄な計算を省くため）
		if( oldMagnitude != magnitude )
		{
			oldMagnitude = magnitude;
			
			// 最大と最小のスケールを求める
			float dif = scale.y - scale.x;
			difScale = new Vector3(dif , dif , dif);
			maxScale = new Vector3(scale.y , scale.y , scale.y);
			
			// 指定範囲より中心に近い場合はscaleの最大（一番大きくなるスケール）
			if( magnitude <= distance.x )
			{
				this.transform.localScale = new Vector3(scale.y , scale.y , scale.y);
			}
			else if( 0.0f < (distance.y - distance.x) )
			{
				// 指定範囲より外側の場合は小さくする
				var t = Mathf.Clamp01( (magnitude - distance.x) / (distance.y - distance.x) );
				// With distance (0, 480) and scale (0, 1), an item 240 away gives t = 0.5 and
				// scale 0.5 on every axis; t is clamped, so 600 away still gives 0.
				this.transform.localScale = maxScale - (difScale * t);
			}
		}
	}
}
