// The UI library stand-ins (iTween, ex2D) seen through the game's own classes.
using System.Reflection;
using UnityEngine;
using Xunit;

// EngineHost is one static scene: the tests that run frames share a collection, so that xunit does not run them side by side
[Collection("EngineHost")]
public class UiLibraryTests
{
	/// <summary>
	/// Each step advances the shared scene by this fixed time, so a duration written as n * Frame
	/// ends after n steps; 4 * Frame is 0.25 s.
	/// </summary>
	const float Frame = 1f / 16f;

	/// <summary>
	/// Steps drives frames at the fixed Frame length, so tween timing does not depend on the wall
	/// clock.
	/// </summary>
	static void Steps(int count)
	{
		for (int i = 0; i < count; i++) {
			EngineHost.Step(Frame);
		}
	}

	[Fact]
	public void BattleMessageFadesWithITweenAndBadgeShowsItsNumberInASpriteFont()
	{
		// Reset clears the static scene, so objects left by other tests of the collection do not
		// step along with this one.
		EngineHost.Reset();

		// GameBattleEventMessageStart fades its exSpriteFont in, waits, fades it out with iTween.ValueTo,
		// then calls back, makes the font opaque white again and hides itself
		var message = new GameObject("message");
		var text = message.AddComponent<exSpriteFont>();
		var fading = message.AddComponent<GameBattleEventMessageStart>();
		// With the fade-in delayed by two frames, four steps land mid-fade and eight reach full
		// alpha, as the asserts below check.
		fading.fadeInDelay = 2 * Frame;
		fading.fadeOutDelay = 1f;
		bool faded = false;
		fading.StartMessageFading(() => faded = true);
		Assert.Equal(0f, text.topColor.a);

		Steps(4);
		Assert.InRange(text.topColor.a, 0.01f, 0.99f);
		Assert.Equal(text.topColor, text.botColor);
		Steps(4);
		Assert.Equal(1f, text.topColor.a);
		Assert.Equal(1f, text.botColor.a);
		Assert.False(faded);

		// Forty steps are 2.5 s of frames, enough for the one-second hold, the fade-out and the
		// callback, after which the iTween component is gone.
		Steps(40);
		Assert.True(faded);
		Assert.False(message.activeSelf);
		Assert.Equal(new Color(1, 1, 1, 1), text.topColor);
		Assert.Null(message.GetComponent<iTween>());

		// Duelpoint writes its number into the badge's exSpriteFont and widens the badge's exSprite
		var atlas = new exAtlas();
		// Three badge elements, 24, 36 and 48 wide; a three-digit number such as 123 is expected
		// to pick index 2 and its 48-pixel width.
		atlas.elements = new[] {
			new exAtlas.Element { name = "CommonUI01_badge_01", trimRect = new Rect(0, 0, 24, 24) },
			new exAtlas.Element { name = "CommonUI01_badge_02", trimRect = new Rect(0, 0, 36, 24) },
			new exAtlas.Element { name = "CommonUI01_badge_03", trimRect = new Rect(0, 0, 48, 24) } };
		var badge = new GameObject("badge");
		var sprite = badge.AddComponent<exSprite>();
		sprite.SetSprite(atlas, 0);
		var number = new GameObject("num").AddComponent<exSpriteFont>();
		number.transform.parent = badge.transform;
		var duel = badge.AddComponent<Duelpoint>();
		// numFont is non-public, so reflection points it at the child font that Duelpoint writes
		// its number into.
		typeof(Duelpoint).GetField("numFont", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(duel, number);

		duel.Num = 123;
		Assert.Equal("123", number.text);
		Assert.Equal(2, sprite.index);
		Assert.Equal(48f, sprite.width);
		// Zero hides the whole badge rather than showing a number.
		duel.Num = 0;
		Assert.False(badge.activeSelf);
	}

	[Fact]
	public void ToAlphaWithoutChildLeavesTheChildrenAlone()
	{
		EngineHost.Reset();

		var mask = new GameObject("mask").AddComponent<exSprite>();
		var inner = new GameObject("inner").AddComponent<exSprite>();
		inner.transform.parent = mask.transform;
		// The last argument, false, keeps the tween on the mask alone: the start alpha 0.2 is set
		// at once, eight steps (0.5 s) pass the 0.25 s tween's end at 0.6, and the inner sprite
		// stays at 1 throughout.
		Util.ToAlpha(mask.gameObject, 0.2f, 0.6f, 4 * Frame, 0f, false);
		Assert.Equal(0.2f, mask.color.a);
		Assert.Equal(1f, inner.color.a);

		Steps(8);
		Assert.Equal(0.6f, mask.color.a);
		Assert.Equal(1f, inner.color.a);
	}

	class TweenedPair : MonoBehaviour
	{
		public float first;
		public float second;
	}

	[Fact]
	public void TwoMyTweensOnOneObjectEachTweenTheirOwnMemberToTheEnd()
	{
		EngineHost.Reset();

		var pair = new GameObject("pair").AddComponent<TweenedPair>();
		// Each MyValueTo names its own field; after five steps the 0.25 s tween is done at 1 while
		// the 0.5 s one is mid-way, after nine both are done and no MyTween remains.
		pair.MyValueTo("first").From(0f).To(1f).Time(4 * Frame).Easetype("linear").Start();
		pair.MyValueTo("second").From(0f).To(-1f).Time(8 * Frame).Easetype("linear").Start();
		Steps(5);
		Assert.Equal(1f, pair.first);
		Assert.InRange(pair.second, -0.9f, -0.1f);
		Steps(4);
		Assert.Equal(1f, pair.first);
		Assert.Equal(-1f, pair.second);
		Assert.Empty(pair.GetComponentsInChildren<MyTween>());
	}

	[Fact]
	public void BlinkAlphaFontAndSpriteHideAndShowAgainWithTheirLinker()
	{
		EngineHost.Reset();

		var linker = new GameObject("linker").AddComponent<GUISprite_Blink>();
		linker.gameObject.AddComponent<exSprite>();
		var label = new GameObject("label");
		var font = label.AddComponent<exSpriteFont>();
		label.AddComponent<GUISpriteFont_BlinkAlpha>().BlinkLinker = linker;
		var mark = new GameObject("mark");
		var sprite = mark.AddComponent<exSprite>();
		mark.AddComponent<GUISprite_BlinkAlpha>().BlinkLinker = linker;
		// One step runs the blink components with the linker active before it is switched off.
		Steps(1);
		linker.gameObject.SetActive(false);
		Steps(1);
		// Either an inactive object or a disabled renderer counts as hidden.
		Assert.False(label.activeInHierarchy && font.enabled);
		Assert.False(mark.activeInHierarchy && sprite.enabled);
		linker.gameObject.SetActive(true);
		Steps(1);
		Assert.True(label.activeInHierarchy && font.enabled);
		Assert.True(mark.activeInHierarchy && sprite.enabled);
	}
}
