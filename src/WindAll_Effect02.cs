/*
 * Moves a wind particle object along x from center. After a short wait it speeds up to speed,
 * brakes once it is MoveRadius out, turns when stopped, and glides back through center until it
 * freezes far off on the other side. Meanwhile it restarts its particle system at a fixed frame
 * interval until PlayTime runs out. Motion uses per-frame steps, not frame time, and runs only
 * while the base class reports m_bPlaying.
 */
using UnityEngine;

/*
 *
 *	Moving Wind,  Using with Particle.
 *
 */


public class WindAll_Effect02 : TortadorParticle_Child {
    /// <summary>
    /// This fixed step is added once per frame to both timers, so WaitTimeBeforeMove and PlayTime
    /// count frames in tenths: 1.0 is about 10 frames and 5.3 about 54.
    /// </summary>
    const float TIME_ITERATE = 0.1f;

    private enum eMOVE_ACCEL{
        eACCEL_PLUS = 0,
        eACCEL_MINUS,
    };
    
    public float    speed = 0.03f;
    public float    accel = 0.001f;
    public float    deccel = 0.0018f;
    public float	MoveRadius = 0.44f;
    public Vector3  center = new Vector3(0, 0, 0);
    public bool     ReverseDir = false;
    
    public float    PlayTime = 5.3f;
    public float    WaitTimeBeforeMove = 1.0f;
    
	    
    // Private
    private bool    m_bIsMoveRight = true;
    /// <summary>
    /// A unit x direction set by Reset; it is negated at the turn and zeroed at the outer limit.
    /// </summary>
    private Vector3 m_vMoveVec;
    /// <summary>
    /// Current step length in world units per frame, raised by accel or lowered by deccel.
    /// </summary>
    private float   m_fAccelSpd;
    private int     m_sCounter;
    
    private float   m_fTimeNow;
    private float   m_fWaitNow;
    private eMOVE_ACCEL
                    m_eAccel;
    

	// Use this for initialization
	public override void Start () {
        // 첫 Reset
        Reset();
	}
	
	// Update is called once per frame
	public override void Update () {

        base.Update();

        if (m_bPlaying)
        {
            Vector3 vThisPos = transform.position;

            if(m_fWaitNow >= WaitTimeBeforeMove)
            {
                bool bIsLimitSpeed = false;

                if (m_eAccel == eMOVE_ACCEL.eACCEL_PLUS)
                {
                    // The limit flag from speeding up is ignored; only the braking result decides
                    // the turn.
                    MoveWind(ref vThisPos, true, accel);
                }
                else
                {
                    bIsLimitSpeed = MoveWind(ref vThisPos, false, deccel);
                }

                if(m_bIsMoveRight == true)
                {
                    Vector3 vCenter = vThisPos - center;
                    // Braking starts at MoveRadius, but the object keeps moving outward until its
                    // speed reaches zero, so it passes that radius.
                    if (Vector3.Magnitude(vCenter) >= MoveRadius)
                        m_eAccel = eMOVE_ACCEL.eACCEL_MINUS;


                    // With the defaults, braking by 0.0018 from about 0.03 takes about 17 frames.
                    // Then the direction flips and speeding up starts again.
                    if (m_eAccel == eMOVE_ACCEL.eACCEL_MINUS && bIsLimitSpeed == true)
                    {
                        m_vMoveVec *= -1;
                        m_bIsMoveRight = false;
                        m_eAccel = eMOVE_ACCEL.eACCEL_PLUS;
                    }
                }
                else
                {
                    Vector3 vCenter = vThisPos - center;
                    // After the turn the MoveRadius test is never used again. The object passes
                    // back through center and stops only at 10 × MoveRadius, which is 4.4 with the
                    // defaults.
                    if (Vector3.Magnitude(vCenter) >= MoveRadius * 10)
                    {
                        m_vMoveVec.Set(0, 0, 0);
                    }
                }
            }
            else
            {
                m_fWaitNow += TIME_ITERATE;
            }

            transform.position = vThisPos;


            // 끝났으면 Time 멈추기
            if(m_fTimeNow <= PlayTime)
            {
                // The counter goes back to 0 and is then raised to 1, so the particle system
                // restarts on the sixth frame and every fifth frame after that. Once m_fTimeNow
                // passes PlayTime, both counters freeze.
                if(m_sCounter >= 5)
                {
                    m_sCounter = 0;
                    particleSystem.Play();
                }

                m_sCounter++;
                m_fTimeNow += TIME_ITERATE;
            }
        }
	}

    bool MoveWind(ref Vector3 vThisPos, bool bAccelerate, float a)
    {
        bool bIsLimitSpeed = false;

        // 분기
        // 가속 중일 때 : 속도가 초과하면 속도는 제한값으로 둠.
        if (bAccelerate) 
        {
            // The speed is clamped before the move but raised after it, so it can exceed speed by
            // one step of a until the next call clamps it.
            if (m_fAccelSpd >= speed)
            {
                bIsLimitSpeed = true;
                m_fAccelSpd = speed;
            }
            vThisPos = vThisPos + m_vMoveVec * m_fAccelSpd;
            m_fAccelSpd += a;
        }
        else
        {
            // At zero the speed is clamped and the flag is returned. The later subtraction makes
            // it negative again, and the next call clamps it back.
            if (m_fAccelSpd <= 0)
            {
                bIsLimitSpeed = true;
                m_fAccelSpd = 0;
            }
            vThisPos = vThisPos + m_vMoveVec * m_fAccelSpd;
            m_fAccelSpd -= a;
        }

        return bIsLimitSpeed;
    }

    public override void Reset()
    {
        base.Reset();

        // Init
        m_sCounter = 0;
        m_fAccelSpd = 0;
        m_fTimeNow = 0;
        m_fWaitNow = 0;
        m_bIsMoveRight = true;
        
        if (ReverseDir)
            m_vMoveVec = new Vector3(-1, 0, 0);
        else
            m_vMoveVec = new Vector3(+1, 0, 0);
        

        // Snapping back to center makes each run start from the same point.
        transform.position = center;
    }

    
    
}; // 끝
