// Stand-in for UnityEngine.PlayerPrefs, kept in a file so that what one scene saves is there
// when the next scene is run, as on a phone. The file is PLAYERPREFS_PATH, or PlayerPrefs.txt
// in the working folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class PlayerPrefs {
		static string path {
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "PlayerPrefs.txt"; }
		}

		static Dictionary<string, string> load() {
			Dictionary<string, string> dic = new Dictionary<string, string>();
			if (File.Exists(path)) {
				foreach (string line in File.ReadAllLines(path)) {
					int i = line.IndexOf('\t');
					if (i > 0) {
						dic[line.Substring(0, i)] = line.Substring(i + 1);
					}
				}
			}
			return dic;
		}

		static void set(string key, string value) {
			Dictionary<string, string> dic = load();
			dic[key] = value;
			File.WriteAllLines(path, dic.Select(kv => kv.Key + "\t" + kv.Value));
		}

		public static bool HasKey(string key) {
			return load().ContainsKey(key);
		}

		public static string GetString(string key, string defaultValue = "") {
			return load().TryGetValue(key, out string value) ? value : defaultValue;
		}

		public static void SetString(string key, string value) {
			set(key, value);
		}

		public static int GetInt(string key, int defaultValue = 0) {
			return int.TryParse(GetString(key), out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			set(key, value.ToString());
		}
	}
}
