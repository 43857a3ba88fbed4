/*
 * Applies one sorting order to every child mesh renderer, including inactive ones, either on Awake
 * or when called.
 */
using UnityEngine;

public class SetSortingOrder : MonoBehaviour {
	public int sortingOrder = 0;

	[SerializeField]
	private bool PlayAwake = true;

	void Awake(){
		if(PlayAwake){
			SettingSortingOrder();
		}
	}


	public void SettingSortingOrder(){
		// In the MEMain scene it does nothing unless the multiplay screen is showing or the object
		// is named ExpWindow.
		if(Application.loadedLevelName == "MEMain" && GUIMain.GetGUIScreenName() != "UIMultiPlay" && gameObject.name != "ExpWindow"){
			return;
		}

		foreach (MeshRenderer m in transform.GetComponentsInChildren<MeshRenderer>(true)) {
			m.sortingOrder = sortingOrder;
		}
	}



}
