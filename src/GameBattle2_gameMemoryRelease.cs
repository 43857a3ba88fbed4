/*
 * Frees battle resources at game end: gameEndMemoryRelease destroys the map, delete-effect and
 * skill-effect roots, then unloads unused assets and forces a garbage collection.
 * materialTextureRelease unloads the monster, buddy, evolution-item and event-boss materials and
 * clears their textures.
 */
using System;
using UnityEngine;

public partial class GameBattle2 : MonoBehaviour
{
	/// <summary>ゲーム終了時のオブジェクトメモリ開放</summary>
	private void gameEndMemoryRelease(){
		if(this.mapRoot != null){		// MapオブジェクトDestroy
			GameObject.Destroy(this.mapRoot);
		}

		if(this.puzzleDeleteEffectRoot != null){		// 消去エフェクトオブジェクトDestroy
			GameObject.Destroy(this.puzzleDeleteEffectRoot);
		}

		GameObject.Destroy(this.unitSkillEffectParent);	// ユニットのスキルエフェクトオブジェクトDestroy

		// 未使用のリソースをメモリから開放
		Resources.UnloadUnusedAssets();

		// 手動でGCを実行
		System.GC.Collect();
	}

	/// <summary>テクスチャーの参照を破棄してメモリを開放する</summary>
	private void materialTextureRelease(){
		// 進化前モンスターの画像破棄
		foreach(Material mat in this.arousalBeforeMonsterMaterialArray){
			if(mat != null){
				// Each material is unloaded and its mainTexture reference cleared; null entries
				// are skipped.
				Resources.UnloadAsset(mat);
				mat.mainTexture = null;
			}
		}
		
		// 進化後モンスターの画像破棄
		foreach(Material mat in this.arousalAfterMonsterMaterialArray){
			if(mat != null){
				Resources.UnloadAsset(mat);
				mat.mainTexture = null;
			}
		}
		
		// 進化後演出モンスターの画像破棄
		foreach(Material mat in this.arousalMaterialArray){
			if(mat != null){
				Resources.UnloadAsset(mat);
				mat.mainTexture = null;
			}
		}

		// バディマテリアル
		for(int i = 0; i < unitData.Length; i++){
			// The loop runs to unitData.Length, so bossAwakeSpUnitMatArray needs at least as many
			// entries as the active party.
			if(this.bossAwakeSpUnitMatArray[i].buddyMatNonColorAddAlpha != null){
				Resources.UnloadAsset(this.bossAwakeSpUnitMatArray[i].buddyMatNonColorAddAlpha);
				this.bossAwakeSpUnitMatArray[i].buddyMatNonColorAddAlpha.mainTexture = null;
			}
			
			if(this.bossAwakeSpUnitMatArray[i].buddyMatNonColorMixAlpha != null){
				Resources.UnloadAsset(this.bossAwakeSpUnitMatArray[i].buddyMatNonColorMixAlpha);
				this.bossAwakeSpUnitMatArray[i].buddyMatNonColorMixAlpha.mainTexture = null;
			}
		}
		
		// 進化素材のマテリアル
		if(this.evoItemMatNonColorMixAlpha != null){
			Resources.UnloadAsset(this.evoItemMatNonColorMixAlpha);
			this.evoItemMatNonColorMixAlpha.mainTexture = null;
		}

		// イベントボスのマテリアル
		foreach(Material mat in this.eventBossMatArray){
			if(mat != null){
				Resources.UnloadAsset(mat);
				mat.mainTexture = null;
			}
		}
	}
}
