/*
 * Attribute value interface: reports whether a value is set, holds a key index and takes an
 * untyped value.
 */
using UnityEngine;

public interface SsAttrValue
{
	bool HasValue
	{
		get;
	}

	int RefKeyIndex
	{
		get;
		set;
	}

	void SetValue(object v);
}
