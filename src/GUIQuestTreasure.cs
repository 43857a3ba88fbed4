/*
 * Animates a treasure chest panel in and out with iTween, moving and scaling it while fading its
 * icon sprite, and tracks progress in a four-step state. RequestOpen picks the chest image for the
 * treasure type, enters Open and starts three tweens; when the move tween ends, OnOpenFinished
 * enters Display. A touch while in Display calls RequestClose, which enters Close and runs the
 * matching close tweens until OnCloseFinished returns to Idle. Callers can poll IsIdle to learn
 * whether the panel is at rest.
 */
using UnityEngine;
using System.Collections;

public class GUIQuestTreasure : MonoBehaviour {

	[SerializeField]
	private Vector3				m_OpenMoveFrom;		// 開始座標.
	[SerializeField]
	private Vector3				m_OpenMoveTo;		// 終了座標.
	[SerializeField]
	private float				m_OpenMoveDelay;	// 遅延.
	[SerializeField]
	private float				m_OpenMoveTime;		// 所要時間.
	[SerializeField]
	private iTween.EaseType		m_OpenMoveEaseType;	// 加速方法.
	[SerializeField]
	private iTween.LoopType		m_OpenMoveLoopType;	// ループ方法.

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
	private float				m_OpenAlphaFrom;	// 開始座標.
	[SerializeField]
	private float				m_OpenAlphaTo;		// 終了座標.
	[SerializeField]
	private float				m_OpenAlphaDelay;	// 遅延.
	[SerializeField]
	private float				m_OpenAlphaTime;	// 所要時間.
	[SerializeField]
	private iTween.EaseType		m_OpenAlphaEaseType;// 加速方法.
	[SerializeField]
	private iTween.LoopType		m_OpenAlphaLoopType;// ループ方法.

	[SerializeField]
	private Vector3				m_CloseMoveFrom;	// 開始座標.
	[SerializeField]
	private Vector3				m_CloseMoveTo;		// 終了座標.
	[SerializeField]
	private float				m_CloseMoveDelay;	// 遅延.
	[SerializeField]
	private float				m_CloseMoveTime;	// 所要時間.
	[SerializeField]
	private iTween.EaseType		m_CloseMoveEaseType;// 加速方法.
	[SerializeField]
	private iTween.LoopType		m_CloseMoveLoopType;// ループ方法.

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

	[SerializeField]
	private float				m_CloseAlphaFrom;	// 開始座標.
	[SerializeField]
	private float				m_CloseAlphaTo;		// 終了座標.
	[SerializeField]
	private float				m_CloseAlphaDelay;	// 遅延.
	[SerializeField]
	private float				m_CloseAlphaTime;	// 所要時間.
	[SerializeField]
	private iTween.EaseType		m_CloseAlphaEaseType;// 加速方法.
	[SerializeField]
	private iTween.LoopType		m_CloseAlphaLoopType;// ループ方法.

	private GameObject	m_Icon;			//!< 宝箱だよ（アイコン）.
	private exSprite	m_IconSprite;	//!< 宝箱だよ.

	/// <summary>
	/// Idle, Open, Display, Close, then back to Idle; only the move tweens' completion callbacks
	/// advance out of Open and Close, so the scale and alpha tweens are not waited on.
	/// </summary>
	enum eState
	{
		Idle = 0,
		Open,
		Display,
		Close,
	}
	private eState	m_State;		//!< 状態.

	/// <summary>
	/// True before the first open and after a close animation ends; false from RequestOpen until
	/// OnCloseFinished runs.
	/// </summary>
	public bool IsIdle
	{
		get{return this.m_State == eState.Idle;}
	}

	private bool	m_Idle;

	void Awake()
	{
		this.m_Icon       = this.transform.FindChild("Icon").gameObject;
		this.m_IconSprite = this.m_Icon.GetComponent<exSprite>();
		// Starting in Idle lets IsIdle report true before any open request.
		this.m_State      = eState.Idle;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Touches are ignored while opening or closing; only a fully shown panel responds by closing.
	/// </summary>
	void OnTouched()
	{
		if(m_State == eState.Display)
		{
			this.RequestClose();
		}
	}

	/// <summary>
	/// iTween invokes this by name when the open move tween ends; the message argument receives the
	/// oncompleteparams value and is not used.
	/// </summary>
	private void OnOpenFinished(string message)
	{
		m_State = eState.Display;
	}

	private void OnCloseFinished(string message)
	{
		m_State = eState.Idle;
	}

	/// <summary>
	/// Receives each interpolated value from the alpha ValueTo tweens and replaces only the alpha
	/// channel, keeping the sprite's RGB.
	/// </summary>
	private void UpdateAlpha(float alpha)
	{
		m_IconSprite.color = new Color(m_IconSprite.color.r, m_IconSprite.color.g, m_IconSprite.color.b, alpha);
	}

	public void RequestOpen(GUIScreenQuest.eTreasureType type)
	{
		string	imageName;
		// Gold and Silver have their own images; Bronze and any other value share the bronze
		// image, so imageName is always assigned.
		switch(type)
		{
		case GUIScreenQuest.eTreasureType.Gold:
			imageName = "quest_advance_box_big_gold01";
			break;
		case GUIScreenQuest.eTreasureType.Silver:
			imageName = "quest_advance_box_big_silver01";
			break;
		default:
		case GUIScreenQuest.eTreasureType.Bronze:
			imageName = "quest_advance_box_big_bronze01";
			break;
		}
		Ex2DUtil.ChangeSpriteExSprite(m_IconSprite, imageName);

		// Set before the tweens start so IsIdle turns false immediately.
		m_State = eState.Open;

		// 座標.
		this.transform.localPosition = this.m_OpenMoveFrom;
		// The transform is snapped to the start position first so each open begins from the same
		// place, wherever a previous close left it.
		Hashtable	open = new Hashtable();
		open.Add("position",			this.m_OpenMoveTo);
		open.Add("easeType",			this.m_OpenMoveEaseType);
		open.Add("loopType",			this.m_OpenMoveLoopType);
		open.Add("delay",				this.m_OpenMoveDelay);
		open.Add("time",				this.m_OpenMoveTime);
		open.Add("oncomplete",			"OnOpenFinished");
		open.Add("oncompleteparams",	"Open");
		iTween.MoveTo(this.gameObject, open);

		// スケール.
		this.transform.localScale = this.m_OpenScaleFrom;
		// Scale is likewise reset to its start value before the scale tween, which has no
		// completion callback.
		Hashtable	scale = new Hashtable();
		scale.Add("scale",				this.m_OpenScaleTo);
		scale.Add("easeType",			this.m_OpenScaleEaseType);
		scale.Add("loopType",			this.m_OpenScaleLoopType);
		scale.Add("delay",				this.m_OpenScaleDelay);
		scale.Add("time",				this.m_OpenScaleTime);
		iTween.ScaleTo(this.gameObject, scale);

		// 不透明色.
		m_IconSprite.color = new Color(m_IconSprite.color.r, m_IconSprite.color.g, m_IconSprite.color.b, m_OpenAlphaFrom);
		// Alpha is set to the start value right away so the icon shows that opacity during the
		// tween's delay rather than its old one.
		Hashtable	alpha = new Hashtable();
		alpha.Add("from",				this.m_OpenAlphaFrom);
		alpha.Add("to",					this.m_OpenAlphaTo);
		alpha.Add("easeType",			this.m_OpenAlphaEaseType);
		alpha.Add("loopType",			this.m_OpenAlphaLoopType);
		alpha.Add("delay",				this.m_OpenAlphaDelay);
		alpha.Add("time",				this.m_OpenAlphaTime);
		alpha.Add("onupdate",			"UpdateAlpha");
		iTween.ValueTo(this.gameObject, alpha);
	}

	/// <summary>
	/// Public and unguarded, so it can be called in any state; it sets Close, snaps position, scale
	/// and alpha to the close start values, and OnCloseFinished returns to Idle when the move tween
	/// ends.
	/// </summary>
	public void RequestClose()
	{
		m_State = eState.Close;

		// 座標.
		this.transform.localPosition = this.m_CloseMoveFrom;
		Hashtable	open = new Hashtable();
		open.Add("position",			this.m_CloseMoveTo);
		open.Add("easeType",			this.m_CloseMoveEaseType);
		open.Add("loopType",			this.m_CloseMoveLoopType);
		open.Add("delay",				this.m_CloseMoveDelay);
		open.Add("time",				this.m_CloseMoveTime);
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

		// 不透明色.
		m_IconSprite.color = new Color(m_IconSprite.color.r, m_IconSprite.color.g, m_IconSprite.color.b, m_CloseAlphaFrom);
		Hashtable	alpha = new Hashtable();
		alpha.Add("from",				this.m_CloseAlphaFrom);
		alpha.Add("to",					this.m_CloseAlphaTo);
		alpha.Add("easeType",			this.m_CloseAlphaEaseType);
		alpha.Add("loopType",			this.m_CloseAlphaLoopType);
		alpha.Add("delay",				this.m_CloseAlphaDelay);
		alpha.Add("time",				this.m_CloseAlphaTime);
		alpha.Add("onupdate",			"UpdateAlpha");
		iTween.ValueTo(this.gameObject, alpha);
	}
}
