/*
 * Inherits all behaviour from GUICommonSelectPartsDialog and adds only a serialized commentFont
 * field.
 */
using UnityEngine;

public class GUIFriendSelectCommonDialog : GUICommonSelectPartsDialog {
	[SerializeField] public GameStringsFont commentFont;
}
