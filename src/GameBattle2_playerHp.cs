/*
 * Recomputes the player's maximum HP and mirrors playerData into the HP numbers, bar fills and
 * low-HP effects. updatePlayerHp fixes hp and the ratios first, then calls updatePlayerHpGauge.
 */
using UnityEngine;

public partial class GameBattle2 : MonoBehaviour
{
	/// <summary>
	/// ユニットのHP（オートスキル・生贄の状態込み）からプレイヤーの最大HPを計算し直し、HPゲージを更新する。
	/// 最大HPが増えた分は現在のHPも増え、減ったときは最大HPまでに抑える。
	/// _isResume（中断からの復帰）のときは保存されていたHPをそのまま使う。
	/// </summary>
	private void updatePlayerHp(bool _isResume)
	{
		int maxHp = getPlayerMaxHp();
		if (!_isResume && maxHp > playerData.maxHp) {
			// Example: max HP going from 1000 to 1200 with hp 700 gives hp 900. On resume, hp
			// stays at 700 and is only clamped if it exceeds the new maximum.
			playerData.hp += maxHp - playerData.maxHp;
		}
		playerData.maxHp = maxHp;
		if (playerData.hp > playerData.maxHp) {
			playerData.hp = playerData.maxHp;
		}
		// A maximum of zero gives a ratio of 0 instead of dividing by zero. The present value is
		// snapped to the target, so the red bar shows no lag after this update.
		playerData.hpTargetValue = (playerData.maxHp > 0) ? ((float)playerData.hp / (float)playerData.maxHp) : 0.0f;
		playerData.hpPresentValue = playerData.hpTargetValue;
		updatePlayerHpGauge();
		playerMaxHpNum.text = playerData.maxHp.ToString();
	}

	/// <summary>
	/// プレイヤーのHPの数字とゲージを playerData の値に合わせる
	/// </summary>
	private void updatePlayerHpGauge()
	{
		playerData.hpCount = playerData.hp;
		playerCurrentHpNum.text = playerData.hp.ToString();
		unitHpBarUisp.fillAmount = playerData.hpTargetValue;
		unitHpBarRedUisp.fillAmount = playerData.hpPresentValue;
		// ゲージの色：25%以下は赤、50%以下は黄、それより上は通常
		if (playerData.hpTargetValue <= 0.25f) {
			unitHpBarUisp.spriteName = "quest_ui2_03";
			hpSSAnimRedParent.SetActive(true);
			hpSSAnimYellowParent.SetActive(false);
		} else if (playerData.hpTargetValue <= 0.5f) {
			unitHpBarUisp.spriteName = "quest_ui2_02";
			hpSSAnimRedParent.SetActive(false);
			hpSSAnimYellowParent.SetActive(true);
		} else {
			unitHpBarUisp.spriteName = "quest_ui2_01";
			hpSSAnimRedParent.SetActive(false);
			hpSSAnimYellowParent.SetActive(false);
		}
	}
}
