/*
 * A particle parent that adds nothing to TortadorParticle_Parent's behaviour.
 */
using UnityEngine;

public class WindAll_Effect03 : TortadorParticle_Parent {
    public WindAll_Effect03()
    {
    }
}
