/*
 * Moves the local position by a per-frame step after Delay frames, for at most PlayTime frames,
 * and hides the renderer whenever local y is at or below Y2Hide. Without UseAccel the step is
 * MoveSpeed. With UseAccel, Acceleration is added each frame and, if UseLimit is set, each axis is
 * capped at LimitSpeed in the direction the acceleration pushes. ExecuteInEditMode makes it run in
 * the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class effectMove : TortadorParticle_Child {

    public Vector3 MoveSpeed = new Vector3(0.0f, 0.0f, 0.0f);
    public Vector3 InitialPos = new Vector3(0.0f, 0.0f, 0.0f);
    public Vector3
    Acceleration = new Vector3(0.0f, 0.0f, 0.0f);
    public Vector3
    LimitSpeed = new Vector3(0.0f, 0.0f, 0.0f);
    public int PlayTime = 10000;
    public int Delay = 0;
    public bool UseAccel = false;
    public bool UseLimit = false;
    public float Y2Hide = -0.145f;

    /// <summary>
    /// Frames waited and frames moved since Reset.
    /// </summary>
    int m_sDelayCount = 0;
    int m_sPlayCount = 0;
    Vector3 m_vAccSpeed = Vector3.zero;
    Vector3 m_vPosFirst = Vector3.zero;

	// Use this for initialization
	public override void Start () {
	    Reset();
	}
	
	// Update is called once per frame
	public override void Update () {
        base.Update();
        if (m_bPlaying == true)
        {
            // With Delay = 3, movement starts on the third playing frame; with Delay = 0 it starts
            // on the first.
            if (m_sDelayCount < Delay)
            {
                m_sDelayCount++;
            }
            if (m_sDelayCount >= Delay)
            {
                // This early return also skips the hide test below, so after PlayTime the renderer
                // keeps its last state.
                if (m_sPlayCount >= PlayTime) //Stop
                    return;
                m_sPlayCount++;
                if (UseAccel)
                {
                    m_vAccSpeed += Acceleration;
                    if (UseLimit)
                    {
                        //x
                        if (Acceleration.x > 0)
                            m_vAccSpeed.x = Mathf.Min(m_vAccSpeed.x, LimitSpeed.x);
                        else
                            m_vAccSpeed.x = Mathf.Max(m_vAccSpeed.x, LimitSpeed.x);
                        //y
                        if (Acceleration.y > 0)
                            m_vAccSpeed.y = Mathf.Min(m_vAccSpeed.y, LimitSpeed.y);
                        else
                            m_vAccSpeed.y = Mathf.Max(m_vAccSpeed.y, LimitSpeed.y);
                        //z
                        if (Acceleration.z > 0)
                            m_vAccSpeed.z = Mathf.Min(m_vAccSpeed.z, LimitSpeed.z);
                        else
                            m_vAccSpeed.z = Mathf.Max(m_vAccSpeed.z, LimitSpeed.z);
                    }
                }
                else
                {
                    m_vAccSpeed = MoveSpeed;
                }
                Vector3 pos = transform.localPosition;
                pos += m_vAccSpeed;
                transform.localPosition = pos;

            }
        }

        // Outside the early return, this runs every frame, playing or not, so moving back above
        // Y2Hide shows the renderer again.
        if (transform.localPosition.y <= Y2Hide)
        {
            renderer.enabled = false;
        }
        else
        {
            
            renderer.enabled = true;
        }
	}

    public override void Reset()
    {
        base.Reset();

        m_sDelayCount = 0;
        m_sPlayCount = 0;
        // Starting from MoveSpeed means accelerated motion begins at that speed plus one
        // Acceleration step.
        m_vAccSpeed = MoveSpeed;
        transform.localPosition = InitialPos;
    }
}
