// Stand-in of the Unity engine: Resources.Load from the configured Resources folder, TextAsset, ScriptableObject, AssetBundle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		[NonSerialized] byte[] data = new byte[0];
		public TextAsset() { }
		internal TextAsset(string name, byte[] data) { this.name = name; this.data = data; }
		public string text { get { return new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF'); } }
		public byte[] bytes { get { return data; } }
		public override string ToString() { return text; }
	}

	public class ScriptableObject : Object { }

	public static class Resources
	{
		static readonly string[] textExtensions = { ".txt", ".json", ".csv", ".xml", ".bytes", ".html", ".htm", ".yaml", ".yml", ".tsv" };

		static string FindFile(string path)
		{
			var baseName = Path.Combine(EngineHost.ResourcesPath, path.Replace('\\', '/'));
			var dir = Path.GetDirectoryName(baseName);
			if (!Directory.Exists(dir)) return null;
			var file = Path.GetFileName(baseName);
			return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == file && !f.EndsWith(".meta"));
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		// text files give a TextAsset; a GameObject that is not there gives null, but a blank prefab
		// (Placeholder.Prefab) where the game's code hands it straight to Instantiate; textures, sounds,
		// materials... give blank ones
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			var file = FindFile(path);
			var name = Path.GetFileName(path);
			if (file != null && (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(TextAsset)) && textExtensions.Contains(Path.GetExtension(file).ToLowerInvariant()))
				return new TextAsset(name, File.ReadAllBytes(file));
			if (file != null && systemTypeInstance == typeof(Object))
				systemTypeInstance = TypeOfFile(file) ?? systemTypeInstance;
			if (file == null && systemTypeInstance == typeof(Object) && Placeholder.IsSound(path))
				return Placeholder.Sound(path);
			if (file == null && (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject)) && Placeholder.InstantiatedAtOnce(path))
				return Placeholder.Prefab(name);
			if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(TextAsset)
				|| typeof(Component).IsAssignableFrom(systemTypeInstance) || systemTypeInstance == typeof(GameObject)
				|| systemTypeInstance.IsAbstract)
				return null;
			// an image asked for as a Texture loads as the Texture2D it is
			if (systemTypeInstance == typeof(Texture)) systemTypeInstance = typeof(Texture2D);
			var blank = (Object)Activator.CreateInstance(systemTypeInstance, true);
			blank.name = name;
			return blank;
		}
		static Type TypeOfFile(string file)
		{
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".png": case ".jpg": case ".jpeg": case ".tga": case ".psd": return typeof(Texture2D);
				case ".wav": case ".mp3": case ".ogg": return typeof(AudioClip);
				case ".mat": return typeof(Material);
				case ".shader": return typeof(Shader);
				default: return null;
			}
		}
		public static Object LoadAssetAtPath(string assetPath, Type type) { return null; }
		public static void UnloadAsset(Object assetToUnload) { }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
	}

	// asset bundles: nothing is packed here, so a bundle holds no assets, but a text of the bundle's folder that
	// stands under Resources/ (FOLDER/NAME, as the game's loader asks Resources without bundles) is that text,
	// a sound bundle (Placeholder.IsSound) answers its sound as a blank clip, and a bundle of the game's downloads
	// that is not here (read as a blank one) its prefab as a blank one
	public class AssetBundle : Object
	{
		internal bool sound, prefab;
		internal string folder;
		public Object mainAsset { get { return null; } }
		public Object Load(string name) { return Resources.Load(Path.Combine(folder ?? "", name), typeof(TextAsset)) ?? (sound ? Placeholder.Sound(name) : prefab ? Placeholder.Prefab(name) : null); }
		public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest { isDone = true, progress = 1f }; }
		public Object[] LoadAll() { return new Object[0]; }
		public Object[] LoadAll(Type type) { return new Object[0]; }
		public bool Contains(string name) { return false; }
		public void Unload(bool unloadAllLoadedObjects) { }
		public static AssetBundle CreateFromFile(string path) { return File.Exists(path) ? new AssetBundle() : null; }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }
	}
}
