using System;

/// <summary>
/// enum の値に付ける別名 (ログの色なら ":r" など)。
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class RsEnumAliasAttribute : Attribute
{
	public readonly string alias;

	public RsEnumAliasAttribute (string _alias)
	{
		alias = _alias;
	}

}
