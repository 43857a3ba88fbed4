/*
 * Bottom bar of the evolution confirmation screen. When a touch ends with flag set, its
 * CompositionButton requests the UIMenu screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIMonsterBottomEvolutionConfirmation : Singleton<GUIMonsterBottomSell> 
{
	GUIMonsterBottomEvolutionConfirmation screenMonsterEvolutionConfirmation;
	Transform compositionButton = null;
	Transform uptoyouButton = null;
	GUICollider compositionButtonCollider = null;
	GUICollider uptoyouButtonCollider = null;
	
	List<MonsterData> foodMonsters;
	Vector3 originalPos;
	void Awake() 
	{
		screenMonsterEvolutionConfirmation = transform.parent.GetComponent<GUIMonsterBottomEvolutionConfirmation>();
		originalPos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);

		foreach(Transform child in transform)
		{
			switch(child.name)
			{
				case "CompositionButton":
				compositionButton = child;
				compositionButtonCollider = compositionButton.GetComponent<GUICollider>();
				if(compositionButtonCollider != null)
				{
					// Only the child named CompositionButton is wired; other children are ignored.
					compositionButtonCollider.onTouchEnded += (t, pos, flag) => 
					{
						if(flag){
							GUIMain.ReqScreen("UIMenu");
						}
					};
				}
				break;
			}
		}
	}

	void OnDestroy()
	{
		// Clears the inherited instance reference when this object is destroyed.
		instance = null;
	}
}
