/*
 * Turns the object each LateUpdate to face a target, which Start looks up by name when no
 * reference is assigned; Start also reverses the object's forward once.
 */
using UnityEngine;

public class LookAt : MonoBehaviour
{
	[SerializeField] private GameObject LookAtTarget;
	[SerializeField] private string LookAtTargetName;
	[SerializeField] private bool FixedAxisX = true;	// trueで視点固定軸
	[SerializeField] private bool FixedAxisY = true;	// trueで視点固定軸
	[SerializeField] private bool FixedAxisZ = true;	// trueで視点固定軸

	void Start ()
	{
		// 逆向きのスプライトの場合（IX:など）
		this.transform.forward = -(this.transform.forward);

		if (LookAtTarget == null && LookAtTargetName != string.Empty)
		{
			this.LookAtTarget = GameObject.Find(LookAtTargetName);
		}
	}
	
	void LateUpdate ()
	{
		// 注視対象がいる場合、その方向を向く。
		if (LookAtTarget != null)
		{
			Vector3 targetPoint = this.LookAtTarget.transform.position;
			// Setting a Fixed flag to false copies this object's own coordinate on that axis into
			// the target point, so that axis adds no turn; FixedAxisY false, for example, keeps
			// the object level.
			if (false == FixedAxisX)
			{
				targetPoint.x = this.transform.position.x;
			}
			if (false == FixedAxisY)
			{
				targetPoint.y = this.transform.position.y;
			}
			if (false == FixedAxisZ)
			{
				targetPoint.z = this.transform.position.z;
			}

			this.transform.LookAt(targetPoint);
		}
	}
}
