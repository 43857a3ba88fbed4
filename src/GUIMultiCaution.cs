using System;
using UnityEngine;

/// <summary>
/// マルチプレイの部屋の紹介文を入れる注意書き付きのダイアログの部品。OK で入力された文字を
/// OnTextChanged に渡す。
/// </summary>
public class GUIMultiCaution : MonoBehaviour
{
	public Action<string> OnTextChanged;

	/// <summary>
	/// OK ボタンから呼ばれる。
	/// </summary>
	public void OnClick_OK()
	{
		if (OnTextChanged != null) {
			OnTextChanged(InputAssist.GetKeyBoardText());
		}
	}
}
