/*
 * Holds a display string and color and pushes each change to the TextMesh on the same GameObject,
 * skipping the push when none is attached.
 */
using UnityEngine;

/// <summary>
/// ゲーム内の文字表示。文字列と色を持ち、同じオブジェクトの TextMesh に書き込む。
/// </summary>
public class GameStringsFont : GameObjectBinder
{
	[SerializeField]
	private string _text = string.Empty;

	[SerializeField]
	private Color _color = new Color (1f, 1f, 1f, 1f);

	private TextMesh textMesh {
		get {
			return GetComponent<TextMesh> ();
		}
	}

	public string text {
		get {
			return _text;
		}
		set {
			// Null is stored as empty, so text never returns null.
			_text = value ?? string.Empty;
			TextMesh tm = textMesh;
			if (tm != null) {
				tm.text = _text;
			}
		}
	}

	public Color color {
		get {
			return _color;
		}
		set {
			_color = value;
			TextMesh tm = textMesh;
			if (tm != null) {
				tm.color = _color;
			}
		}
	}

	/// <summary>
	/// color の不透明度。
	/// </summary>
	public float alpha {
		get {
			return _color.a;
		}
		set {
			// Goes through color so the TextMesh also gets the new alpha.
			color = new Color (_color.r, _color.g, _color.b, value);
		}
	}
}
