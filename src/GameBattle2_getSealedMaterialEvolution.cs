/*
 * Plays the screen for obtaining a sealed evolution material as a step machine driven by
 * subseqGetSealedMaterialEvolution and a countdown in getSealedMatEvoWaitTime. _INIT slides the
 * battle UI off screen and shows the result panel. Each later step waits for the timer or the
 * sprite animation, then shows the material, shakes the map, pops the texts and shrinks the panel.
 * After _STEP4 it rests at _END until SDRU_OkButtonEvent moves the game end sequence on to the
 * week dungeon result.
 */
using UnityEngine;

public partial class GameBattle2 : MonoBehaviour
{
	// 封印された進化素材獲得
	private void getSealedMaterialEvolution()
	{
		switch(subseqGetSealedMaterialEvolution){
		case _SUBSEQ_GET_SEALED_MATERIAL_EVOLUTION._INIT: // 初期化
			this.isMapShake = false;

			// 画像表示エリアを初期化
			this.uILeftOutAnim(this.resultQuest);

			// Lower parts slide down to local y -960 and header parts up to 960, all over 0.3 s
			// after a 0.2 s delay.
			iTween.MoveTo(this.eggPanel, iTween.Hash("y", -960f, "time", 0.3f, "islocal", true, "delay", 0.2f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo(this.UIObjParent, iTween.Hash("y", -960f, "time", 0.3f, "islocal", true, "delay", 0.2f, "easetype", iTween.EaseType.linear));
			foreach(gb2PlayerUnit a in this.unitData) {
				iTween.MoveTo(a.obj, iTween.Hash("y", -960f, "time", 0.3f, "islocal", true, "delay", 0.2f, "easetype", iTween.EaseType.linear));
			}
			iTween.MoveTo(this.UIHeaderObjParent, iTween.Hash("y", 960f, "time", 0.3f, "islocal", true, "delay", 0.2f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo(this.stageClearSpriteStudio, iTween.Hash("y", 960f, "time", 0.3f, "islocal", true, "delay", 0.2f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo(this.headerMenuButton, iTween.Hash("y", 960f, "time", 0.3f, "islocal", true, "delay", 0.2f, "easetype", iTween.EaseType.linear));
			
			this.sealedDungenResultUI.SetActive(true);

			// _STEP0 waits half a second; the timer is counted down at the end of every call.
			this.getSealedMatEvoWaitTime = 0.5f;

			this.subseqGetSealedMaterialEvolution = _SUBSEQ_GET_SEALED_MATERIAL_EVOLUTION._STEP0;
			break;
		case _SUBSEQ_GET_SEALED_MATERIAL_EVOLUTION._STEP0: // 背景と素材の表示
			if(this.getSealedMatEvoWaitTime <= 0f){
				// 緑たぬきのセリフ設定
				this.getText.GetComponent<UILabel>().text = this.topText;

				// 素材の名前設定
				this.materialEvolutionText.GetComponent<UILabel>().text = master.MonsterName;

				// 素材表示
				string path = "Images/QuestMonster/monster_" + string.Format("{0:0000}", master.MonsterId);
				// MonsterId is padded to four digits, so id 12 loads
				// Images/QuestMonster/monster_0012.
				this.evoItemMatNonColorMixAlpha.mainTexture = AssetManager.LoadTexture(path, 1, 1, TextureFormat.ARGB4444, false);

				this.getEvoItemSSAnim.gameObject.SetActive(true);

				this.subseqGetSealedMaterialEvolution = _SUBSEQ_GET_SEALED_MATERIAL_EVOLUTION._STEP1;
			}
			break;
		case _SUBSEQ_GET_SEALED_MATERIAL_EVOLUTION._STEP1: // 素材獲得アニメ
			// Shake and sound fire once, at animation frame 6 or later; isMapShake, cleared in
			// _INIT, keeps them from repeating.
			if(this.getEvoItemSSAnim.AnimFrame >= 6 && !this.isMapShake){
				this.isMapShake = true;
				this.mapController.setMapShake();

				GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_TEMPLE_GET_EVOLVE_MATERIAL);
			}

			if(this.getEvoItemSSAnim.IsAnimationFinished()) {
				this.getTextParent.SetActive(true);
				// The text starts at double scale and eases back to 1 with easeOutBack.
				this.getTextParent.transform.localScale = new Vector3(2f, 2f, 1f);
				iTween.ScaleTo(this.getTextParent, iTween.Hash("x", 1.0f, "y", 1.0f, "islocal", true, "time", 0.4f, "delay", 0.0f, "easetype", iTween.EaseType.easeOutBack));
				this.getSealedMatEvoWaitTime = 0.6f;

				this.materialEvolutionEffect.SetActive(true);
				this.materialEvolutionEffect2.SetActive(true);

				this.subseqGetSealedMaterialEvolution = _SUBSEQ_GET_SEALED_MATERIAL_EVOLUTION._STEP2;
			}
			break;
		case _SUBSEQ_GET_SEALED_MATERIAL_EVOLUTION._STEP2: // 緑たぬきの言葉表示
			if(this.getSealedMatEvoWaitTime <= 0f){
				this.materialEvolutionEffect.SetActive(true);
				this.materialEvolutionEffect2.SetActive(true);

				this.materialEvolutionTextParent.SetActive(true);
				this.materialEvolutionTextParent.transform.localScale = new Vector3(2f, 2f, 1f);
				iTween.ScaleTo(this.materialEvolutionTextParent, iTween.Hash("x", 1.0f, "y", 1.0f, "islocal", true, "time", 0.4f, "delay", 0.0f, "easetype", iTween.EaseType.easeOutBack));
				// The message stays at full size for 2 seconds before the panel shrinks.
				this.getSealedMatEvoWaitTime = 2f;

				this.subseqGetSealedMaterialEvolution = _SUBSEQ_GET_SEALED_MATERIAL_EVOLUTION._STEP3;
			}
			break;
		case _SUBSEQ_GET_SEALED_MATERIAL_EVOLUTION._STEP3: // お知らせを小さくして次へボタン表示
			if(this.getSealedMatEvoWaitTime <= 0f){
				// The panel shrinks to 0.7 and moves to local y 260 over 0.2 s, matching the 0.2 s
				// wait before the dialog's ShowAfter.
				iTween.ScaleTo(this.sealedDungenResultUI, iTween.Hash("x", 0.7f, "y", 0.7f, "islocal", true, "time", 0.2f, "delay", 0f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(this.sealedDungenResultUI, iTween.Hash("y", 260f, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));

				this.getSealedMatEvoWaitTime = 0.2f;

				this.subseqGetSealedMaterialEvolution = _SUBSEQ_GET_SEALED_MATERIAL_EVOLUTION._STEP4;
			}
			break;
		case _SUBSEQ_GET_SEALED_MATERIAL_EVOLUTION._STEP4: // 結果ツイーン
			if(this.getSealedMatEvoWaitTime <= 0f){
				GUIManager.CurrentDialog.ShowAfter();

				this.subseqGetSealedMaterialEvolution = _SUBSEQ_GET_SEALED_MATERIAL_EVOLUTION._END;
			}
			break;
		case _SUBSEQ_GET_SEALED_MATERIAL_EVOLUTION._END: // 次へボタン表示後
			break;
		}

		// The timer is lowered only while it is zero or more, so it stops at most one frame's
		// delta below zero; each wait above sets it fresh.
		if(this.getSealedMatEvoWaitTime >= 0f) this.getSealedMatEvoWaitTime -= Time.deltaTime;
	}

	// 封印された進化素材入手画面_OKボタン
	private void SDRU_OkButtonEvent()
	{
		// The OK button is ignored until the sequence has reached _END.
		if(this.subseqGetSealedMaterialEvolution == _SUBSEQ_GET_SEALED_MATERIAL_EVOLUTION._END){
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK);
			this.subseqGetSealedMaterialEvolution = _SUBSEQ_GET_SEALED_MATERIAL_EVOLUTION._NONE;
			this.mSubSeq = _SUB_SEQ_GAME_END._GAME_WEEK_DUNGEN_RESULT_INIT;
		}
	}
}
