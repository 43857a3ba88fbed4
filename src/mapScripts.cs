using UnityEngine;

/// <summary>
/// Calls gameBattleMain.move3DMap with this object each time its renderer stops being visible to
/// any camera.
/// </summary>
public class mapScripts : MonoBehaviour {
	GameBattle2 gameBattleMain;


	// Use this for initialization
	void Start () {
		// Start must find an object named "GameBattleMain" carrying GameBattle2, or
		// OnBecameInvisible will throw.
		gameBattleMain = GameObject.Find ("GameBattleMain").GetComponent<GameBattle2>();

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnBecameVisible(){
	}
	
	void OnBecameInvisible(){
		Debug.Log("OnBecameInvisible");
		gameBattleMain.move3DMap(gameObject);
	}
}
