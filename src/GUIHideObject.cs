/*
 * Slides a UI object between its resting position and an offset hidden position, optionally
 * tweened with iTween. Awake shifts the resting position vertically by GUIMain.VerticalSpaceSize
 * for header or footer alignment and derives the hidden position from it. Show and Hide both go
 * through MoveWithTween, which disables the collider while tweening and re-enables it in a
 * completion callback.
 */
using UnityEngine;


public class GUIHideObject : MonoBehaviour
{
	enum ALIGN_TYPE
	{
		NONE = 0,
		HEADER,
		FOOTER
	}

	[SerializeField] ALIGN_TYPE m_eType = ALIGN_TYPE.HEADER;
	[SerializeField] float DelayTime = 0.0f;
	[SerializeField] bool IsAutoFadeIn = false;

	[SerializeField] Vector3	HidePosition = new Vector3(0.0f, -200.0f, 0.0f);
	[SerializeField]	iTween.EaseType EaseType = iTween.EaseType.linear;
	[SerializeField]	float EaseTime = 0.500f;

	private Vector3	m_originalPos = new Vector3();
	public Vector3 OriginalPos { get { return m_originalPos; } set { m_originalPos = value; } }

	private Vector3 m_hidePos = new Vector3();
	public Vector3 HidePos { get { return m_hidePos; } set { m_hidePos = value; } }

	public void Show(bool _anim = false)
	{
		MoveWithTween(_anim, HidePos, OriginalPos, true);	
	}

	public void Hide(bool _anim = false, bool? _setActive = null)
	{
		MoveWithTween(_anim, OriginalPos, HidePos, _setActive);
	}

	void Awake()
	{
		float offset = 0;
		switch (m_eType)
		{
			case ALIGN_TYPE.HEADER: offset = GUIMain.VerticalSpaceSize; break;
			case ALIGN_TYPE.FOOTER: offset = -GUIMain.VerticalSpaceSize; break;
		}

		m_originalPos = transform.localPosition;
		m_originalPos.y += offset;
		transform.localPosition = m_originalPos;

		// The hidden position is relative to the shifted resting position; the default (0, -200,
		// 0) puts it 200 units below.
		m_hidePos = OriginalPos + HidePosition;
	}

	void Start()
	{
		if (IsAutoFadeIn)
		{
			// Snaps to the hidden position first so the tweened Show starts from there.
			Hide();
			Show(true);
		}
	}

	private void MoveWithTween(bool _useTween, Vector3 _from, Vector3 _to, bool? _setActive = null)
	{
		bool _yes = true;

		// Stopping running tweens keeps an interrupted move from fighting the new one.
		iTween.Stop(gameObject);
		if(_useTween)
		{
			if(gameObject.collider != null)
				gameObject.collider.enabled = false;

			transform.localPosition = _from;

			// With true, the object is activated before the tween so it is visible while moving;
			// with false, it stays active until ___SetActiveOnMoved deactivates it.
			if(_setActive == _yes)
			{
				gameObject.SetActive(true);

				iTween.MoveTo(gameObject, iTween.Hash(
					"x", _to.x,
					"y", _to.y,
					"time", EaseTime,
					"delay", DelayTime,
					"islocal", true,
					"easetype",	EaseType,
					"oncomplete", "___SetActiveOnMoved",
					"oncompleteparams", _setActive));
			}
			else if(!_setActive.GetValueOrDefault() && _setActive.HasValue)
			{
				iTween.MoveTo(gameObject, iTween.Hash(
					"x", _to.x,
					"y", _to.y,
					"time", EaseTime,
					"delay", DelayTime,
					"islocal", true,
					"easetype",	EaseType,
					"oncomplete", "___SetActiveOnMoved",
					"oncompleteparams", _setActive));
			}
			else
			{
				// With null, the active state is left alone and only the collider is restored on
				// completion.
				iTween.MoveTo(gameObject, iTween.Hash(
					"x", _to.x,
					"y", _to.y,
					"time", EaseTime,
					"delay", DelayTime,
					"islocal", true,
					"easetype",	EaseType,
					"oncomplete", "___SetActiveOnMoved2"));
			}
		}
		else
		{
			// Without a tween, a null flag leaves both the collider and the active state
			// unchanged.
			if(_setActive != null)
			{
				if(gameObject.collider != null)
					gameObject.collider.enabled = true;

				gameObject.SetActive(_setActive.HasValue ? _setActive.Value : false);
			}

			transform.localPosition = _to;
		}
	}

	void ___SetActiveOnMoved(bool? _flag = null)
	{
			if (_flag != null)
			{
				gameObject.SetActive(_flag.HasValue ? _flag.Value : false);
			}

			if (gameObject.collider != null)
			{
				gameObject.collider.enabled = true;
			}
	}

	void ___SetActiveOnMoved2()
	{
			if (gameObject.collider != null)
			{
				gameObject.collider.enabled = true;
			}
	}
}
