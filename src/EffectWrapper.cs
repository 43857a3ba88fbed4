/*
 * Starts or stops, in one call, every ParticleSystem under this object, inactive children
 * included.
 */
using UnityEngine;

/// <summary>
/// エフェクトの再生・停止をまとめて行う（子のパーティクルも含む）
/// </summary>
public class EffectWrapper : MonoBehaviour
{
	public void Play()
	{
		foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
		{
			ps.Play();
		}
	}

	public void Stop()
	{
		foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
		{
			ps.Stop();
		}
	}
}
