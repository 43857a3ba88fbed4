/*
 * Sequence steps: START at 0, RARE_PUSH_WAIT at 80 through PART2 at 83, then END at 1000.
 */
using System.Runtime.CompilerServices;

internal enum TUTORIAL_GACHA_SEQ
{
	START,
	RARE_PUSH_WAIT = 80,
	RARE_PUSHED,
	RARE_WAIT,
	PART2,
	END = 1000
}
