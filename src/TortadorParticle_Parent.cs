using UnityEngine;

/*
 *  < Specification >
 *  演出の子（TortadorParticle_Child と ParticleSystem）をまとめて動かす Parent。
 *
 *  < Special >
 *  Activate 変数を on にすると子を最初から再生する。
 *  IsTrigger（既定）の場合、Activate は再生した次のフレームで自動的に off に戻るので、
 *  呼び出し側は再生したい時に毎回 Activate = true とすればよい。
 *  IsTrigger でない場合は、Activate を off にした時に子を止める。
 */
public class TortadorParticle_Parent : MonoBehaviour {

    public bool Activate = false;
    public bool IsTrigger = true;

    protected bool m_bPrevActive = false;

    public virtual void Update()
    {
        // Trigger の場合、ワンショットに戻す。
        UpdateTrigger();

        // On に変わった時
        if (Activate && m_bPrevActive == false)
        {
            foreach (Transform child in transform)
            {
                TortadorParticle_Child[] pChildScripts = child.GetComponents<TortadorParticle_Child>();
                foreach (TortadorParticle_Child pScript in pChildScripts)
                {
                    pScript.Reset();
                }

                // Particle System は一度止めてから再生。
                if (child.transform.particleSystem)
                {
                    child.transform.particleSystem.Stop();
                    child.transform.particleSystem.Play();
                }
            }
        }
        // Off に変わった時
        else if (!Activate && m_bPrevActive)
        {
            Stop();
        }

        m_bPrevActive = Activate;
    }

    /// <summary>
    /// すべての子を止める。
    /// </summary>
    public virtual void Stop()
    {
        Activate = false;
        m_bPrevActive = false;

        foreach (Transform child in transform)
        {
            TortadorParticle_Child[] pChildScripts = child.GetComponents<TortadorParticle_Child>();
            foreach (TortadorParticle_Child pScript in pChildScripts)
            {
                pScript.Stop();
            }

            if (child.transform.particleSystem)
            {
                child.transform.particleSystem.Stop();
            }
        }
    }

    /// <summary>
    /// Trigger の場合、前のフレームで再生を始めた Activate を off に戻す（子は止めない）。
    /// </summary>
    protected void UpdateTrigger()
    {
        if (IsTrigger && Activate && m_bPrevActive)
        {
            Activate = false;
            m_bPrevActive = false;
        }
    }
}; // 끝
