/*
 * Plays one of two sprite animations for a rank change, using the ranks stored by SetRank. Show
 * activates the up or down sprite, hides the other, swaps its two symbol textures to the old and
 * new rank and restarts it.
 */
using UnityEngine;
using System;

public class BattleRankDialog02 : CommonDialog
{
	private static int oldRank;
	private static int newRank;
	public SsSprite rankUp;
	public SsSprite rankDown;
	
	/// <summary>
	/// Must be called before Show, since Show reads these static values.
	/// </summary>
	public static void SetRank (int o,int n)
	{
		oldRank = o;
		newRank = n;
	}
	
	protected override void Awake(){
		base.Awake();
	}
	
	protected override void InitChild (UnityEngine.Transform tran){
		base.InitChild (tran);		
	}
	
	public override void Show (Action<int> f, float sizeX, float sizeY, float aT){
		base.Show (f,sizeX,sizeY,aT);
		if(RankUp()) {
			rankUp.gameObject.SetActive(true);
			rankDown.gameObject.SetActive(false);
			// D2 pads the rank to two digits, so rank 3 becomes "symbol_03" and rank 12 becomes
			// "symbol_12".
			SsUtil.ChangeTextureConnotation(rankUp,"symbol_01_Mat_NonColorMixAlpha","symbol_"+oldRank.ToString("D2"));
			SsUtil.ChangeTextureConnotation(rankUp, "symbol_02_Mat_NonColorMixAlpha", "symbol_" + newRank.ToString("D2"));
			// Frame 0 makes the animation replay from the start each time it is shown.
			rankUp.AnimFrame = 0;
			rankUp.Play();
		} else {
			rankDown.gameObject.SetActive(true);
			rankUp.gameObject.SetActive(false);
			SsUtil.ChangeTextureConnotation(rankDown,"symbol_01_Mat_NonColorMixAlpha","symbol_"+oldRank.ToString("D2"));
			SsUtil.ChangeTextureConnotation(rankDown, "symbol_02_Mat_NonColorMixAlpha", "symbol_" + newRank.ToString("D2"));
			rankDown.AnimFrame = 0;
			rankDown.Play();
		}
	}
	
	private bool RankUp(){
		// Equal ranks return false and play the down animation.
		return oldRank < newRank ? true : false;		
	}
}
