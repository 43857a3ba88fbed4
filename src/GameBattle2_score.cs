/*
 * Totals the clear score. getTotalBomScore refreshes the three combination scores before
 * scoreResult adds them into bonusScore, and then into totalScore.
 */
using UnityEngine;

public partial class GameBattle2 : MonoBehaviour
{
	/// <summary>
	/// 爆弾の組み合わせ（爆弾×爆弾・虹×爆弾・虹×虹）の回数とスコアを scoreBomNum から数え直す
	/// </summary>
	private void getTotalBomScore()
	{
		setScoreBombBomb();
		setScoreRainbowBomb();
		setScoreRainbowRainbow();
	}

	/// <summary>
	/// クリア時のスコア：爆弾の組み合わせを数え、ボーナス（組み合わせ・全滅・生存、0未満は0）と
	/// 合計を出す。表示する各項目はサーバーの結果（setResultScore）で上書きされる。
	/// </summary>
	private void scoreResult()
	{
		getTotalBomScore();

		bonusScore = rainbowRainbowScore + bombBombScore + rainbowBombScore + turnKillScore + unitNumScore;
		// Example: if the five bonus parts add to -50, bonusScore becomes 0 and adds nothing to
		// totalScore.
		if (bonusScore < 0) {
			bonusScore = 0;
		}

		totalScore = maxEggDeleteScore + bombScore + maxChainScore + turnScore + continueScore
			+ attackDamageScore + playerDamageScore + bonusScore;
		Debug.Log("[scoreResult] totalScore = " + totalScore + " (bonus " + bonusScore + ")");
	}
}
