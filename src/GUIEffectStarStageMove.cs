/*
 * A state machine that Update runs after Init. WARM waits, MOVE moves the star along the straight
 * line between the two stage positions, and WAIT holds before Finish reports and destroys the
 * object. Before Init the state is NONE and Update only counts time.
 */
using System;
using UnityEngine;

/// <summary>
/// ステージクリア後に星 (starAnim) をクリアしたステージから次のステージへ動かす演出。
/// WARM_TIME 待ってから ACCEL で MAX_SPEED まで加速し、道のりの DECEL_PCT を過ぎたら DECEL で
/// MIN_SPEED_AFTER_DECEL まで減速する。着いたら EFFECT_WAIT 待って onComplete を呼び、自分を破棄する。
/// onComplete にはボスステージなら 1、それ以外は 0 を渡す。
/// </summary>
public class GUIEffectStarStageMove : MonoBehaviour
{
	public bool isBossClear = false;
	public GUIEffectStarStage starAnim;
	public GUIStageCollider CurrentStage;
	public GUIStageCollider NextStage;

	public float ACCEL = 20f;
	public float DECEL = 10f;
	public float MAX_SPEED = 100f;
	public float MIN_SPEED_AFTER_DECEL = 15f;
	public float EFFECT_WAIT = 1f;
	public float DECEL_PCT = 0.75f;
	public float WARM_TIME = 0.5f;

	public event Action<int> onComplete;

	private enum STATE
	{
		NONE,
		WARM,
		MOVE,
		WAIT,
	}

	private STATE state = STATE.NONE;
	private float elapsed = 0f;
	private float speed = 0f;
	private float moved = 0f;
	private float distance = 0f;
	private Vector3 from;
	private Vector3 to;

	public void Init()
	{
		// If any reference is missing the move finishes at once, so onComplete still fires and the
		// object is still removed.
		if (starAnim == null || CurrentStage == null || NextStage == null) {
			Finish();
			return;
		}
		from = CurrentStage.transform.localPosition;
		to = NextStage.transform.localPosition;
		// The star keeps its own depth; only x and y come from the stages.
		from.z = starAnim.transform.localPosition.z;
		to.z = from.z;
		distance = Vector3.Distance(from, to);
		starAnim.transform.localPosition = from;
		speed = 0f;
		moved = 0f;
		elapsed = 0f;
		state = STATE.WARM;
	}

	private void Update()
	{
		elapsed += Time.deltaTime;
		switch (state) {
		case STATE.WARM:
			if (elapsed >= WARM_TIME) {
				starAnim.SetMoveEffects(true);
				state = STATE.MOVE;
			}
			break;
		case STATE.MOVE:
			// With distance 200 and DECEL_PCT 0.75, the star speeds up until it has covered 150
			// and then slows down, but not below MIN_SPEED_AFTER_DECEL, so it keeps moving to the
			// end.
			if (moved < distance * DECEL_PCT) {
				speed = Mathf.Min(speed + ACCEL * Time.deltaTime, MAX_SPEED);
			} else {
				speed = Mathf.Max(speed - DECEL * Time.deltaTime, MIN_SPEED_AFTER_DECEL);
			}
			// Clamping the distance moved means the last frame lands exactly on the target.
			moved = Mathf.Min(moved + speed * Time.deltaTime, distance);
			starAnim.transform.localPosition = distance > 0f ? Vector3.Lerp(from, to, moved / distance) : to;
			if (moved >= distance) {
				starAnim.SetMoveEffects(false);
				// The timer restarts here, so EFFECT_WAIT counts from the moment of arrival.
				elapsed = 0f;
				state = STATE.WAIT;
			}
			break;
		case STATE.WAIT:
			if (elapsed >= EFFECT_WAIT) {
				Finish();
			}
			break;
		}
	}

	private void Finish()
	{
		state = STATE.NONE;
		if (onComplete != null) {
			onComplete(isBossClear ? 1 : 0);
		}
		Destroy(gameObject);
	}
}
