/*
 * Scrolls a TextMesh sideways in an endless loop with iTween. ReStart jumps to initPosition and
 * slides to startPosition over 0.5 s. That tween's completion calls Scroll, which slides the text
 * left by its rendered width and then calls OnComplete, which restarts the cycle.
 */
using UnityEngine;
using System;

/// <summary>
/// Scroll strings.
/// </summary>
public class ScrollStringsFont : GameBehaviour {
	private TextMesh textMesh;
	[SerializeField] private float initPosition;
	[SerializeField] private float startPosition;
	[SerializeField] private float endPosition;
	[SerializeField] private float speed;
	[SerializeField] private float MaxLowSpeed;
	[SerializeField] private float delayTime;
	
	/// <summary>
	/// Init this instance.
	/// </summary>
	protected void Awake()
	{
		textMesh = gameObject.GetComponent<TextMesh>();
	}

	private void OnEnable()
	{
		ReStart ();
	}

	/// <summary>
	/// Re Start.
	/// </summary>
	public void ReStart()
	{
		Util.DeleteITween(gameObject );
		Util.SetLocalX(transform, initPosition);
		iTween.MoveTo( gameObject , iTween.Hash("x", startPosition,"islocal",true,"time",0.5,"easeType","linear","oncomplete", "Scroll")); 
	}

	/// <summary>
	/// Scroll.
	/// </summary>
	private void Scroll(){
		// The duration is the rendered width divided by speed, but never below MaxLowSpeed: a
		// width of 400 at speed 100 gives 4 s, which is raised to 5 if MaxLowSpeed is 5.
		float time = Math.Max(
			MaxLowSpeed,
			textMesh.renderer.bounds.size.x / speed
		);
		// The end x is shifted left by the full text width, so longer text travels further.
		float x = endPosition - textMesh.renderer.bounds.size.x;
		Util.DeleteITween(gameObject );
		iTween.MoveTo( gameObject ,
			iTween.Hash("x", x,"islocal",true,"delay",delayTime,"time",time,"easeType","linear","oncomplete", "OnComplete")); 
	}

	private void Start () {
		ReStart ();
	}

	/// <summary>
	/// Raises the complete event.
	/// </summary>
	private void OnComplete(){
		ReStart ();
	}
}
