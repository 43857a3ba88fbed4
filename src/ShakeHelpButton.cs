/*
 * Hides this object at start when GUITitle.instance.checkTitleHelp() returns false.
 */
using UnityEngine;

public class ShakeHelpButton : MonoBehaviour
{
	private void Start()
	{
		if( !GUITitle.instance.checkTitleHelp() )
		{
			gameObject.SetActive( false );
		}
	}
}
