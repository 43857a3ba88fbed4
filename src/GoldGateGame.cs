/// <summary>
/// Three game kinds numbered 0 to 2; COUNT is 3, their number.
/// </summary>
public enum GoldGateGame
{
	CRASH = 0,
	SPEED = 1,
	LIMIT = 2,
	COUNT = 3
}
