/*
 * Builds and plays the entry animation of a row of face icons and a background. ReSet clears
 * tweens queued earlier, finds the FaceIconBase and FaceIcon children of each entry in
 * faceIconList and queues move and scale steps on their iTweenEx components, keeping object and
 * tween lists parallel by index. Play snaps each object to its start height and plays its queue,
 * so ReSet must run first or the lists are empty and the background tween is unset.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// フェイスアイコンの登場アニメーションを管理する
/// </summary>
public class FaceIconStartAnimation : MonoBehaviour {

	[SerializeField] List<GameObject> faceIconList;
	[SerializeField] GameObject bgGo;
	private iTweenEx bgiTween;

	private List<iTweenEx> baseiTweenList = new List<iTweenEx>();
	private List<GameObject> baseGoList = new List<GameObject>();
	private List<iTweenEx> iconiTweenList = new List<iTweenEx>();
	private List<GameObject> iconGoList = new List<GameObject>();

	protected void Awake()
	{
		
	}

	/// <summary>
	/// Each queued tween is cleared before the lists are dropped, so a repeated ReSet does not
	/// stack steps on the same components.
	/// </summary>
	private void Init()
	{
		foreach( var itw in baseiTweenList )
		{
			itw.Clear();
		}
		baseiTweenList.Clear();
		baseGoList.Clear();

		foreach( var itw in iconiTweenList )
		{
			itw.Clear();
		}
		iconiTweenList.Clear();
		iconGoList.Clear();
	}

	public void ReSet()
	{
		Init();

		foreach( var icon in faceIconList )
		{
			var baseGo = icon.transform.FindChild("FaceIconBase").gameObject;
			baseiTweenList.Add(baseGo.GetComponent<iTweenEx>());
			baseGoList.Add(baseGo);

			var iconGo = icon.transform.FindChild("FaceIcon").gameObject;
			iconiTweenList.Add(iconGo.GetComponent<iTweenEx>());
			iconGoList.Add(iconGo);
		}

		// Every duration below is divided by this, so 2.0 plays twice as fast: 0.3f/time is 0.15
		// s.
		float time = 2.0f;	// スピードパラメータ

		for( int i = 0; i < baseiTweenList.Count; ++i )
		{
			// Entry i starts after i*0.1+0.01 s, so icons rise one after another: icon 0 at 0.01
			// s, icon 2 at 0.21 s.
			baseiTweenList[i].Add(iTween.Hash("y",-470,"time",0.3f/time,		"easeType","linear","delay",i*0.1+0.01)			, iTweenEx.iTweenType.MoveTo);
			baseiTweenList[i].Add(iTween.Hash("y",-473,"time",0.02f/time,		"easeType","linear")							, iTweenEx.iTweenType.MoveTo);
		}

		for( int i = 0; i < iconiTweenList.Count; ++i )
		{
			iconiTweenList[i].Add(iTween.Hash("y",-411,"time",0.35f/time,	"easeType","linear","delay",i*0.1+0.01)			, iTweenEx.iTweenType.MoveTo);
			iconiTweenList[i].Add(iTween.Hash("y",-471,"time",0.1f/time,	"easeType","linear")							, iTweenEx.iTweenType.MoveTo);
			iconiTweenList[i].Add(iTween.Hash("y",0.8,"time",0.05f/time,	"easeType","linear")							, iTweenEx.iTweenType.ScaleTo);
			iconiTweenList[i].Add(iTween.Hash("y",1,"time",0.05f/time,		"easeType","linear")							, iTweenEx.iTweenType.ScaleTo);
		}

		bgiTween = bgGo.GetComponent<iTweenEx>();
		bgiTween.Clear();
		// The background rises after 0.11 s, dips by 1 and returns to 0 for a small bounce.
		bgiTween.Add(iTween.Hash("y",0,"time",0.35f/time,"easeType","linear"	,"delay",0.11)							, iTweenEx.iTweenType.MoveTo);
		bgiTween.Add(iTween.Hash("y",-1,"time",0.05f/time,		"easeType","linear")								, iTweenEx.iTweenType.MoveTo);
		bgiTween.Add(iTween.Hash("y",0,"time",0.05f/time,		"easeType","linear")								, iTweenEx.iTweenType.MoveTo);
	}

	public void Play()
	{
		for( int i = 0; i < baseiTweenList.Count; ++i )
		{
			Util.SetLocalY(baseGoList[i].transform, -673f);
			baseiTweenList[i].Play(baseGoList[i]);
		}

		for( int i = 0; i < iconiTweenList.Count; ++i )
		{
			Util.SetLocalY(iconGoList[i].transform, -671f);
			iconiTweenList[i].Play(iconGoList[i]);
		}

		Util.SetLocalY(bgGo.transform, -200);
		bgiTween.Play(bgGo);
	}

	protected void Start()
	{
	}

	protected void Update()
	{
	}
}
