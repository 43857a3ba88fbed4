/// <summary>
/// 自分の型を型引数に取る画面。戻るキーを自分で処理する画面は OnBackKeyPress で true を返す。
/// </summary>
public class GUIBehavior<T> : GUIScreen where T : GUIBehavior<T>
{
	/// <summary>
	/// 戻るキーを処理したら true。既定では処理しない。
	/// </summary>
	public virtual bool OnBackKeyPress ()
	{
		return false;
	}
}
