/*
 * Animates a message window in and out with paired iTween move and scale tweens and tracks a
 * four-step state. SetMessage writes text to the child Message text mesh. RequestOpen enters Open,
 * snaps position and scale to their start values and tweens them; when the move tween ends,
 * OnOpenFinished enters Display. A touch while in Display calls RequestClose, which runs the close
 * tweens and returns to Idle through OnCloseFinished, and IsIdle tells callers whether the window
 * is at rest.
 */
using UnityEngine;
using System.Collections;

public class GUIQuestWindow : MonoBehaviour {

	[SerializeField]
	private Vector3				m_OpenFromPos;		// 開始座標.
	[SerializeField]
	private Vector3				m_OpenToPos;		// 終了座標.
	[SerializeField]
	private float				m_OpenDelay;		// 遅延.
	[SerializeField]
	private float				m_OpenTime;			// 所要時間.
	[SerializeField]
	private iTween.EaseType		m_OpenEaseType;		// 加速方法.
	[SerializeField]
	private iTween.LoopType		m_OpenLoopType;		// ループ方法.

	[SerializeField]
	private Vector3				m_OpenScaleFrom;	// 開始座標.
	[SerializeField]
	private Vector3				m_OpenScaleTo;		// 終了座標.
	[SerializeField]
	private float				m_OpenScaleDelay;	// 遅延.
	[SerializeField]
	private float				m_OpenScaleTime;	// 所要時間.
	[SerializeField]
	private iTween.EaseType		m_OpenScaleEaseType;// 加速方法.
	[SerializeField]
	private iTween.LoopType		m_OpenScaleLoopType;// ループ方法.

	[SerializeField]
	private Vector3				m_CloseFromPos;		// 開始座標.
	[SerializeField]
	private Vector3				m_CloseToPos;		// 終了座標.
	[SerializeField]
	private float				m_CloseDelay;		// 遅延.
	[SerializeField]
	private float				m_CloseTime;		// 所要時間.
	[SerializeField]
	private iTween.EaseType		m_CloseEaseType;	// 加速方法.
	[SerializeField]
	private iTween.LoopType		m_CloseLoopType;	// ループ方法.

	[SerializeField]
	private Vector3				m_CloseScaleFrom;	// 開始座標.
	[SerializeField]
	private Vector3				m_CloseScaleTo;		// 終了座標.
	[SerializeField]
	private float				m_CloseScaleDelay;	// 遅延.
	[SerializeField]
	private float				m_CloseScaleTime;	// 所要時間.
	[SerializeField]
	private iTween.EaseType		m_CloseScaleEaseType;// 加速方法.
	[SerializeField]
	private iTween.LoopType		m_CloseScaleLoopType;// ループ方法.

	private TextMesh	m_MessageTextMesh;

	/// <summary>
	/// Open and Close advance only on the move tweens' completion callbacks, so a scale tween
	/// longer than its move tween may still be running after the state changes.
	/// </summary>
	enum eState
	{
		Idle = 0,
		Open,
		Display,
		Close,
	}
	private eState	m_State;		//!< 状態.

	public bool IsIdle
	{
		get{return this.m_State == eState.Idle;}
	}

	void Awake()
	{
		// Expects a child named Message with a TextMesh; caching it lets SetMessage update the
		// text at any time, even while the window is animating.
		this.m_MessageTextMesh = this.transform.FindChild("Message").gameObject.GetComponent<TextMesh>();
		this.m_State = eState.Idle;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only a fully opened window reacts; touches during either animation are ignored.
	/// </summary>
	void OnTouched()
	{
		if(m_State == eState.Display)
		{
			this.RequestClose();
		}
	}

	/// <summary>
	/// iTween calls this by name when the open move ends; the string receives the "Open" passed as
	/// oncompleteparams and is unused.
	/// </summary>
	private void OnOpenFinished(string message)
	{
		m_State = eState.Display;
	}

	private void OnCloseFinished(string message)
	{
		m_State = eState.Idle;
	}

	public void SetMessage(string text)
	{
		m_MessageTextMesh.text = text;
	}

	public void RequestOpen()
	{
		m_State = eState.Open;

		// 座標.
		this.transform.localPosition = this.m_OpenFromPos;
		// Position is snapped to the open start before the tween so every opening starts from the
		// same point.
		Hashtable	open = new Hashtable();
		open.Add("position",			this.m_OpenToPos);
		open.Add("easeType",			this.m_OpenEaseType);
		open.Add("loopType",			this.m_OpenLoopType);
		open.Add("delay",				this.m_OpenDelay);
		open.Add("time",				this.m_OpenTime);
		open.Add("oncomplete",			"OnOpenFinished");
		open.Add("oncompleteparams",	"Open");
		iTween.MoveTo(this.gameObject, open);

		// スケール.
		this.transform.localScale = this.m_OpenScaleFrom;
		Hashtable	scale = new Hashtable();
		scale.Add("scale",				this.m_OpenScaleTo);
		scale.Add("easeType",			this.m_OpenScaleEaseType);
		scale.Add("loopType",			this.m_OpenScaleLoopType);
		scale.Add("delay",				this.m_OpenScaleDelay);
		scale.Add("time",				this.m_OpenScaleTime);
		iTween.ScaleTo(this.gameObject, scale);
	}

	public void RequestClose()
	{
		m_State = eState.Close;

		// 座標.
		this.transform.localPosition = this.m_CloseFromPos;
		// Close also snaps to its own start position rather than tweening from wherever the window
		// currently sits.
		Hashtable	open = new Hashtable();
		open.Add("position",			this.m_CloseToPos);
		open.Add("easeType",			this.m_CloseEaseType);
		open.Add("loopType",			this.m_CloseLoopType);
		open.Add("delay",				this.m_CloseDelay);
		open.Add("time",				this.m_CloseTime);
		open.Add("oncomplete",			"OnCloseFinished");
		open.Add("oncompleteparams",	"Close");
		iTween.MoveTo(this.gameObject, open);

		// スケール.
		this.transform.localScale = this.m_CloseScaleFrom;
		Hashtable	scale = new Hashtable();
		scale.Add("scale",				this.m_CloseScaleTo);
		scale.Add("easeType",			this.m_CloseScaleEaseType);
		scale.Add("loopType",			this.m_CloseScaleLoopType);
		scale.Add("delay",				this.m_CloseScaleDelay);
		scale.Add("time",				this.m_CloseScaleTime);
		iTween.ScaleTo(this.gameObject, scale);
	}
}
