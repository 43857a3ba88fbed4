/*
 * Holds one animation keyframe's pngName, frameCt and returnTop settings as public fields.
 */
using UnityEngine;

public class AnimKeyFrame
{
	public	string		pngName;
	public	int			frameCt;
	public	bool		returnTop;
	public	float		returnTopPer;
	public	float		returnTopPerOrig;
}
