/*
 * Shows stamina each frame as a bar filled to now/max with "now" and "/max" labels, turning the
 * current value green above the maximum and orange otherwise.
 */
using UnityEngine;

public class UILifeGauge : UIBase {

	private enum USE_FONT
	{
		DEFAULT = 0,
		LIMIT
	}

	private USE_FONT useFont = USE_FONT.DEFAULT;
	private USE_FONT _useFont = USE_FONT.DEFAULT;

	[SerializeField]
	UIProgressBar	Life;

	[SerializeField]
	UILabel	LabelLifeNow;
	[SerializeField]
	UILabel	LabelLifeMax;
	
	void Update()
	{
		userData user=masterDataManager.Instance.userDataInfo;
		
		float now = user.Stamina;
		float max = user.StaminaMax;

		Life.value = now / max;
		
		LabelLifeMax.text = "/" + (int)max;
		LabelLifeNow.text = ((int)now).ToString();

		if(now > max) {
			useFont = USE_FONT.LIMIT;
			if(useFont != _useFont) {
				LabelLifeNow.color = Color.green;
			}
		} else {
			useFont = USE_FONT.DEFAULT;
			if(useFont != _useFont) {
				LabelLifeNow.color = new Color(255f/255f,144f/255f,0);
			}
		}
		// Colour is written only on a change of state; both start at DEFAULT, so the label keeps
		// its own colour until stamina first exceeds max.
		_useFont = useFont;
	}
}
