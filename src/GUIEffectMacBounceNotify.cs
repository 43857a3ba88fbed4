/*
 * Toggle shows or hides the child sprites and restarts the cycle from the scale captured in Awake,
 * while Update scales the object up and back for as long as it is shown.
 */
using UnityEngine;

/// <summary>
/// 新しいステージなどを知らせる印。出している間は、少し大きくなってはもとに戻る弾みを繰り返す。
/// Toggle で出し入れする (オブジェクトは有効なまま、絵だけを出し入れする)。
/// </summary>
public class GUIEffectMacBounceNotify : MonoBehaviour
{
	public float bounceScale = 1.2f;
	public float bounceTime = 0.6f;

	private bool show = true;
	private Vector3 baseScale = new Vector3(1f, 1f, 1f);
	private float elapsed = 0f;

	private void Awake()
	{
		baseScale = transform.localScale;
	}

	public void Toggle(bool flg)
	{
		show = flg;
		foreach (exSprite sprite in GetComponentsInChildren<exSprite>(true)) {
			sprite.enabled = flg;
		}
		elapsed = 0f;
		transform.localScale = baseScale;
	}

	private void Update()
	{
		if (!show || bounceTime <= 0f) {
			return;
		}
		elapsed += Time.deltaTime;
		// One bounce lasts bounceTime. With 0.6, elapsed 0.15 gives r 0.5 and scale 1.1 on the way
		// up, and elapsed 0.45 folds back to r 0.5 on the way down.
		float r = (elapsed / (bounceTime / 2f)) % 2f;
		if (r > 1f) {
			r = 2f - r;
		}
		transform.localScale = baseScale * Mathf.Lerp(1f, bounceScale, r);
	}
}
