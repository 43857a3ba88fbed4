/*
 * Slides two sprites in from opposite sides to the centre and then out past each other. All six
 * iTween moves are scheduled at once in Start and kept in order only by their delays.
 */
using UnityEngine;

public class BossBattleAnimation : MonoBehaviour {
	
	public GameObject txSpriteBoss;
	public GameObject txSpriteBattle;
	
	int time1 = 1;
	int dt = 2;

	// Use this for initialization
	void Start () {
		iTween.MoveFrom(txSpriteBoss,iTween.Hash("x",-5,"time",time1,"easeType",iTween.EaseType.easeInOutExpo));
		iTween.MoveFrom(txSpriteBattle,iTween.Hash("x",5,"time",time1,"easeType",iTween.EaseType.easeInOutExpo));
		iTween.MoveTo(txSpriteBoss,iTween.Hash("x",0,"time",time1,"delay",time1,"easeType",iTween.EaseType.linear));
		iTween.MoveTo(txSpriteBattle,iTween.Hash("x",0,"time",time1,"delay",time1,"easeType",iTween.EaseType.linear));
		// With time1 = 1, the entry runs from 0 to 1 s, the centring move is scheduled at 1 s and
		// the exit at 1.5 s.
		iTween.MoveTo(txSpriteBoss,iTween.Hash("x",5,"time",time1,"delay",time1*1.5,"easeType",iTween.EaseType.easeInExpo));
		iTween.MoveTo(txSpriteBattle,iTween.Hash("x",-5,"time",time1,"delay",time1*1.5,"easeType",iTween.EaseType.easeInExpo));
	}
	
	// Update is called once per frame
	void Update (){

	}
}
