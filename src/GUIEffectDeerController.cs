/*
 * Stops each child's sprite animation at start, then plays it on one child after another: the
 * first after 1.3 s, each next one a second later.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIEffectDeerController : MonoBehaviour {
	private GameObject[] Deer;
	
	private struct DeerCtlInfo {
		public exSpriteAnimation anim;
		public float wait;
		public int state;
	}
	
	List<DeerCtlInfo> anims;
	
	// Use this for initialization
	void Start () {
		int c =0;
		anims = new List<DeerCtlInfo>();
		Deer = new GameObject[transform.childCount];
		foreach(Transform child in transform){
			Deer[c++] = child.gameObject;
			DeerCtlInfo dc = new DeerCtlInfo();
			dc.anim = child.gameObject.GetComponent<exSpriteAnimation>();
			dc.anim.Stop();
			dc.wait = c+0.3f;
			dc.state = 0;
			anims.Add(dc);
		}
	}
	
	// Update is called once per frame
	void Update () {
		float dt = Time.deltaTime;
		for(int i=0; i<anims.Count; i++){
			DeerCtlInfo tpi = anims[i];
			if(tpi.state == 0){
				tpi.wait -= dt;
				if(tpi.wait < 0){
					tpi.anim.Play("antirudolf");
					tpi.state = 1;
				}
			}
			if(tpi.state == 1){
			}
			// DeerCtlInfo is a struct, so the changed copy must be written back to the list, or
			// the countdown and state are lost.
			anims[i] = tpi;
		}
	}
}
