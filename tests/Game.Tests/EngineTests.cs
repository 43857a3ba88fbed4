// The engine stand-in's frame loop and coroutines, seen through the game's own classes.
using System.Reflection;
using UnityEngine;
using Xunit;

public class EngineTests
{
	static void SetField(object target, string name, object value)
	{
		target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}

	[Fact]
	public void FramesRunTheGameClassesStartUpdateAndCoroutine()
	{
		EngineHost.Reset();

		// a Singleton<T> manager is found in the scene
		var manager = new GameObject("WorldManager").AddComponent<WolrdManager>();
		Assert.Same(manager, WolrdManager.Instance);

		// RotateObject turns by its start angle in Start, then by speed * deltaTime in each Update
		var spinner = new GameObject("spinner").AddComponent<RotateObject>();
		spinner.startAngle_z = 10f;
		spinner.rotateSpeed_z = 90f;

		// DownloadHelpWindow's coroutine shows the next tip every Interval seconds, as the scene would set it up
		var atlas = new exAtlas();
		atlas.elements = new[] { new exAtlas.Element { name = "tipA" }, new exAtlas.Element { name = "tipB" } };
		var sprite = new GameObject("sprite").AddComponent<exSprite>();
		sprite.SetSprite(atlas, -1);
		var title = new GameObject("title").AddComponent<GameStringsFont>();
		var window = new GameObject("help").AddComponent<DownloadHelpWindow>();
		SetField(window, "TitleObject", title.gameObject);
		SetField(window, "SpriteObject", sprite.gameObject);
		SetField(window, "Interval", 0.5f);
		SetField(window, "FirstLists", new[] {
			new DownloadHelpWindowNode { Title = "first", SpriteName = "tipA" },
			new DownloadHelpWindowNode { Title = "second", SpriteName = "tipB" } });

		EngineHost.Step(0.25f);
		Assert.Equal("first", title.text);
		Assert.Equal(0, sprite.index);
		EngineHost.Step(0.25f);
		Assert.Equal("first", title.text);
		EngineHost.Step(0.25f);
		Assert.Equal("second", title.text);
		Assert.Equal(1, sprite.index);
		EngineHost.Step(0.25f);
		EngineHost.Step(0.25f);
		Assert.Equal("first", title.text);

		Assert.Equal(5, Time.frameCount);
		Assert.Equal(10f + 90f * 1.25f, spinner.transform.localEulerAngles.z, 2);
	}
}
