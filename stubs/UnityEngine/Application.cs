// Stand-in for UnityEngine.Application: opening a URL (the store page) prints it; no browser here.
namespace UnityEngine {
	public static class Application {
		public static void OpenURL(string url) {
			System.Console.WriteLine("[open] " + url);
		}
	}
}
