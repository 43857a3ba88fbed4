/*
 * Raises the child to varY over 4 s, drops its green channel from 2 s and its alpha from 3 s. It
 * then destroys this object when the alpha fade ends at 4 s.
 */
using UnityEngine;

public class RecoveryCycloneLight_Setting : MonoBehaviour {
	
	public GameObject childObject;
	public float varY;
	
	void Start () {
	
		iTween.MoveTo(childObject,iTween.Hash("y",varY,"time",4,"easeType",iTween.EaseType.easeInOutSine));
			
		iTween.ColorTo(childObject,iTween.Hash("g",  0.0f,"time",2,"delay",2,"easeType",iTween.EaseType.easeOutSine));
			
		iTween.ColorTo(childObject,iTween.Hash(
			"a",0.0f,
			"time",1,
			"delay",3,
			"easeType",iTween.EaseType.easeInCubic,
			"oncomplete","complete",
			"oncompletetarget",gameObject));		
			
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}

	/// <summary>
	/// iTween calls this method by its name string through oncomplete, so renaming it stops the
	/// destroy.
	/// </summary>
	public void complete (){
		Destroy(gameObject);
	}
}
