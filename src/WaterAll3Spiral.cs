/*
 * While playing, it keeps jumping the sprite back to FrameShow whenever it reaches that frame, for
 * WaitTillGone frames. After that it lets the sprite run on and freezes it at FrameGone. Reset
 * turns looping off and restarts the sprite from frame 0.
 */
using UnityEngine;

public class WaterAll3Spiral : TortadorParticle_Child {
    
    public int FrameShow = 0;
    public int FrameGone = 0;
    public int WaitTillGone = 100;
    int m_sCounter = 0;
    
    public override void Update()
    {
        base.Update();
        
        if (m_bPlaying)
        {
            // Assumes an TortadorSprite3D on the same object; without one this throws.
            TortadorSprite3D pSprite = transform.GetComponent<TortadorSprite3D>();
            // With the default of 100, the hold lasts 100 playing frames counted from Reset.
            if (m_sCounter < WaitTillGone)
            {
                m_sCounter++;
                if (pSprite.GetFrameNow() >= FrameShow)
                    pSprite.GoToAndPlay(FrameShow);
            }
            else
            {
                if(pSprite.GetFrameNow() >= FrameGone)
                    pSprite.GoToAndStop(FrameGone);
            }
        }
    }

    public override void Reset()
    {
        base.Reset();
        m_sCounter = 0;

        TortadorSprite3D pSprite = transform.GetComponent<TortadorSprite3D>();
        pSprite.IsLoop = false;
        pSprite.GoToAndPlay(0);
    }

}; // 끝.
