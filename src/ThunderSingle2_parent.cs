/*
 * On activation each child's Thunder_sprite is put back into its wait state, so it counts sWait
 * frames and then plays. On stop it is hidden and rewound to its first frame.
 */
using UnityEngine;

/// <summary>
/// Thunder parent whose children use Thunder_sprite instead of TortadorSprite3D.
/// </summary>
public class ThunderSingle2_parent : Thunder_parent {

    public ThunderSingle2_parent()
    {
    }

    protected override void
    UpdateNonParticle(Transform pObject)
    {
        Thunder_sprite pThunderSprite = pObject.GetComponent<Thunder_sprite>();
        if(pThunderSprite != null)
            pThunderSprite.Reset();
   
    }

    protected override void
    StopNonParticle(Transform pObject)
    {
        Thunder_sprite pThunderSprite = pObject.GetComponent<Thunder_sprite>();
        if(pThunderSprite != null)
            pThunderSprite.Stop();
    }
}
