// Stand-in for UnityEngine.Resources: Load reads Assets/Resources/<path>.<ext> beside the build: prefab
// files become GameObject templates, images, sounds and materials blank placeholders, text files TextAssets.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public byte[] bytes { get; internal set; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static readonly string[] extensions = { ".prefab", ".png", ".jpg", ".wav", ".ogg", ".mp3", ".mat", ".txt", ".xml", ".bytes" };

		internal static void Clear() { cache.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string root = Path.Combine(Application.dataPath, "Resources");
			foreach (string ext in extensions)
			{
				string file = Path.Combine(root, path + ext);
				if (!File.Exists(file)) continue;
				string key = file + "|" + systemTypeInstance.Name;
				Object asset;
				if (!cache.TryGetValue(key, out asset))
				{
					asset = Read(file, ext, systemTypeInstance);
					if (asset == null) continue;
					asset.name = Path.GetFileNameWithoutExtension(file);
					cache[key] = asset;
				}
				if (systemTypeInstance.IsInstanceOfType(asset)) return asset;
			}
			return null;
		}

		static Object Read(string file, string ext, Type type)
		{
			switch (ext)
			{
				case ".prefab":
					GameObject template = PrefabFile.Load(file);
					if (typeof(Component).IsAssignableFrom(type)) return template.GetComponent(type);
					return template;
				case ".png":
				case ".jpg":
					Texture2D tex = new Texture2D(2, 2);
					tex.LoadImage(File.ReadAllBytes(file));
					return tex;
				case ".wav":
				case ".ogg":
				case ".mp3":
					return new AudioClip();
				case ".mat":
					return new Material(Shader.Find("Diffuse"));
				default:
					return new TextAsset { text = File.ReadAllText(file), bytes = File.ReadAllBytes(file) };
			}
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}
}
