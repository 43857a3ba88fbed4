/*
 * Returns Unity's persistent data path for the running platform.
 */
using UnityEngine;

/// <summary>
/// ディレクトリクラス
/// </summary>
public class NpDirectoryController
{
    /// <returns>ディレクトリパス</returns>
    public static string CreateAndGetApplicationSupport()
    {
        string v_path = string.Empty;
        v_path = Application.persistentDataPath;

        return v_path;
    }
}
