using UnityEngine;

/// <summary>
/// チュートリアル中に出す案内のポップアップ。
/// </summary>
public class GUITutorialPopup : MonoBehaviour
{
}
