// Does Unity's part for one scene: puts the scene's StgBase on an object named SceneManager,
// runs frames on the simulated clock, and carries out the player's typed commands.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class ScenePlayer {
	/// <summary>The longest a scene may run by itself between two commands, in simulated seconds.</summary>
	const float SETTLE = 600f;

	/// <summary>Opens the scene and runs it up to where it waits for the player.</summary>
	public static void Open(string strScene) {
		EngineLoop.Reset();
		// strScene must be the full name of a StgBase subclass in the game's assembly; any other
		// name, or a type that is not a scene, throws.
		Type type = typeof(StgBase).Assembly.GetType(strScene);
		if (type == null || !type.IsSubclassOf(typeof(StgBase))) {
			throw new ArgumentException("no scene script named " + strScene);
		}
		// The name matters: sendTarget finds the scene by the name SceneManager.
		new GameObject("SceneManager").AddComponent(type);
		settle();
	}

	/// <summary>The scene that was loaded, or null while this one runs.</summary>
	public static string Loaded {
		get { return SceneManager.strLoaded; }
	}

	/// <summary>Carries out one command: tap, click &lt;name&gt;, send &lt;method&gt; [arg ...], wait &lt;seconds&gt;.</summary>
	public static void Command(string strLine) {
		string[] strArrWord = strLine.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (strArrWord.Length == 0) {
			return;
		}
		switch (strArrWord[0]) {
		case "tap":
			click("Tap");
			break;
		case "click":
			// Rejoined with single spaces, so a name that holds spaces still matches.
			click(string.Join(" ", strArrWord.Skip(1)));
			break;
		case "send" when strArrWord.Length > 1:
			if (!blocked()) {
				MyLib.MyMethod.sendTarget(MyLib.MyDT.EnumBtnTarget.SceneManager, strArrWord[1], strArrWord.Skip(2).ToArray());
			}
			break;
		// Invariant culture: "wait 1.5" is 1.5 seconds on any locale; a number that does not parse
		// falls to the usage line.
		case "wait" when strArrWord.Length > 1 && float.TryParse(strArrWord[1], System.Globalization.CultureInfo.InvariantCulture, out float fSeconds):
			EngineLoop.Run(fSeconds);
			break;
		default:
			Console.WriteLine("[?] tap | click <name> | send <method> [arg ...] | wait <seconds>");
			// No settle here: an unknown command runs no frames.
			return;
		}
		settle();
	}

	/// <summary>The full-screen blocker of the game takes every tap while it is shown.</summary>
	static bool blocked() {
		if (GameObject.Find("AllNotActive") != null) {
			Console.WriteLine("[blocked]");
			return true;
		}
		return false;
	}

	static void click(string strName) {
		GameObject go = GameObject.Find(strName);
		if (go == null) {
			Console.WriteLine("[?] nothing to tap named " + strName);
		} else if (!blocked()) {
			UIEventListener.Get(go).Click();
		}
	}

	static void settle() {
		EngineLoop.Settle(SETTLE);
		if (Loaded != null) {
			Console.WriteLine("[end] " + Loaded + (Loaded == "Load" ? " -> " + AppManager.instance.strLoadScene : string.Empty) + ": no script here, the run ends");
		}
	}
}
