// Stand-in of the SpriteStudio player library: SsSprite, which plays an SsAnimation over the frames and reports its end; SsPart, one of its parts.
using UnityEngine;

// no SsSprite here has parts (nothing is drawn), so no SsPart is ever made
public class SsPart
{
	public Material GetMaterial()
	{
		return null;
	}
}

public class SsSprite : MonoBehaviour
{
	// a prefab's sprite holds its animation (a blank one where the prefab is not here: SsAnimation.BLANK_FRAMES)
	[SerializeField] SsAnimation animation_;
	float animFrame;
	bool playing = true;
	bool finished;
	int playedCount;
	SsPart[] parts = new SsPart[0];

	// how many times the animation plays before it stops on its last frame; 0 repeats for ever
	public int PlayCount;
	public float Speed = 1f;
	public int _endAnimeFrame;

	public SsAnimation Animation
	{
		get { return animation_; }
		set {
			animation_ = value;
			_endAnimeFrame = value != null ? value.EndFrame : SsAnimation.BLANK_FRAMES;
			ResetAnimationStatus();
		}
	}

	public float AnimFrame
	{
		get { return animFrame; }
		set { animFrame = value; }
	}

	// (the prefab's own animation, never set through Animation, ends where it ends; an animation that is not here
	// (a prefab's, or a name its database lacks) plays blank frames at the library's 30 a second)
	public float EndFrame
	{
		get { return _endAnimeFrame == 0 ? (animation_ != null ? animation_.EndFrame : SsAnimation.BLANK_FRAMES) : _endAnimeFrame; }
	}

	// plays on from the current frame; an animation that had ended plays again
	public void Play()
	{
		if (finished) {
			finished = false;
			playedCount = 0;
		}
		playing = true;
	}

	public void Pause()
	{
		playing = false;
	}

	public bool IsPlaying()
	{
		return playing && !finished;
	}

	public bool IsAnimationFinished()
	{
		return finished;
	}

	public bool IsLastFrame()
	{
		return animFrame >= EndFrame;
	}

	// back to the first frame, with the play count and the end forgotten
	public void ResetAnimationStatus()
	{
		animFrame = 0f;
		playedCount = 0;
		finished = false;
	}

	public void ReplaceAnimation(SsAnimation anime)
	{
		animation_ = anime;
		_endAnimeFrame = anime != null ? anime.EndFrame : SsAnimation.BLANK_FRAMES;
	}

	public SsPart[] GetParts()
	{
		return parts;
	}

	// shows the current frame at once; nothing is drawn here
	public void UpdateAlways()
	{
	}

	void Update()
	{
		if (!playing || finished) {
			return;
		}
		if (animFrame >= EndFrame) {
			// the last frame was shown: the animation starts again
			animFrame = 0f;
		}
		animFrame += Time.deltaTime * (animation_ != null ? animation_.FPS : 30) * Speed;
		if (animFrame < EndFrame) {
			return;
		}
		animFrame = EndFrame;
		++playedCount;
		if (PlayCount > 0 && playedCount >= PlayCount) {
			finished = true;
			playing = false;
		}
	}
}
