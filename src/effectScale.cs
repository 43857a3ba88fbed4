/*
 * Changes the local scale by a per-frame step after Delay frames, for at most PlayTime frames, and
 * never lets any axis go below zero. Without UseAccel the step is ScaleSpeed. With UseAccel,
 * Acceleration is added each frame and, if UseLimit is set, each axis of the step is capped at
 * LimitSpeed in the direction the acceleration pushes. ExecuteInEditMode makes it run in the
 * editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class effectScale : TortadorParticle_Child {


    public Vector3
    ScaleSpeed = new Vector3(0.0f, 0.0f, 0.0f);
    public Vector3
    InitialScale = new Vector3(1.0f, 1.0f, 1.0f);
    public Vector3
    Acceleration = new Vector3(0.0f, 0.0f, 0.0f);
    public Vector3
    LimitSpeed = new Vector3(0.0f, 0.0f, 0.0f);
    public int PlayTime = 10000;
    public int Delay = 0;
    public bool UseAccel = false;
    public bool UseLimit = false;

    /// <summary>
    /// Frames waited and frames scaled since Reset.
    /// </summary>
    int m_sDelayCount = 0;
    int m_sPlayCount = 0;
    Vector3 m_vAccScale = Vector3.zero;


	// Use this for initialization
	public override void Start () {
	    Reset();
	}
	
	// Update is called once per frame
	public override void Update () {
        base.Update();

        if (m_bPlaying == true)
        {
            // With Delay = 2, scaling starts on the second playing frame; with Delay = 0 it starts
            // on the first.
            if (m_sDelayCount < Delay)
            {
                m_sDelayCount++;
            }
            if (m_sDelayCount >= Delay)
            {
                // After PlayTime frames, Update returns early and the scale stays where it is
                // until Reset.
                if (m_sPlayCount >= PlayTime) //Stop
                    return;
                m_sPlayCount++;
                if (UseAccel)
                {
                    m_vAccScale += Acceleration;
                    // Example: Acceleration.y = 0.01 with LimitSpeed.y = 0.04 lets the y step grow
                    // to 0.04 and no further.
                    if (UseLimit)
                    {
                        //x
                        if (Acceleration.x > 0)
                            m_vAccScale.x = Mathf.Min(m_vAccScale.x, LimitSpeed.x);
                        else
                            m_vAccScale.x = Mathf.Max(m_vAccScale.x, LimitSpeed.x);
                        //y
                        if (Acceleration.y > 0)
                            m_vAccScale.y = Mathf.Min(m_vAccScale.y, LimitSpeed.y);
                        else
                            m_vAccScale.y = Mathf.Max(m_vAccScale.y, LimitSpeed.y);
                        //z
                        if (Acceleration.z > 0)
                            m_vAccScale.z = Mathf.Min(m_vAccScale.z, LimitSpeed.z);
                        else
                            m_vAccScale.z = Mathf.Max(m_vAccScale.z, LimitSpeed.z);
                    }
                }
                else
                {
                    m_vAccScale = ScaleSpeed;
                }
                Vector3 pos = transform.localScale;
                pos += m_vAccScale;
                // Clamping at zero keeps a negative step from flipping the object; for example,
                // scale 0.02 with step -0.05 ends at 0.
                pos.x = Mathf.Max(0.0f, pos.x);
                pos.y = Mathf.Max(0.0f, pos.y);
                pos.z = Mathf.Max(0.0f, pos.z);
                transform.localScale = pos;
            }
        }
	}

    public override void Reset()
    {
        base.Reset();

        m_sDelayCount = 0;
        m_sPlayCount = 0;
        // Starting from ScaleSpeed means accelerated growth begins at that speed plus one
        // Acceleration step.
        m_vAccScale = ScaleSpeed;
        transform.localScale = InitialScale;
    }
}
