/*
 * Extension method that asks the master data for a monster's screen offset and uniform scale for
 * the given type and applies both to an exSprite.
 */
using UnityEngine;

// モンスター絵の exSprite にマスターデータの表示位置とスケールを設定する
public static class ExSpriteMonsterScale
{
	public static void SetMonsterPositionOffsetAndScale(this exSprite spr, monsterScaleMasterData.TYPE type, int monsterId)
	{
		float x, y, scale;
		masterDataManager.Instance.GetMonsterScaleForScreen(monsterId, type, out x, out y, out scale);
		spr.offset = new Vector2(x, y);
		spr.scale = new Vector2(scale, scale);
	}
}
