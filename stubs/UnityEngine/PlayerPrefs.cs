// A stand-in for the Unity engine: PlayerPrefs kept in a plain key=value text file.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live in a text file in the working directory, unlike Unity, which keeps them in a
		/// platform store such as the registry.
		/// </summary>
		public const string file = "PlayerPrefs.txt";
		static SortedDictionary<string, string> data;

		// Read from the file on first use.
		public static SortedDictionary<string, string> all
		{
			get
			{
				if (data != null) return data;
				data = new SortedDictionary<string, string>();
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
					{
						int i = line.IndexOf('=');
						if (i > 0) data[line.Substring(0, i)] = line.Substring(i + 1);
					}
				return data;
			}
		}

		// A missing key reads 0.
		public static int GetInt(string key)
		{
			int v;
			all.TryGetValue(key, out string s);
			return int.TryParse(s, out v) ? v : 0;
		}

		public static float GetFloat(string key)
		{
			float v;
			all.TryGetValue(key, out string s);
			return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0;
		}

		public static void SetInt(string key, int value) { all[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { all[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void DeleteAll() { all.Clear(); }

		public static void Save()
		{
			var lines = new List<string>();
			foreach (var pair in all) lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(file, lines);
		}
	}
}
