/*
 * Holds no data; its constructor and DumpLog have empty bodies.
 */
using UnityEngine;

public class ColosseumInfoNoticePvp
{
	public ColosseumInfoNoticePvp()
	{
	}

	public void DumpLog()
	{
	}
}
