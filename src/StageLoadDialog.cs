/*
 * Keeps at most one loading overlay in a static field. Open builds it through GUIManager only when
 * none exists, then sets its depth and activates it. DestroyIfPresent destroys it and clears the
 * field, so the next Open builds a new one.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// ステージ選択の読み込み中に画面を覆う表示 ("Stage/StageLoadDialog")。Open で GUI の上に出し、
/// 読み込みが済んだ画面が DestroyIfPresent で消す。一度に一つだけ。
/// </summary>
public class StageLoadDialog : MonoBehaviour
{
	private static StageLoadDialog instance = null;

	/// <summary>
	/// 出す。fade なら 0.3 秒で現れる。z は置く奥行き (手前ほど小さい)。
	/// </summary>
	public static void Open(bool fade, float z)
	{
		if (instance == null) {
			GameObject go = GUIManager.LoadCommonGUI("Stage/StageLoadDialog");
			instance = go != null ? go.GetComponent<StageLoadDialog>() : null;
			if (instance == null) {
				return;
			}
		}
		Util.SetLocalZ(instance.transform, z);
		instance.gameObject.SetActive(true);
		if (fade) {
			// Alpha starts at 0, and iTween raises it to 1 over 0.3 seconds, applying each step to
			// the whole object.
			Util.ChangeAlpha(instance.gameObject, 0f, true);
			iTween.ValueTo(instance.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.3f,
				"onupdate", (System.Action<float>)((float a) => { Util.ChangeAlpha(instance.gameObject, a, true); })));
		}
	}

	public static void DestroyIfPresent()
	{
		if (instance != null) {
			Destroy(instance.gameObject);
			instance = null;
		}
	}

	/// <summary>
	/// 実時間で seconds 秒待つ (Time.timeScale に左右されない)。
	/// </summary>
	public static IEnumerator WaitForSeconds(float seconds)
	{
		// Zero or negative seconds end the coroutine at once, without waiting even one frame.
		float end = Time.realtimeSinceStartup + seconds;
		while (Time.realtimeSinceStartup < end) {
			yield return null;
		}
	}
}
