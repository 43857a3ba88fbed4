/*
 * Interface for values that return a copy of themselves through Clone.
 */
using UnityEngine;

public interface SsAttrValueInterface
{
	SsAttrValueInterface Clone();
}
