/*
 * Keeps three independent game clocks, Normal, Show and UI, each an Info whose DeltaTime is
 * recomputed once per frame by this singleton's Update. Each Info can pause, step, use a fixed
 * delta, or clamp and scale Unity's frame time. Callers read DeltaTime instead of Time.deltaTime
 * so that each clock can be controlled separately.
 */
using UnityEngine;

sealed public class TimeManager : SingletonMonoBehaviour<TimeManager>
{
	//--------------------------------------------------------------------------------
	public class Info
	{
		public float DeltaTime { get { return m_DeltaTime; } }

		public float FixedDeltaTime
		{
			get
			{
				return m_FixedDeltaTime;
			}

			set
			{
				m_FixedDeltaTime = value;
			}
		}

		public float LimitDeltaTime
		{
			get
			{
				return m_LimitDeltaTime;
			}

			set
			{
				m_LimitDeltaTime = value;
			}
		}

		public float Bias
		{
			get
			{
				return m_Bias;
			}

			set
			{
				m_Bias = value;
			}
		}

		public bool Pause
		{
			get
			{
				return m_Pause;
			}

			set
			{
				m_Pause = value;
			}
		}

		public bool Skip
		{
			get
			{
				return m_Skip;
			}

			set
			{
				m_Skip = value;
			}
		}

		/// <summary>
		/// Worked example: with Time.deltaTime 1.5, LimitDeltaTime 1.0 and Bias 0.5, the result is
		/// 0.5. A nonzero FixedDeltaTime is used as it is, with no limit and no bias.
		/// </summary>
		public void Update()
		{
			// Skip becomes a pause, and Pause stays set until a caller clears it.
			if( m_Skip ) {
				m_Skip = false;
				m_Pause = true;
			}

			if( m_Pause ) {
				m_DeltaTime = 0.0f;
			} else {
				if( m_FixedDeltaTime != 0.0f ) {
					m_DeltaTime = m_FixedDeltaTime;
				} else {
					m_DeltaTime = Time.deltaTime;
					if( m_DeltaTime > m_LimitDeltaTime ) {
						m_DeltaTime = m_LimitDeltaTime;
					}

					m_DeltaTime *= m_Bias;
				}
			}
		}

		private float m_DeltaTime    = 0.0f;
		private float m_FixedDeltaTime  = 0.0f;
		private float m_LimitDeltaTime = 1.0f;
		private float m_Bias = 1.0f;
		private bool m_Pause = false;
		private bool m_Skip  = false;
	}
	//--------------------------------------------------------------------------------
	public Info Normal { get { return m_Normal; } }
	public Info Show { get { return m_Show; } }
	public Info UI { get { return m_UI; } }

	//--------------------------------------------------------------------------------
	private void Awake()
	{
		// Runs CheckInstance, so any second TimeManager component removes itself.
		base.Awake();
	}

	//--------------------------------------------------------------------------------
	private void Start()
	{
	}

	//--------------------------------------------------------------------------------
	private void Update()
	{
		// Each clock reads the same Time.deltaTime and keeps its own settings, so the order of
		// these calls does not change the results.
		m_Normal.Update();
		m_Show.Update();
		m_UI.Update();
	}

	//--------------------------------------------------------------------------------
	private Info m_Normal = new Info();
	private Info m_Show = new Info();
	private Info m_UI = new Info();
}
