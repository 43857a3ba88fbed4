/*
 * Drives the bottom bar of the endless party-set list. Awake caches the select, close and return
 * buttons, wires select to close the party-set dialog, and hides select and return until
 * ShowButtons(true) is called.
 */
using UnityEngine;

public class GUIMonsterBottomEndlessPartyDLG : Singleton<GUIMonsterBottomCompositionDLG>
{
	Transform						selectButton;
	GUICollider						selectButtonCollider;
	
	GameObject						goCloseButton;	
	GameObject						goReturnButton;	

	Vector3							originalPos;
	GameObject goSelectButton 		= null ;	

	void Awake()
	{
		originalPos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);

		foreach (Transform tran in transform)
		{
			if ( tran.name == "SelectButton" )
			{				
				goSelectButton = tran.gameObject ;
				
				selectButton = tran;
				selectButtonCollider = selectButton.GetComponent<GUICollider>();
				if (selectButtonCollider != null)
				{
					selectButtonCollider.onTouchEnded += delegate(Touch t, Vector2 pos, bool flag)
					{
						if (flag)
						{
							GUIScreenEndlessPartySetListDLG.instance.DoOnClose();
						}
					};
				}
			}

			if ( tran.name == "CloseButton" )
			{				
				goCloseButton = tran.gameObject ;
			}
			
			if ( tran.name == "ReturnButton" )
			{				
				goReturnButton = tran.gameObject ;
			}
		}
		ShowButtons( false );
	}
	
	/// <summary>
	/// Toggles the select and return buttons together, leaving the close button alone; both must
	/// have been found in Awake.
	/// </summary>
	public void ShowButtons(bool doShow)
	{
		goSelectButton.SetActive( doShow );	
		goReturnButton.SetActive( doShow );	
	}
	
	void ShowParam()
	{
	}

	void Start()
	{
	}
	
	void Update()
	{

	}
}
