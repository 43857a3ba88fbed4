/*
 * Moves its GameObject along a node path with iTween each time it is enabled. OnEnable registers
 * the component in the static MovePaths table under a random lowercase name, reads the nodes back
 * through GetPath, and starts iTween.MoveTo in local space. OnDisable removes the entry and stops
 * the tween. GetPath and GetPathReversed let any code fetch a registered path by name, ignoring
 * case.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class iTweenMovePath : MonoBehaviour {
	Hashtable      hash;
	public float          time;
	public float          delay;
	public bool           loopFlag;
	public iTween.LoopType   loopType;
	public iTween.EaseType easeType;
	string pathName;
	public Color pathColor= Color.cyan;
	public List<Vector3> nodes= new List<Vector3>(){Vector3.zero,Vector3.zero};
	public bool          pathVisible= true;
	
	/// <summary>
	/// Shared by all instances; keys are lowercased, so each lookup lowercases the requested name
	/// first.
	/// </summary>
	public static Dictionary<string, iTweenMovePath> MovePaths = new Dictionary<string, iTweenMovePath>();	



	void OnEnable() {
		// Any iTween components already on the object are destroyed first, so the MoveTo started
		// below is the only tween.
		if (	this.gameObject.GetComponent("iTween") != null){
			iTween[] components= this.gameObject.GetComponents<iTween>();
			if (components.Length >0){
				for (int nn= 0 ; nn < components.Length ; nn++)
					DestroyImmediate (components[nn]);
			}

			Debug.Log ("Remove iTween component from the gameObject this component is attached before activation.");
		}

		var rand = CreateRandomString();

		pathName = "path_"+ rand;
		
		// Registration has to come before GetPath below, which returns null for a name not in the
		// table.
		if (!MovePaths.ContainsKey(pathName)) {
			MovePaths.Add(pathName.ToLower(), this);
		}

		hash = new Hashtable();

	    // Snaps the object to the first node so the tween starts at the path's start; an empty
	    // node list would throw here.
	    this.gameObject.transform.localPosition = nodes[0];
		if (loopFlag)
			hash.Add("looptype", loopType);
		hash.Add("islocal"  	 , true);
		hash.Add("easetype",    easeType);
		hash.Add("time",             time);
		hash.Add("delay",            delay);
		hash.Add("path",        GetPath(pathName));
		
		iTween.MoveTo (gameObject, hash);
	}

	void OnDisable(){
		MovePaths.Remove(pathName.ToLower());
		

		iTween.Stop(gameObject);
	}
	
	void OnDrawGizmosSelected() {
		if (pathVisible && nodes.Count > 0) {
			iTween.DrawPath(nodes.ToArray(), pathColor);
		}
	}

	/// <summary>
	/// Get path stored in iTweenMovePath by name.
	/// </summary>
	/// <param name='requestedName'>
	/// Requested name.
	/// </param>
	public static Vector3[] GetPath (string requestedName) {
		requestedName = requestedName.ToLower();
		if (MovePaths.ContainsKey(requestedName)) {
			return MovePaths[requestedName].nodes.ToArray();
		} else {
			Debug.Log("No path with that name ("+requestedName+") exists! Are you sure you wrote it correctly?");
			return null;
		}
	}
	
	/// <summary>
	/// Get path stored in iTweenMovePath reversed by name.
	/// </summary>
	/// <param name='requestedName'>
	/// Requested name.
	/// </param>
	public static Vector3[] GetPathReversed (string requestedName) {
		requestedName = requestedName.ToLower();
		if (MovePaths.ContainsKey(requestedName)) {
			// GetRange copies the list, so Reverse changes only the copy and the stored nodes keep
			// their order.
			List<Vector3> pathNodes = MovePaths[requestedName].nodes.GetRange(0, MovePaths[requestedName].nodes.Count);
			pathNodes.Reverse();
			return pathNodes.ToArray();
		} else {
			Debug.Log("No path with that name ("+requestedName+") exists! Are you sure you wrote it correctly?");
			return null;
		}
	}

	
	/// <summary>
	/// Picks eight characters, each drawn from 36 letters and digits by Random.Range, whose int
	/// upper bound is exclusive.
	/// </summary>
	private string CreateRandomString() 
			 {
		string permitted = "abcdefghijklmnopqrstuvwxyz0123456789";
		
		char[] chars = new char[8];
		for (int i1 = 0; i1 < chars.Length; i1++) {
			chars[i1] = permitted[Random.Range(0, permitted.Length)];
		}
		return new string(chars);
	}

	/// <summary>
	/// Logs whether an iTween component is present, prefixed with placeName.
	/// </summary>
	void CheckItween (string placeName){
			if ((bool)this.gameObject.GetComponent("iTween")){
				Debug.Log(placeName + " : iTween =============>Exists!!!");
		}	else	{
				Debug.Log(placeName + " : iTween =============>Doesn't exists!!!");
		}
}
}
