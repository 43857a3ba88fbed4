/*
 * Puts the given text into the UILabel of the child named BodyText; without that child the lookup
 * throws.
 */
using UnityEngine;

/// <summary>
/// ウインドウメッセージ
/// </summary>
public class SyncMessageWindow : MonoBehaviour
{
	public SyncMessageWindow()
	{

	}
		
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{	
	}

    public void SetWindowMessage( string BodyText )
    {
        UILabel BodyLabel = (UILabel)this.gameObject.transform.FindChild("BodyText").GetComponent<UILabel>();
        BodyLabel.text = BodyText;
    }
}
