using UnityEngine;

/// <summary>
/// Declares no members of its own, so all behavior is inherited from GUIListPart.
/// </summary>
public class GUIPartsEndlessDungeon : GUIListPart
{
	/// <summary>
	/// The body is empty, so construction only runs GUIListPart's parameterless constructor.
	/// </summary>
	public GUIPartsEndlessDungeon()
	{
	}
}
