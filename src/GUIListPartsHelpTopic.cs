/*
 * A help-topic list row that only holds four bindings and a topic number.
 */
using UnityEngine;

public class GUIListPartsHelpTopic : GUIListPartLR {
    public ObjectBinding ExitButton;
	public ObjectBinding HELPTEXT_TEXT;
	public ObjectBinding HELPTITLE_TEXT;
	public ObjectBinding HELPTOPIC_TEXT;
	public int			 topicNum;
}
