/*
 * Builds a row of 16 copies of obj under this object at two alternating heights. It reveals them
 * one by one, 0.1 s apart, by fading and scaling, and fades the whole object out after delayBase +
 * durationBase.
 */
using UnityEngine;

public class skillShieldParts : MonoBehaviour {
	
	public GameObject obj;
	
	public float delayBase;
	public float durationBase;
	
	string states="first";
	float yy=2;
	// Use this for initialization
	void Start () {
		for(int i = 1;i<=16;i++){
			if(states=="first"){
				states="second";
				yy=2;
			}else if(states=="second"){
				states="first";
				yy=3;
			}
			if(obj!=null){
				GameObject newParts =(GameObject)Instantiate(obj);
				newParts.transform.parent = gameObject.transform;
				// x runs from -0.885 for i = 1 to 0.84 for i = 16. y alternates between 0.16 and
				// 0.24, starting low.
				newParts.transform.localPosition = new Vector3(i*0.115f-1,yy*0.08f,0);
				
				// A zero-time fade hides each copy at once, so it stays invisible until its
				// delayed fade-in.
				iTween.FadeTo(newParts,iTween.Hash("alpha",0,"time",   0f));
				iTween.FadeTo(newParts,iTween.Hash("alpha",1,"time",   0.05f,"delay",delayBase+i*0.1f));
				iTween.ScaleTo(newParts,iTween.Hash("x",1,"y",1,"time",0.3f,"delay",delayBase+i*0.1f,"easetype",iTween.EaseType.easeOutExpo));
				
			}
		}
		iTween.FadeTo(gameObject,iTween.Hash("alpha",0,"time",   0.3f, "delay",delayBase+durationBase));
	}
	
	// Update is called once per frame
	void Update () {
	}
}
