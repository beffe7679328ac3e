// Stand-in for UnityEngine.Resources. A TextAsset is read from the Resources folder beside the program
// (the game's src/Resources, copied there by the build). The prefabs, art and sounds are not in the project:
// such a load gives a blank placeholder named after the path.
using System.IO;

namespace UnityEngine {
	public static class Resources {
		public static T Load<T>(string path) where T : Object {
			string strName = Path.GetFileName(path);
			if (typeof(T) == typeof(TextAsset)) {
				foreach (string strExt in new[] { ".csv", ".txt", ".bytes" }) {
					string strFile = Path.Combine(System.AppContext.BaseDirectory, "Resources", path + strExt);
					if (File.Exists(strFile)) {
						return (T)(Object)new TextAsset { name = strName, text = File.ReadAllText(strFile) };
					}
				}
				return null;
			}
			// A missing prefab still gives a placeholder here, where Unity returns null.
			if (typeof(T) == typeof(GameObject)) {
				GameObject go = new GameObject(strName, false);
				go.bPlaceholder = true;
				go.strPrefabPath = path;
				return (T)(Object)go;
			}
			if (typeof(T) == typeof(AudioClip)) {
				return (T)(Object)new AudioClip { name = strName };
			}
			return null;
		}
	}
}
