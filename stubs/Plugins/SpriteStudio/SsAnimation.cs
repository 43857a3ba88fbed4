// Stand-in of the SpriteStudio player library: SsAnimation (one animation's frames and images) and SsAssetDatabase (animations by name).
using System.Collections.Generic;
using UnityEngine;

public class SsImageFile
{
	public Texture2D texture;
}

public class SsAnimation : ScriptableObject
{
	public int FPS = 30;
	// a blank animation (of a prefab or database that is not here) plays as many frames as the battle's code
	// waits for: a floor number's frame 40, a drop's frame 55, the boss's intro's frame 95, and their ends
	public const int BLANK_FRAMES = 100;
	public int EndFrame = BLANK_FRAMES;
	public SsImageFile[] ImageList = new SsImageFile[0];
}

public class SsAssetDatabase : ScriptableObject
{
	public List<SsAnimation> animeList = new List<SsAnimation>();

	// null when no animation has this name; an empty database (a scene's asset that is not here,
	// GameBattle2._ssDatabase) answers a blank animation of the name
	public SsAnimation GetAnime(string name)
	{
		if (animeList.Count == 0) return new SsAnimation { name = name };
		return animeList.Find(a => a != null && a.name == name);
	}
}
