using UnityEngine;

//
// Thunder_Sprite.cs 에서 쓰일 Parent입니다.
// 다른 쪽에서 쓰이지 않도록 주의 할 것.
//

/*
 *  < Specification >
 *  ParticleSprite만 있는 Parent.
 *  원하는대로, 여러개 둘 수 있음.
 *  
 *  < Special >
 *  Activate 변수를 on off 해주면 동작함.
 *  
 */
 
 public class Thunder_parent : TortadorParticle_Parent {
    public Thunder_parent()
    {
    }

    /// <summary>
    /// Restarts every child only on the frame Activate turns from off to on.
    /// </summary>
    public override void Update()
    {
        // Trigger 일 경우, Update 시킴.
        UpdateTrigger();

        // On, Off 변경일 때
        if (Activate && m_bPrevActive == false)
        {
            foreach (Transform child in transform)
            {
                // Init
                TortadorParticle_Child[] pChildScripts = child.GetComponents<TortadorParticle_Child>();
                foreach(TortadorParticle_Child pScript in pChildScripts)
                {
                    pScript.Reset();
                }

                
                // Particle System은 모두 Off 시킨 뒤, 시작함.
                if (child.transform.particleSystem)
                {
                    child.transform.particleSystem.Stop();
                    child.transform.particleSystem.Play();
                }

                // Runs after the child scripts reset, so overrides act on children that were just
                // cleared.
                UpdateNonParticle(child);
                
            }
        }

        m_bPrevActive = Activate;
    }

    /// <summary>
    /// Clearing m_bPrevActive as well lets the next Activate on restart the children.
    /// </summary>
    public override void Stop()
    {
        Activate = false;
        m_bPrevActive = false;
        
        foreach (Transform child in transform)
        {
            // Init
            TortadorParticle_Child[] pChildScripts = child.GetComponents<TortadorParticle_Child>();
            foreach (TortadorParticle_Child pScript in pChildScripts)
            {
                // Reset comes before Stop for every child script.
                pScript.Reset();
                pScript.Stop();
            }

            // Particle System은 모두 Off 시킴.
            if (child.transform.particleSystem)
            {
                child.transform.particleSystem.Stop();
            }
                
            StopNonParticle(child);
        }
    }

    /// <summary>
    /// Default restart for children without particles: plays the sprite from frame 0.
    /// </summary>
    protected virtual void
    UpdateNonParticle(Transform pObject)
    {
        TortadorSprite3D pSprite = pObject.GetComponent<TortadorSprite3D>();
        if (pSprite != null)
            pSprite.GoToAndPlay(0);
    }

    /// <summary>
    /// Default stop: holds the sprite on frame 0.
    /// </summary>
    protected virtual void
    StopNonParticle(Transform pObject)
    {
        TortadorSprite3D pSprite = pObject.GetComponent<TortadorSprite3D>();
        if (pSprite != null)
            pSprite.GoToAndStop(0);
    }
    
}; // 끝!!
