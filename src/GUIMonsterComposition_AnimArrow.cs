/*
 * Loops the object's local Y upward from InitialY over AnimDistance, one step per frame, then
 * snaps it back to InitialY; X and Z stay as they are.
 */
using UnityEngine;

public class GUIMonsterComposition_AnimArrow : MonoBehaviour
{
    public float	AnimDistance = 10.0f;
    public float	ConstantSpeed = 1.0f;
    public float    AccelSpeedFactor = 0.1f;
    public float    InitialY;
    public bool     IsAccelerated = false;

	// Use this for initialization
	void Start ()
    {
	    
	}
	
	// Update is called once per frame
	void Update ()
    {
        Vector3 _tranVec = transform.localPosition;

        if (IsAccelerated == false)
        {
            _tranVec.y += ConstantSpeed;

            if (_tranVec.y - InitialY >= AnimDistance)
                _tranVec.y = InitialY;
        }
        else
        {
            float _maxY = InitialY + AnimDistance;
            // Each frame moves a fixed fraction of the gap that remains, so the steps shrink near
            // the top: with InitialY 0, AnimDistance 10 and factor 0.1, y goes 0, 1, 1.9.
            _tranVec.y += (_maxY - _tranVec.y) * AccelSpeedFactor;

            if (Mathf.Abs(_tranVec.y - _maxY) < 0.01f)
                _tranVec.y = InitialY;
        }

        transform.localPosition = _tranVec;
	}
}
