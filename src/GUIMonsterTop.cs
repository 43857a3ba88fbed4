using UnityEngine;

/// <summary>
/// モンスタートップ画面の唯一のインスタンス (Singleton&lt;GUIMonsterTop&gt;.Instance) として見つかる部品。
/// </summary>
public class GUIMonsterTop : Singleton<GUIMonsterTop>
{
}
