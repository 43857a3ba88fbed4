using UnityEngine;

/// <summary>
/// GUI調整用クラス
/// </summary>
public class GUIBorderCustom: MonoBehaviour {
	public float		Rate	= 1.0f;

	#region Mono
	// Use this for initialization
	void Start () {

		exSpriteBorder	exbd	= this.gameObject.GetComponent<exSpriteBorder>();
		if( null != exbd )
		{
			// Height grows once by the extra screen space times Rate, e.g. a Rate of 0.5 adds
			// half.
			exbd.height	+= GUIMain.VerticalSpaceSize * Rate;
		}
	}
	#endregion
}
