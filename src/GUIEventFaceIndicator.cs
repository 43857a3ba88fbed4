using UnityEngine;

/// <summary>
/// イベント (エンドレスダンジョン) 用のフェイスインジケータ。出し方・隠し方 (ShowLocator / HideLocator) は
/// 通常のフェイスインジケータと同じ。
/// </summary>
public class GUIEventFaceIndicator : GUIFaceIndicator
{
}
