/*
 * The static instance points at the band that woke last, and it is cleared on destroy only if it
 * still points at this band.
 */
using UnityEngine;

/// <summary>
/// メイン画面 (MEMain) の GUI の帯。バトルの間は隠し、メイン画面に戻る時にまた出す。
/// </summary>
public class GUIBand : MonoBehaviour
{
	public static GUIBand instance;

	private void Awake()
	{
		instance = this;
	}

	private void OnDestroy()
	{
		if (instance == this) {
			instance = null;
		}
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
