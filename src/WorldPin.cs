using UnityEngine;
using System.Resources;

/// <summary>
/// Keeps the pin's ball facing the camera each frame while the child keeps a fixed world rotation.
/// </summary>
public class WorldPin : MonoBehaviour
{
	[SerializeField]
	private Camera		camera		= null;		// カメラ.
	[SerializeField]
	private GameObject 	ball		= null;		// 回す心臓.
	[SerializeField]
	private GameObject 	ballchild	= null;		// 回す心臓.
	[SerializeField]
	private Vector3		AddEular	= Vector3.zero;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		ball.transform.LookAt( camera.transform.position );
		// Set after LookAt and in world space, so the child ignores the parent's camera-facing
		// turn.
		ballchild.transform.rotation = Quaternion.Euler( AddEular );
	}
}
