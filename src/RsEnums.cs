using System.Runtime.CompilerServices;

/// <summary>
/// ログの色を表します
/// </summary>
public enum RsLogColor
{
	/// <summary>
	/// デフォルト（色はありません）
	/// </summary>
	[RsEnumAlias("")]
	None,
	/// <summary>
	/// 赤い色
	/// </summary>
	[RsEnumAlias(":r")]
	Red,
	/// <summary>
	/// 青い色
	/// </summary>
	[RsEnumAlias(":b")]
	Blue,
	/// <summary>
	/// 緑色
	/// </summary>
	[RsEnumAlias(":g")]
	Green,
	/// <summary>
	/// 黄色
	/// </summary>
	[RsEnumAlias(":y")]
	Yellow,
	/// <summary>
	/// シアン
	/// </summary>
	[RsEnumAlias(":c")]
	Cyan,
	/// <summary>
	/// マジェンタ
	/// </summary>
	[RsEnumAlias(":m")]
	Magenta,
	/// <summary>
	/// オレンジ
	/// </summary>
	[RsEnumAlias(":o")]
	Orange
}

/// <summary>
/// ログの種類を指定します。
/// </summary>
public enum RsLogType
{
	/// <summary>
	/// Values run 0 to 2 in declaration order, so Log is what an unset field or default(RsLogType)
	/// holds.
	/// </summary>
	Log,
	Warning,
	Error
}
