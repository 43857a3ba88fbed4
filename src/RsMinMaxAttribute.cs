using UnityEngine;

/// <summary>
/// Vector2 の項目を min〜max の範囲 (x が下限、y が上限) としてインスペクタに出す。
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Field)]
public class RsMinMaxAttribute : PropertyAttribute
{
	public readonly float min;
	public readonly float max;

	public RsMinMaxAttribute (float _min, float _max)
	{
		min = _min;
		max = _max;
	}
}
