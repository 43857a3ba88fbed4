/*
 * Stage entry touch target: when a touch ends, it passes its stageId and stageIdModifier, with
 * false, to GUIScreenStageCommon.ListStageSelected.
 */
using UnityEngine;
using JsonFx.Json;


public class GUIStageCollider : GUICollider
{
	public int stageId;
	public UserDungeonData dungeonDat;
	public bool isBossStage = false;

	public int stageIdModifier = -1;

    public override void OnTouchBegan(Touch touch, Vector2 pos)
    {
		base.OnTouchBegan (touch, pos);
    }

    public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
    {
		base.OnTouchEnded (touch, pos, flag);
		GUIScreenStageCommon.ListStageSelected( stageId, false, stageIdModifier );
    }
}
