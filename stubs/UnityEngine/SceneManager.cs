// Stand-in for UnityEngine.SceneManagement.SceneManager: loading a scene ends this one and hands
// its name to the host, which runs no more frames of it.
namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static string strLoaded;

		public static void LoadScene(string sceneName) {
			System.Console.WriteLine("[scene] " + sceneName);
			strLoaded = sceneName;
		}
	}
}
