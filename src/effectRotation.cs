using UnityEngine;

/// <summary>
/// Spins by fixed degrees every frame. When Activate is off the rotation goes back to identity each
/// frame.
/// </summary>
[ExecuteInEditMode]
public class effectRotation : MonoBehaviour {

    public bool Activate = false;
    public float RotX = 0;
    public float RotY = 0;
    public float RotZ = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Activate == false)
        {
            Reset();
            return;
        }
        transform.Rotate(RotX, RotY, RotZ);
	}

    void Reset()
    {
        transform.rotation = new Quaternion(0, 0, 0, 1);
    }
}
