using UnityEngine;

/// <summary>
/// Trivial script that lets the visual equipment system know where to attach some object.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;
	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the specified prefab to the attachment point.
	/// Returns a reference to the created GameObject.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// The same prefab returns the current child without instantiating again. A null prefab
		// destroys the child.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;
			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;
				Transform c = mChild.transform;
				// Local values are reset after parenting, so the child sits exactly on the point
				// with its local scale at one.
				c.parent = t;
				c.localPosition = Vector3.zero;
				c.localRotation = Quaternion.identity;
				c.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
