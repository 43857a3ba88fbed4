/*
 * Fades a mask over the puzzle panel in and out through its SpriteAnimCont at fade speed 10; each
 * call returns at once when the mask's active state already matches the request.
 */
using UnityEngine;

public partial class GameBattle2 : MonoBehaviour
{
	/// <summary>パズルパネル上のマスクを表示する</summary>
	/// <param name="_alpha">Alpha値(0~1)</param>
	public void puzzlePanelMaskVisible(float _alpha = 0.5f){
		if(this.puzzlePanelMask.activeSelf == true){
			return;
		}

		this.puzzlePanelMask.GetComponent<SpriteAnimCont>().Alpha = _alpha;
		this.puzzlePanelMask.GetComponent<SpriteAnimCont>().FadeSpeed = 10;
		this.puzzlePanelMask.GetComponent<SpriteAnimCont>().fadeInStart();
	}
	
	/// <summary>パズルパネル上のマスクの表示を消す</summary>
	public void puzzlePanelMaskInvisible(){
		if(this.puzzlePanelMask.activeSelf == false){
			return;
		}

		this.puzzlePanelMask.GetComponent<SpriteAnimCont>().FadeSpeed = 10;
		this.puzzlePanelMask.GetComponent<SpriteAnimCont>().fadeOutStart();
	}
}
