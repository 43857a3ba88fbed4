/*
 * Keeps a particle effect in step with a parent's scale. Start records this object's local scale
 * and the particle system's start size, speed and alpha. Update multiplies those values by the
 * parent's current local scale every frame.
 */
using UnityEngine;

public class GUIEffectParticleScale : MonoBehaviour {
	private ParticleSystem m_ParticleSystem;

	public Transform Parent;
	private Vector3 m_Scale;
	private float m_StartSize;
	private float m_StartSpeed;
	private float m_StartAlpha;

	void Start () {
		// With no Parent assigned, the immediate transform parent is used.
		if (null == Parent) {
			Parent = this.transform.parent;
		}

		m_Scale = this.transform.localScale;
		m_ParticleSystem = this.GetComponent<ParticleSystem>();

		if (m_ParticleSystem != null)
		{
			m_StartSize = m_ParticleSystem.startSize;
			m_StartSpeed = m_ParticleSystem.startSpeed;
			m_StartAlpha = m_ParticleSystem.startColor.a;
		}
	}
	
	void Update () {
		if (Parent != null)
		{
			this.transform.localScale = new Vector3(m_Scale.x * Parent.localScale.x, m_Scale.y * Parent.localScale.y, m_Scale.z * Parent.localScale.z);
			// Size and alpha follow the parent's x scale and speed follows its y scale; a parent x
			// of 0.5 halves the start size and alpha.
			m_ParticleSystem.startSize = m_StartSize * Parent.localScale.x;
			m_ParticleSystem.startSpeed = m_StartSpeed * Parent.localScale.y;
			m_ParticleSystem.startColor = new Color(m_ParticleSystem.startColor.r, m_ParticleSystem.startColor.g, m_ParticleSystem.startColor.b, m_StartAlpha * Parent.localScale.x);
		}
	}
}
