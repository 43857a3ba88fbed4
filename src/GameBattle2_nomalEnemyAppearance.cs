/*
 * Brings every enemy in enemyList onto the field one after another: each is set to the appearance
 * state, placed at y _ENEMY_LARGE_SIZE with zero scale and alpha, then moved to
 * defaultWorldPosition and scaled to baseLocalScale over 0.6 s.
 */
using System;
using UnityEngine;
using System.Linq;

public partial class GameBattle2 : MonoBehaviour
{
	/// <summary>通常エネミー規定位置へ移動</summary>
	private void nomalEnemyAppearance(){
		float delay = 0.0f;
		for(int i = 0; i < this.enemyList.Count(); i++){
			this.enemyList[i].state = gb2Enemy._ENEMY_STATE._ENEMY_STATE_APPEARANCE;

			StartCoroutine(delaySoundSE(delay + 0.1f, GameSoundManager._SOUND_SE._ENEMY_APPEARANCE, false)); // 出現SE再生

			// 座標をセット
			this.enemyList[i].obj.transform.localPosition = new Vector3(0, _ENEMY_LARGE_SIZE, 0);
			this.enemyList[i].obj.transform.localScale = new Vector3(0, 0, 1);
			this.enemyList[i].obj.GetComponent<UITexture>().alpha = 0;

			// アクティヴ化をして移動処理
			this.enemyList[i].obj.SetActive(true);
			// On arrival iTween calls hpGaugeActive on this object, passing the enemy index as a
			// string.
			iTween.MoveTo(this.enemyList[i].obj, iTween.Hash("position", this.enemyList[i].defaultWorldPosition,
			                                                 "time", 0.6f,
			                                                 "delay", delay,
			                                                 "easetype", iTween.EaseType.easeOutBack,
			                                                 "onComplete", "hpGaugeActive",
			                                                 "oncompleteparams", i.ToString(),
			                                                 "onCompleteTarget", this.gameObject));
			iTween.ScaleTo(this.enemyList[i].obj, iTween.Hash("x", this.enemyList[i].baseLocalScale.x,
			                                                  "y", this.enemyList[i].baseLocalScale.y,
			                                                  "time", 0.6f,
			                                                  "delay", delay,
			                                                  "islocal", true,
			                                                  "easetype", iTween.EaseType.linear));

			// Each enemy starts 0.4 s after the one before, so the third begins at 0.8 s and its
			// sound at 0.9 s.
			delay += 0.4f;
		}
	}
}
