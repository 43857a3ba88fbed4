/*
 * Registers with GUIManager on Start and unregisters on destroy; the other members are empty
 * virtual hooks.
 */
using UnityEngine;
using JsonFx.Json;

[AddComponentMenu("GUI/Guage Bar")]	
public class GUIGuageBar :  GameBehaviour
{
		public GUIGuageBar()
		{
		}
		
		public virtual void Start(){
			GUIManager.AddGuageBar(this);
		}
		
		public virtual void OnDestroy()
		{
			GUIManager.DeleteGuageBar(this);
		}
		public void SetGuageVal(float val){
		}
		
		public virtual void ShowGUI()
		{
		}

		public virtual void HideGUI()
		{
		}
}
