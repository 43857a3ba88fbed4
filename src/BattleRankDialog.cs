/*
 * Shows a rank change dialog from the static oldRank and newRank. InitChild binds the title, the
 * two rank labels and the two icons by child name, and Show chooses the "went up" or "went down"
 * texts from RankUp.
 */
using UnityEngine;
using System;

public class BattleRankDialog : CommonDialog
{
	public static int oldRank;
	public	static int newRank;
	public GameStringsFont gsfTitle;
	public GameStringsFont gsfOldRank;
	public exSprite exspOldIcon;
	public GameStringsFont gsfNewRank;
	public	exSprite exspNewIcon;
	
	private static void SetRankData (int o,int n)
	{
		oldRank = o;
		newRank = n;	
	}
	
	protected override void Awake(){
		base.Awake();
	}
	
	protected override void InitChild (UnityEngine.Transform tran){
		base.InitChild(tran);
		// Each child fills at most one field, and a field is only set while still null, so the
		// first match by name wins.
		if(gsfTitle == null && tran.name == "rankfont") {
			gsfTitle = tran.GetComponent<GameStringsFont>();
		} else if(gsfOldRank == null && tran.name == "OldRankFont") {
			gsfOldRank = tran.GetComponent<GameStringsFont>();
		} else if(exspOldIcon == null && tran.name == "OldRankIcon") {
			exspOldIcon = tran.GetComponent<exSprite>();
		} else if(gsfNewRank == null && tran.name == "NewRankFont") {
			gsfNewRank = tran.GetComponent<GameStringsFont>();
		} else if(exspNewIcon == null && tran.name == "NewRankIcon") {
			exspNewIcon = tran.GetComponent<exSprite>();
		}
	}
	
	public override void Show (Action<int> f, float sizeX, float sizeY, float aT){
		base.Show(f,sizeX,sizeY,aT);
		// Example: oldRank 3 and newRank 5 give up = true; equal ranks give false and take the
		// "down" texts.
		bool up = RankUp();
		if(gsfTitle != null) {
			if(up) {
				gsfTitle.text = "ランクが上がりました。";
			} else {
				gsfTitle.text = "ランクが下がりました";
			}
		}
		// When the rank went down, the two labels swap texts, so the old-rank label reads the
		// new-rank text.
		if(gsfOldRank != null) {
			if(up) {
				gsfOldRank.text = "旧ランク";
			} else {
				gsfOldRank.text = "新ランク";
			}
		}
		if(exspOldIcon != null) {
			
		}
			
		if(gsfNewRank != null) {
			if(up) {
				gsfNewRank.text = "新ランク";
			} else {
				gsfNewRank.text = "旧ランク";
			}
		}
		if(exspNewIcon != null) {
			
		}
	}
	
	private bool RankUp(){
		// Strict comparison: equal ranks count as not going up.
		return oldRank < newRank ? true : false;	
			
	}
}
