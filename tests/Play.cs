// Plays a scene the way the example does, on a fresh prefs file, and keeps what it printed.
using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play {
	/// <summary>Opens the scene on the prefs given (key, value, ...), runs the commands (several to a string, with ';'
	/// between them), returns the printed lines.</summary>
	public static string Scene(string strScene, string[] strArrCommand, params string[] strArrPrefs) {
		// A new file name on every call, so each scene starts from the prefs given here.
		string strPrefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		// This variable and Console.Out are process-wide, which is why the tests run one at a
		// time.
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", strPrefs);
		for (int i = 0; i + 1 < strArrPrefs.Length; i += 2) {
			UnityEngine.PlayerPrefs.SetString(strArrPrefs[i], strArrPrefs[i + 1]);
		}
		TextWriter twOut = Console.Out;
		StringWriter sw = new StringWriter();
		Console.SetOut(sw);
		try {
			ScenePlayer.Open(strScene);
			// Stop once a scene is loaded: the host runs no more frames of it.
			foreach (string strCommand in strArrCommand.SelectMany(s => s.Split(';'))) {
				if (ScenePlayer.Loaded != null) {
					break;
				}
				ScenePlayer.Command(strCommand);
			}
		} finally {
			Console.SetOut(twOut);
		}
		return sw.ToString().Replace("\r", "");
	}

	public static string[] Commands(params string[] strArrCommand) {
		return strArrCommand;
	}

	/// <summary>The same command n times.</summary>
	public static string[] Times(int n, string strCommand) {
		string[] strArr = new string[n];
		Array.Fill(strArr, strCommand);
		return strArr;
	}

	public static string Pref(string strKey) {
		return UnityEngine.PlayerPrefs.GetString(strKey);
	}
}
