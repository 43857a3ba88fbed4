/// <summary>
/// Holds the timing values that pace a battle detail: wait, move, fade and view durations for
/// actions, turns and skill names, plus a fast time scale. Every field is public, and each of the
/// sixteen starts at 0, so any value the caller never fills in stays 0.
/// </summary>
public class ColosseumLeagueBattleDetailSetupConfig : responseBase
{
	public float actionEndWaitTime;

	public float addAtkCounterTime;

	public float atkEffectMoveTime;

	public float attackParticleDelayTime;

	public float battleEndWaitTime;

	public float damageEffectViewTime;

	public float turnChangeWaitTime;

	public float turnEndActionBeforeWaitTime;

	public float turnEndActionWaitTime;

	public float skillNameFadeinTime;

	public float skillNameFadeoutTime;

	public float skillNameViewTime;

	public float unitAtkEndMoveTime;

	public float unitAtkStartMoveTime;

	public float unitAtkWaitTime;

	public float timeScaleFast;

	/// <summary>
	/// Each field is set to 0f explicitly, which matches the zeros C# would give them by default
	/// anyway.
	/// </summary>
	public ColosseumLeagueBattleDetailSetupConfig()
	{
		actionEndWaitTime = 0f;
		addAtkCounterTime = 0f;
		atkEffectMoveTime = 0f;
		attackParticleDelayTime = 0f;
		battleEndWaitTime = 0f;
		damageEffectViewTime = 0f;
		turnChangeWaitTime = 0f;
		turnEndActionBeforeWaitTime = 0f;
		turnEndActionWaitTime = 0f;
		skillNameFadeinTime = 0f;
		skillNameFadeoutTime = 0f;
		skillNameViewTime = 0f;
		unitAtkEndMoveTime = 0f;
		unitAtkStartMoveTime = 0f;
		unitAtkWaitTime = 0f;
		timeScaleFast = 0f;
	}

	public void DumpLog()
	{
	}
}
