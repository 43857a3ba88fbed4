/*
 * Passes purchase results from outside calls into the callbacks stored by Init. PurchasedItem
 * forwards the item name, and PurchasedItemError forwards the error text parsed as an int. BuyItem
 * only logs, and only while Property.release is false.
 */
using UnityEngine;
using System;

public class InAppPurchasesObject : MonoBehaviour {
	private Action<string> callback;
	private Action<int> errorCallback;
	
	public InAppPurchasesObject () {
	}
	
	// Use this for initialization
	void Awake () {
		
	}
	
	public void Init(Action<string> cb = null, Action<int> er = null){
		callback = cb;
		errorCallback = er;
	}
	
	void OnDestroy(){
	}
	
	public static void BuyItem(string gameObject, string item) {
		if(!Property.release){
		  Debug.Log("BuyItem call=" + item);
		}
	}
	
	public void PurchasedItem (string item) {
		if(callback != null){
			callback(item);
		}
	}
	
	public void PurchasedItemError (string error) {
		Debug.Log("error from ios");
		if(errorCallback != null){
			errorCallback(int.Parse(error));
		}
	}
}
