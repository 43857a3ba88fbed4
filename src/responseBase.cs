/// <summary>
/// ゲームサーバーAPIの基幹クラス
/// </summary>
public class responseBase {
    /// <summary>
    /// Shared base of all reply classes; it holds no state.
    /// </summary>
    public responseBase() {
    }
}
