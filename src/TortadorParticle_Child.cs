using UnityEngine;

/*
 *  < Specification >
 *  TortadorParticle_Parent の子に付ける演出スクリプトの基底。
 *  Parent.Activate が on になると Reset() が呼ばれて再生が始まり、Stop() で止まる。
 *  派生クラスは m_bPlaying の間だけ動く。
 */
public class TortadorParticle_Child : MonoBehaviour {

    /// <summary>
    /// True between Reset and Stop; derived effects move only while it is set.
    /// </summary>
    protected bool m_bPlaying = false;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// 最初から再生し直す。
    /// </summary>
    public virtual void Reset()
    {
        m_bPlaying = true;
    }

    /// <summary>
    /// 再生を止める。
    /// </summary>
    public virtual void Stop()
    {
        m_bPlaying = false;
    }
}; // 끝
