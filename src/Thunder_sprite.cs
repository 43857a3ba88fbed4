/*
 * Drives a sprite through a frame-counted WAIT then PLAY cycle. In WAIT it stays hidden for sWait
 * frames. It then rewinds the sprite, restarts the child particle systems and shows the renderer
 * for sPlayTime frames. When PLAY runs out the state stays PLAY and Stop repeats every frame, so
 * another cycle needs Reset, which the thunder parent calls on activation. Stop only hides and
 * rewinds; it never changes the state.
 */
using UnityEngine;

/// 사용을 위해서는 *반드시* Thunder_Parent 아이가 되어야 합니다.
/// Parent.Activate가 on되어야 활성화됨.
/// *** Thunder_Parent는 시스템에서만 쓰일 것. Parent는 다른 스크립트를 가질 수 없음.
public class Thunder_sprite : MonoBehaviour {
    public TortadorSprite3D pSprite;
    public int sWait = 0;
    public int sPlayTime = 100;

    // State
    public enum eFLOW
    {
        WAIT, PLAY,
    }
    private int m_sCounter;
    private int m_sCounterWait;
    public eFLOW m_eFlow;

    public void Start()
    {
        if (pSprite == null)
        {
            pSprite = transform.GetComponent<TortadorSprite3D>();
            if (pSprite == null)
            {
                Debug.Log("--[ThunderSprite] TortadorSprite3D is NULL!!");
            }
        }

        // m_eFlow starts as WAIT unless set in the inspector, so the first cycle begins on its own
        // after Start.
        Stop();
    }

    public void Update()
    {
        if (pSprite == null)
            return;

        // WAIT 일 때
        if (m_eFlow == eFLOW.WAIT)
        {
            m_sCounterWait++;

            // Stop runs on every waiting frame, keeping the renderer hidden and the sprite on its
            // initial frame.
            Stop();

            // With sWait = 0, the first WAIT frame already switches to PLAY.
            if (m_sCounterWait >= sWait)
            {
                // Reset only zeroes the wait counter and keeps WAIT; the lines below then move to
                // PLAY.
                Reset();
                
                // Play State로 바꾸기
                m_sCounterWait = 0;
                m_eFlow = eFLOW.PLAY;
                transform.renderer.enabled = true;
                m_sCounter = 0;
                m_sCounterWait = 0;

                
                if (pSprite != null)
                {
                    pSprite.GoToAndPlayInitial();
                }

                // Child 도 리셋
                foreach (Transform child in transform)
                {
                    if (child.particleSystem != null)
                    {
                        child.particleSystem.Stop();
                        child.particleSystem.Play();
                    }
                }
            }
        }
        // PLAY 일 때
        else if (m_eFlow == eFLOW.PLAY)
        {
            // Playing Time
            m_sCounter++;

            // After this the flow stays PLAY and m_sCounter keeps climbing, so Stop is called
            // again every frame.
            if (m_sCounter >= sPlayTime)
            {
                Stop();
            }
        }
    }

    public void
    Reset()
    {
        m_sCounterWait = 0;
        m_eFlow = eFLOW.WAIT;
    }

    public void
    Stop()
    {
        transform.renderer.enabled = false;
        if (pSprite != null)
            pSprite.GoToAndStopInitial();

        foreach (Transform child in transform)
        {
            if (child.particleSystem != null)
            {
                child.particleSystem.Stop();
            }
        }
    }
    
};
