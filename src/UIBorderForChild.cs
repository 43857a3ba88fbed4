/*
 * On start, walks this transform and every descendant depth-first, children before parents, adding
 * twice GUIMain.VerticalSpaceSize times Rate, truncated to int, to each UIWidget height.
 */
using UnityEngine;

public class UIBorderForChild : MonoBehaviour 
{
	[SerializeField] float _rate = 1f;

	public float Rate
	{
		get { return _rate; }
		set { _rate = Mathf.Max(0f , value); }
	}
	
	void Start ()
	{
		ChildHeight( transform );
	}

	void ChildHeight ( Transform child )
	{
		for (int i = 0; i < child.childCount; i++)
		{
			ChildHeight( child.GetChild(i) );
		}

		UIWidget widget = child.GetComponent<UIWidget>();
		if (widget != null)
		{
			widget.height += (int)(GUIMain.VerticalSpaceSize * Rate * 2);
		}
	}
}
