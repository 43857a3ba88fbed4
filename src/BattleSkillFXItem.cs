using UnityEngine;

/// <summary>
/// スキル演出１つ分（演出プレハブのルートに付く）。
/// The effect counts as finished once every SpriteStudio animation under it has finished, or,
/// when it has none, PlayTime seconds after it was shown.
/// </summary>
public class BattleSkillFXItem : MonoBehaviour
{
	public float PlayTime = 2.0f;		// SpriteStudioのアニメがない時の演出時間（秒）

	private float elapsed = 0.0f;

	void OnEnable()
	{
		elapsed = 0.0f;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
	}

	/// <summary>
	/// 演出が終わったか
	/// </summary>
	public bool IsEnd()
	{
		SsSprite[] sprites = GetComponentsInChildren<SsSprite>();
		if (sprites.Length > 0)
		{
			foreach (SsSprite sprite in sprites)
			{
				if (!sprite.IsAnimationFinished())
				{
					return false;
				}
			}
			return true;
		}
		return elapsed >= PlayTime;
	}
}
