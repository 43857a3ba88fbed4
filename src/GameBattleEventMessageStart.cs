/*
 * Fades a message in, holds it and fades it out with two chained iTween value tweens, then hides
 * the object. StartMessageFading runs the first tween; OnCompleteFade uses _IsFadeIn to decide
 * whether to start the fade-out or to finish. OnUpdateFade writes the alpha to whichever of a
 * sprite font, label, sprite or renderer material is present.
 */
using UnityEngine;

public class GameBattleEventMessageStart : MonoBehaviour {

	[SerializeField] public float fadeInDelay;
	[SerializeField] public float fadeOutDelay;

	private System.Action _FadeCompletedCallback;
	private bool _IsFadeIn;
	exSpriteFont esfText;
	UILabel _TextLabel;
	UISprite _TextSprite;

	void Awake() {
		esfText = gameObject.GetComponent<exSpriteFont>();
		_TextLabel = gameObject.GetComponent<UILabel>();
		_TextSprite = gameObject.GetComponent<UISprite>();

		if (gameObject.renderer != null) {
			// The renderer stays hidden until the fade-in tween calls OnStartFade.
			gameObject.renderer.enabled = false;
		}
	}

	/// <summary>
	/// 메세지 페이드인 및 페이드 아웃 효과 실행
	/// </summary>
	/// <param name="callback">화면에 사라진 후 호출될 함수</param>
	public void StartMessageFading(System.Action callback = null) {

		_FadeCompletedCallback = callback;
		_IsFadeIn = true;
		gameObject.SetActive(true);
		// Sets alpha to zero at once so nothing shows during fadeInDelay.
		OnUpdateFade(0.0f);
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", 0,
			"to", 1,
			"time", 0.25f,
			"delay", fadeInDelay,
			"onstart", "OnStartFade",
			"onupdate", "OnUpdateFade",
			"oncomplete", "OnCompleteFade")
		);
	}

	void OnStartFade()
	{
		if (gameObject.renderer != null) {
			gameObject.renderer.enabled = true;
		}
	}

	void OnCompleteFade() {

		if (!_IsFadeIn) {
			// The callback fires only after the fade-out, not after the fade-in.
			if (_FadeCompletedCallback != null) {
				_FadeCompletedCallback();
			}

			var c = new Color(1, 1, 1, 1);
			if (esfText != null) {
				esfText.topColor = c;
				esfText.botColor = c;
			} else if (_TextLabel != null) {
				_TextLabel.color = c;
			} else if (_TextSprite != null) {
				_TextSprite.color = c;
			} else {
				gameObject.renderer.material.color = c;
			}
			gameObject.SetActive(false);
		}
		else {
			_IsFadeIn = false;
			iTween.ValueTo(gameObject, iTween.Hash(
				"from", 1,
				"to", 0,
				"time", 0.25f,
				"delay", fadeOutDelay,
				"onupdate", "OnUpdateFade",
				"oncomplete", "OnCompleteFade")
			);
		}
	}

	void OnUpdateFade(float x) {
		var c = new Color(1, 1, 1, x);
		// Order of preference: sprite font, then label, then sprite, else the renderer's material.
		if (esfText != null) {
			esfText.topColor = c;
			esfText.botColor = c;
		} else if (_TextLabel != null) {
			_TextLabel.color = c;
		} else if (_TextSprite != null) {
			_TextSprite.color = c;
		} else {
			gameObject.renderer.material.color = c;
		}
	}
}
