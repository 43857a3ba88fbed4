/*
 * Three-way shader setting, with Default at 0, then Yes and No.
 */
using UnityEngine;

public enum UseUnifiedShaderEnum
{
	Default,
	Yes,
	No
}
