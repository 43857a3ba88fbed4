/*
 * Forwards the update key passed to receiver on to NpCloudController.updateNotification.
 */
using UnityEngine;

public class CloudReceiverController : MonoBehaviour {
	void receiver(string updateKey){
		NpCloudController.updateNotification(updateKey);
	}
}
