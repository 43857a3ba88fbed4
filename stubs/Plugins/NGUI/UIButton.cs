// Stand-in of the NGUI library: UIButton (enabled through its collider), UIButtonMessage (sends a message on click) and UIProgressBar (a 0..1 value).
using UnityEngine;

public class UIButton : MonoBehaviour
{
	// a disabled button no longer takes touches: its collider is off
	public bool isEnabled
	{
		get {
			Collider c = GetComponent<Collider>();
			return enabled && (c == null || c.enabled);
		}
		set {
			Collider c = GetComponent<Collider>();
			if (c != null) {
				c.enabled = value;
			} else {
				enabled = value;
			}
		}
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (!string.IsNullOrEmpty(functionName)) {
			(target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UIProgressBar : MonoBehaviour
{
	[SerializeField] float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}
