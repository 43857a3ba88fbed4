/*
 * Fades in a small treasure chest icon chosen by treasure type and exposes IsIdle, which is false
 * from RequestOpen until the alpha tween's completion callback runs. The fade is an iTween ValueTo
 * whose per-frame values reach UpdateAlpha.
 */
using UnityEngine;
using System.Collections;

public class GUIQuestTreasureIcon : MonoBehaviour {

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

	private exSprite	m_Sprite;

	private bool	m_Idle;

	public bool IsIdle
	{
		get{return m_Idle;}
	}

	void Awake()
	{
		this.m_Sprite = this.GetComponent<exSprite>();
		// Starting true lets callers see the icon as idle before any fade has been requested.
		this.m_Idle   = true;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnCompleteiTween(string message)
	{
		m_Idle = true;
	}

	private void UpdateAlpha(float alpha)
	{
		m_Sprite.color = new Color(m_Sprite.color.r, m_Sprite.color.g, m_Sprite.color.b, alpha);
	}

	public void RequestOpen(GUIScreenQuest.eTreasureType type)
	{
		string	imageName;
		// Gold and Silver map to their own images; Bronze and any unlisted value use the bronze
		// image.
		switch(type)
		{
		case GUIScreenQuest.eTreasureType.Gold:
			imageName = "quest_icon_box_small_gold01";
			break;
		case GUIScreenQuest.eTreasureType.Silver:
			imageName = "quest_icon_box_small_silver01";
			break;
		default:
		case GUIScreenQuest.eTreasureType.Bronze:
			imageName = "quest_icon_box_small_bronze01";
			break;
		}
		Ex2DUtil.ChangeSpriteExSprite(m_Sprite, imageName);

		m_Idle = false;

		// 不透明色.
		m_Sprite.color = new Color(m_Sprite.color.r, m_Sprite.color.g, m_Sprite.color.b, m_OpenAlphaFrom);
		// The sprite's alpha is set to the start value before the tween so the fade begins from it
		// even when a delay is configured.
		Hashtable	alpha = new Hashtable();
		alpha.Add("from",				this.m_OpenAlphaFrom);
		alpha.Add("to",					this.m_OpenAlphaTo);
		alpha.Add("easeType",			this.m_OpenAlphaEaseType);
		alpha.Add("loopType",			this.m_OpenAlphaLoopType);
		alpha.Add("delay",				this.m_OpenAlphaDelay);
		alpha.Add("time",				this.m_OpenAlphaTime);
		alpha.Add("onupdate",			"UpdateAlpha");
		alpha.Add("oncomplete",			"OnCompleteiTween");
		alpha.Add("oncompleteparams",	"open");
		iTween.ValueTo(this.gameObject, alpha);
	}
}
