using UnityEngine;

/// <summary>
/// フェイスバーの経験値ボタンで開く経験値の窓。Open で出し、Hide で閉じる。
/// </summary>
public class GUIExpWindow : MonoBehaviour
{
	public void Open ()
	{
		gameObject.SetActive (true);
	}

	public void Hide ()
	{
		gameObject.SetActive (false);
	}
}
