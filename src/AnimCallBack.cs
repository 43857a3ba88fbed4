/*
 * Called from an animation event; it asks the battle object to run its turnNumUpdate method
 * through SendMessage.
 */
using UnityEngine;

public class AnimCallBack : MonoBehaviour {

	[SerializeField]private BattleColosseumMain battleColosseumMain;

	//--------------------------------------------------------------------------
		/*
	 *	ターン数を一枚目から二枚目にしたのbafo
	 */
	public void turnNumLabelAnimCallBack()
	{
		battleColosseumMain.gameObject.SendMessage("turnNumUpdate");
	}
}
