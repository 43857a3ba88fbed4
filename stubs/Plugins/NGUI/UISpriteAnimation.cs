// Stand-in of the NGUI library: UISpriteAnimation, which shows its frames' sprite names one after another on the object's UISprite.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public bool loop = true;
	public List<string> frames = new List<string>();

	int mIndex;
	float mDelta;
	bool mActive = true;

	// from the first frame again
	public void ResetToBeginning()
	{
		mActive = true;
		mIndex = 0;
		mDelta = 0f;
		Show();
	}

	void Update()
	{
		if (!mActive || frames.Count < 2 || framesPerSecond <= 0) {
			return;
		}
		mDelta += Time.deltaTime;
		float rate = 1f / framesPerSecond;
		while (mDelta >= rate && mActive) {
			mDelta -= rate;
			if (++mIndex >= frames.Count) {
				mIndex = loop ? 0 : frames.Count - 1;
				mActive = loop;
			}
			Show();
		}
	}

	void Show()
	{
		UISprite sprite = GetComponent<UISprite>();
		if (sprite != null && mIndex < frames.Count) {
			sprite.spriteName = frames[mIndex];
		}
	}
}
