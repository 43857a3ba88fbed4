using UnityEngine;

/*
 * The badge plugin gives you a visually appealing way of displaying numeric values
 * and information as a big red circle appearing in the corner of UI buttons and UI Text.
 * 
 * Details can be found here:
 * Https://www.assetstore.unity3d.com/en/#!/content/8698
 */ 

/// <summary>
/// Badge controller
/// </summary>
public class UIBadge : MonoBehaviour {
	
	#region Vars
	private UILabel _label;
	private int _num;

	[SerializeField]
	private int _max = 99;
	#endregion
	
	#region Class helpers
	/// <summary>
	/// Gets the text mesh conponent
	/// </summary>
	/// <value>
	/// The text mesh.
	/// </value>
	private UILabel label {
		get {
			_label = _label ?? transform.GetComponent<UILabel>();
			return _label;
		}
	}
	
	/// <summary>
	/// Gets or sets the text.
	/// </summary>
	/// <value>
	/// The text.
	/// </value>
	public string text {
		get {
			return label.text;
		}
		set {
			// An empty string hides the badge and keeps the old label text; null is not equal to
			// string.Empty and is written to the label.
			if (value != string.Empty)
			{
				gameObject.SetActive(true);
				label.text = value;
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
	}
	
	
	/// <summary>
	/// Gets or sets the num.
	/// </summary>
	/// <value>The num.</value>
	public int num {
		get {
			return _num;
		}
		set {
			// Assigning the current number does nothing; _num starts at 0, so assigning 0 first
			// does not hide the badge.
			if (_num != value)
			{
				_num = value;
				
				SetValue(num);
			}
		}
	}
	
	/// <summary>
	/// Gets or sets the max.
	/// </summary>
	/// <value>The max.</value>
	public int max {
		get {
			return _max;
		}
		set {
			// Zero or negative values are ignored.
			if (value > 0)
			{
				_max = value;
				
				SetValue(num);
			}
		}
	}
	
	/// <summary>
	/// Sets the value.
	/// </summary>
	/// <param name="_val">_value.</param>
	private void SetValue(int _val) {
		// Zero or less hides the badge; above max shows max and "+", so 150 with max 99 shows
		// "99+".
		if (_val <= 0)
		{
			gameObject.SetActive(false);
			label.text = string.Empty;
		} else if (_val > max) {
			gameObject.SetActive(true);
			label.text = max + "+";
		} else {
			gameObject.SetActive(true);
			label.text = _val.ToString();
		}
	}
	#endregion
}
