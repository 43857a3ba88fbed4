using UnityEngine;

public class GUIAnimationManager : GameBehaviour {
	#region Field
	[ SerializeField ] private int		waitCnt;
	private int		timerCnt;
	#endregion

	// Use this for initialization
	protected void Start () {
	
	}
	
	// Update is called once per frame
	protected void Update () {
		// timerCnt counts Update calls and is never reset here.
		timerCnt++;
	}
}
