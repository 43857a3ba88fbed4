/*
 * Shows and hides an icon by scaling it with iTween from zero to full size and back over half a
 * second. FadeIn enables the GUICollider components on the icon and its children, and FadeOut
 * disables them. When IconEnable is false, Awake deactivates the object and both fades return at
 * once.
 */
using UnityEngine;

public class WorldTopIcon : MonoBehaviour {

	private const float FadeInTime = 0.5f;
	private const float FadeOutTime = 0.5f;

	[SerializeField]
	public bool IconEnable = true;

	void Awake()
	{
		if (!IconEnable)
		{
			gameObject.SetActive(false);
		}
	}

	void Start() {
		// Starting at zero scale keeps the icon invisible until FadeIn is called.
		gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
	}

	void Update() {
	}

	public void FadeIn() {
		if (!IconEnable)
		{
			return;
		}

		// フェードイン表示
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "z", 1.0f, "time", FadeInTime, "islocal", true, "easetype", iTween.EaseType.easeOutBack));

		GUICollider[] guiColliders = GetComponentsInChildren<GUICollider>();
		for (int i = 0; i < guiColliders.Length; i++)
		{
			guiColliders[i].activeCollider = true;
		}
	}

	public void FadeOut() {
		if (!IconEnable)
		{
			return;
		}

		// フェードアウト非表示
		iTween.ScaleTo(gameObject, iTween.Hash("x", 0.0f, "y", 0.0f, "z", 0.0f, "time", FadeOutTime, "islocal", true, "easetype", iTween.EaseType.easeInCubic));

		GUICollider guiCollider = GetComponent<GUICollider>();
		if (null != guiCollider)
		{
			guiCollider.activeCollider = false;
		}
		
		GUICollider[] guiColliders = GetComponentsInChildren<GUICollider>();
		if (guiColliders != null)
		{
			for (int i = 0; i < guiColliders.Length; i++)
			{
				guiColliders[i].activeCollider = false;
			}
		}
	}
}
