/*
 * Dialog that exposes a comment font and forces its local Z to -200 every frame.
 */
using UnityEngine;

public class GUICommentCommonDialog : GUICommonSelectPartsDialog
{
    [SerializeField]
    public GameStringsFont commentFont;

    protected override void Update()
    {
        base.Update();
        Util.SetLocalZ(base.transform, -200f);
    }
}
