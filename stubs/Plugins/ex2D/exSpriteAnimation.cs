// Stand-in of the ex2D sprite library: exSpriteAnimation, which plays named clips of atlas frames on the object's exSprite.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays a named clip by summing frame lengths against elapsed time and setting the matching atlas
/// element on the object's exSprite; a non-looping clip stops on its last frame.
/// </summary>
public class exSpriteAnimClip : ScriptableObject
{
	[System.Serializable]
	public class FrameInfo
	{
		public exAtlas atlas;
		public int index;
		public float length = 1f / 30f;
	}

	public List<FrameInfo> frameInfos = new List<FrameInfo>();
	public bool loop;
}

public class exSpriteAnimation : MonoBehaviour
{
	public List<exSpriteAnimClip> animations = new List<exSpriteAnimClip>();

	exSpriteAnimClip playing;
	float playTime;

	public void Play(string name)
	{
		playing = animations.Find(clip => clip != null && clip.name == name);
		playTime = 0f;
		ShowFrame();
	}

	public void Stop()
	{
		playing = null;
		playTime = 0f;
	}

	void Update()
	{
		if (playing == null) {
			return;
		}
		playTime += Time.deltaTime;
		float length = 0f;
		foreach (exSpriteAnimClip.FrameInfo f in playing.frameInfos) {
			length += f.length;
		}
		if (playTime >= length) {
			if (!playing.loop || length <= 0f) {
				// the last frame stays shown and the animation ends
				playTime = length;
				ShowFrame();
				playing = null;
				return;
			}
			playTime %= length;
		}
		ShowFrame();
	}

	void ShowFrame()
	{
		exSprite sprite = GetComponent<exSprite>();
		if (playing == null || sprite == null) {
			return;
		}
		float t = 0f;
		foreach (exSpriteAnimClip.FrameInfo f in playing.frameInfos) {
			t += f.length;
			if (playTime < t || f == playing.frameInfos[playing.frameInfos.Count - 1]) {
				if (sprite.atlas != f.atlas || sprite.index != f.index) {
					sprite.SetSprite(f.atlas, f.index, false);
				}
				return;
			}
		}
	}
}
