/*
 * Adjusts the height of a skill effect: at start it may lift the effect slightly, and in colosseum
 * battles the caller sets a fixed Y for each side.
 */
using UnityEngine;

public class SkillEffectPosChange : MonoBehaviour {
	[SerializeField] private float playerPosY;
	[SerializeField] private float enemyPosY;

	// Use this for initialization
	void Start () {
        // The lift applies only outside skill check and both colosseum modes; local Y becomes
        // world Y plus 0.15.
        if (!APIAgent.Instance.IsSkillCheck && GameManager.instance.GameMode != GameManager._GAME_MODE._GAME_MODE_BATTLE_COLOSSEUM && GameManager.instance.GameMode != GameManager._GAME_MODE._GAME_MODE_BATTLE_COLOSSEUM_REPLAY)
        {
            Util.SetLocalY(this.transform, this.transform.position.y + 0.15f);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void battleColosseumPos(bool isPlayer){
		if(isPlayer){
			this.transform.position = new Vector3(this.transform.position.x,playerPosY,this.transform.position.z);
        }else{
			this.transform.position = new Vector3(this.transform.position.x,enemyPosY,this.transform.position.z);
        }
    }
}
