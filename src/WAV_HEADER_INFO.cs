/*
 * WAV header fields: channels at 0 and samples at 1.
 */
using System.Runtime.CompilerServices;

public enum WAV_HEADER_INFO
{
	CHANNELS,
	SAMPLES
}
