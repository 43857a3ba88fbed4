/*
 * Fades an exSprite's color through the Data phases in order, each phase blending from the color
 * reached so far to its TargetColor over that phase's TimeCount seconds; with IsAutoPlay off
 * nothing runs until Play sets IsPlay.
 */
using UnityEngine;

[System.Serializable]
public class ExSpriteFadeData
{
	public float TimeCount = 0;
	public Color TargetColor;
}

/// <summary>
/// スプライトの色を段階的に変化させる演出
/// </summary>
[System.Serializable]
public class ExSpriteFade : MonoBehaviour {

	#region Field
	[SerializeField]bool	IsAutoPlay	= true;
	[SerializeField]ExSpriteFadeData[] Data;

	bool	IsPlay		= false;
	exSprite sp			= null;
	int		phase		= 0;
	float	TimeCount	= 0;
	Color BaseColor;
	#endregion

	#region Mono
	// Use this for initialization
	void Start () {
		sp = GetComponent<exSprite>();
		BaseColor = sp.color;
		IsPlay	= IsAutoPlay;
	}

	// Update is called once per frame
	void Update () {

		if( IsPlay && Data.Length > phase )
		{
			TimeCount		+= Time.deltaTime;
			TimeCount		 = Mathf.Clamp(TimeCount, 0.0f, Data[phase].TimeCount);
			// A phase with TimeCount 0 or less uses factor 1 and jumps to its target at once; with
			// TimeCount 2, after 0.5 s the factor is 0.25.
			sp.color	 = Color.Lerp(BaseColor, Data[phase].TargetColor, Data[phase].TimeCount > 0.0f ? TimeCount* 1.0f/Data[phase].TimeCount : 1.0f);
			if( TimeCount >= Data[phase].TimeCount )
			{
				phase ++;
				TimeCount = 0;
				// The next phase starts from the color this one ended on.
				BaseColor = sp.color;
			}
		}

	}
	#endregion

	#region Method
	void Play()
	{
		IsPlay	= true;
	}
	#endregion
}
