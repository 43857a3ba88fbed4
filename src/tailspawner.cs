/*
 * Holds spawn settings and each frame tests elapsed time against SpawnRate.
 */
using UnityEngine;

public class tailspawner : MonoBehaviour {

  
  public Transform ObjectSpawn;
  private float timetemp;
  public float SpawnRate = 0.2f;
  public int AreaSpawnSize = 20;
  public int LifetimeSpaned = 3;




  public tailspawner()
  {
  }

  public void Start () {

  }
	
	// Update is called once per frame
	public void Update () {

	  // timetemp starts at 0, so this holds from SpawnRate seconds on.
	  if (Time.time >= timetemp + SpawnRate)  
      {  
      }  
	
	}
}
