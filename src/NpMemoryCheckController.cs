using UnityEngine;

/// <summary>
/// メモリ計測
/// </summary>
public class NpMemoryCheckController : MonoBehaviour
{
    /// <summary>
    /// Does nothing; callers may call it with no effect.
    /// </summary>
    public static void Initialize()
    {
    }
}
