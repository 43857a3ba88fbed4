using UnityEngine;

/// <summary>
/// 子を中央に寄せるスクロール (NGUI の UICenterOnChild) のゲーム版。
/// </summary>
public class RsUICenterOnChild : UICenterOnChild
{
}
