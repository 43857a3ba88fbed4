/*
 * Shows the achievement text from GUIScreenQuest, tinted with a serialized color, and animates a
 * bar meter. RequestOpen snaps the panel to its start position, resets the meter to zero and
 * tweens the panel into place with iTween. SetMeter then tweens the bar's horizontal scale from
 * the last requested rate to the new one, and UpdateMeter receives each interpolated value.
 */
using UnityEngine;
using System.Collections;

public class GUIQuestAchievement : MonoBehaviour {

	[SerializeField]
	private Color	m_Color;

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
	private float				m_MeterDelay;		// 遅延.
	[SerializeField]
	private float				m_MeterTime;		// 所要時間.
	[SerializeField]
	private iTween.EaseType		m_MeterEaseType;	// 加速方法.
	[SerializeField]
	private iTween.LoopType		m_MeterLoopType;	// ループ方法.

	// Bar側の場所.
	private exSprite	m_BarMeterSprite;
	/// <summary>
	/// Last rate passed to SetMeter; the next meter tween starts from it.
	/// </summary>
	private float		m_Rate;

	void Awake()
	{
		// Builds RRGGBBAA hex for a rich-text color tag; each channel is scaled by 255.4 and
		// truncated, so 1.0 gives 255 (FF) and 0.5 gives 127 (7F).
		string	colorCode =
				((int)(this.m_Color.r * 255.4f)).ToString("X02") +
				((int)(this.m_Color.g * 255.4f)).ToString("X02") +
				((int)(this.m_Color.b * 255.4f)).ToString("X02") +
				((int)(this.m_Color.a * 255.4f)).ToString("X02");
		string	text = "<color=#"+ colorCode + ">" + GUIScreenQuest.m_AchievementText + "</color>";

		// メッセージ.
		this.transform.FindChild("Message").gameObject.GetComponent<TextMesh>().text = text;

		// Bar.
		this.m_BarMeterSprite = this.transform.FindChild("BarMeter").gameObject.GetComponent<exSprite>();

		this.m_Rate = 0;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void UpdateMeter(float rate)
	{
		// Only X follows the rate, so 0.25 shows a quarter-length bar; Z is set to 0.
		this.m_BarMeterSprite.scale = new Vector3(rate, 1.0f, 0.0f);
	}

	public void RequestOpen()
	{
		// Barは0.
		this.m_Rate = 0.0f;
		// Resetting here makes the next SetMeter animate up from zero instead of from the previous
		// rate.
		this.UpdateMeter(0.0f);

		this.transform.localPosition = this.m_OpenFromPos;
		Hashtable	open = new Hashtable();
		open.Add("position",			this.m_OpenToPos);
		open.Add("easeType",			this.m_OpenEaseType);
		open.Add("loopType",			this.m_OpenLoopType);
		open.Add("delay",				this.m_OpenDelay);
		open.Add("time",				this.m_OpenTime);
		open.Add("oncomplete",			"OnCompleteiTween");
		open.Add("oncompleteparams",	"Open");
		iTween.MoveTo(this.gameObject, open);
	}

	public void SetMeter(float rate)
	{
		// Barを設定する.
		Hashtable	meter = new Hashtable();
		meter.Add("from",		this.m_Rate);
		meter.Add("to",			rate);
		meter.Add("easeType",	this.m_MeterEaseType);
		meter.Add("loopType",	this.m_MeterLoopType);
		meter.Add("delay",		this.m_MeterDelay);
		meter.Add("time",		this.m_MeterTime);
		meter.Add("onupdate",	"UpdateMeter");
		iTween.ValueTo(this.gameObject, meter);
		// Stored at once rather than when the tween ends, so a second call during an animation
		// starts from this target: SetMeter(0.3) then SetMeter(0.8) tweens 0.3 to 0.8.
		this.m_Rate = rate;
	}
}
