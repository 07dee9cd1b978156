// Stand-in for the Unity engine's application, time, saved settings, resources and downloads,
// with only the members the scripts call. A host may point persistentDataPath elsewhere; loading
// a level clears the scene, and the host builds the new one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine {
	public static class Application {
		public static string persistentDataPath { get; set; } = Path.GetTempPath();
		public static string loadedLevelName { get; private set; } = string.Empty;

		public static void LoadLevel (string _name) {
			Engine.Load();
			loadedLevelName = _name;
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt (string _key) {
			return ints.TryGetValue(_key, out int value) ? value : 0;
		}

		public static void SetInt (string _key, int _value) {
			ints[_key] = _value;
		}

		public static void DeleteAll () {
			ints.Clear();
		}
	}

	// Reads Resources/<path>.txt beside the built assembly as a TextAsset.
	public static class Resources {
		public static Object Load (string _path) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", _path + ".txt");
			if (!File.Exists(file)) return null;
			return new TextAsset { name = _path, text = File.ReadAllText(file) };
		}
	}

	// Reads the bytes at a file:// or http:// URL when made. The texture is not decoded: it is
	// named by its URL, and is null when the download failed.
	public class WWW {
		private static readonly HttpClient http = new HttpClient();
		private readonly string url;
		private readonly byte[] bytes;

		public WWW (string _url) {
			url = _url;
			try {
				Uri uri = new Uri(_url);
				bytes = uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : http.GetByteArrayAsync(uri).Result;
			} catch (Exception) {
				bytes = null;
			}
		}

		public Texture2D texture {
			get { return bytes == null ? null : new Texture2D { name = url }; }
		}
	}
}
