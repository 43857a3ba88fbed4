using System;
using UnityEngine;

/// <summary>
/// [Flags] の enum の項目をビットマスクとしてインスペクタに出す。
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class RsBitMaskAttribute : PropertyAttribute
{
	public RsBitMaskAttribute (Type _propType)
	{
	}
}
