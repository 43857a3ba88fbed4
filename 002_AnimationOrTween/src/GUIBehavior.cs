using UnityEngine;

/// <summary>
/// 自分の型の唯一のインスタンスを持つ画面。戻るキーを自分で処理する画面は OnBackKeyPress で true を返す。
/// </summary>
public class GUIBehavior<T> : GUIScreen where T : GUIBehavior<T>
{
	private static T instance_ = null;

	public static T Instance {
		get {
			return instance_;
		}
	}

	protected override void Awake ()
	{
		instance_ = (T)this;
		base.Awake ();
	}

	protected override void OnDestroy ()
	{
		if (instance_ == this) {
			instance_ = null;
		}
		base.OnDestroy ();
	}

	/// <summary>
	/// 戻るキーを処理したら true。既定では処理しない。
	/// </summary>
	public virtual bool OnBackKeyPress ()
	{
		return false;
	}
}
