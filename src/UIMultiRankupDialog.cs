/*
 * Shows a rank-up message and, on close, runs the callback given to SetParameter if there is one.
 */
using UnityEngine;

public class UIMultiRankupDialog : MonoBehaviour
{
	[SerializeField] private UILabel m_BodyText;
	private System.Action m_CloseCallback;

	private void Awake()
	{
	}

	public void SetParameter(string BodyText, System.Action CloseCallback = null)
	{
		m_BodyText.text = BodyText;
		m_CloseCallback = CloseCallback;
	}

	private void BtnClose()
	{
		if (m_CloseCallback != null)
		{
			m_CloseCallback();
		}
	}
}
