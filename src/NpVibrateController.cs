using UnityEngine;

/// <summary>
/// バイブレーションコントロールクラス
/// </summary>
public class NpVibrateController
{
	/// <summary>
	/// 端末を振動させる
	/// </summary>
	public static void CallVibration()
	{
		Handheld.Vibrate();
	}
}
