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
	public int EndFrame;
	public SsImageFile[] ImageList = new SsImageFile[0];
}

public class SsAssetDatabase : ScriptableObject
{
	public List<SsAnimation> animeList = new List<SsAnimation>();

	// null when no animation has this name
	public SsAnimation GetAnime(string name)
	{
		return animeList.Find(a => a != null && a.name == name);
	}
}
