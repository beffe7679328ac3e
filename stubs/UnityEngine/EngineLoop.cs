// Stand-in for Unity's player loop, on a simulated clock: time passes only when the host runs frames.
// Not a Unity API: the host (example/, tests/) calls it to run frames and to start afresh.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public static class EngineLoop {
		public const float FRAMETIME = 0.05f;
		public static float fTime;
		internal static readonly List<MonoBehaviour> listBehaviour = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> listCoroutine = new List<Coroutine>();
		internal static readonly List<Invoked> listInvoke = new List<Invoked>();

		internal class Invoked {
			internal MonoBehaviour owner;
			internal string strMethod;
			internal float fAt;
		}

		static bool alive(MonoBehaviour mb) {
			return mb != null && mb.gameObject != null && mb.gameObject.activeInHierarchy;
		}

		internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			listCoroutine.Add(co);
			step(co);
			return co;
		}

		static void step(Coroutine co) {
			while (co.stack.Count > 0) {
				IEnumerator top = co.stack.Peek();
				if (!top.MoveNext()) {
					co.stack.Pop();
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested) {
					co.stack.Push(nested);
					continue;
				}
				co.fResumeAt = current is WaitForSeconds w ? fTime + w.fSeconds - 0.001f : fTime + FRAMETIME / 2;
				return;
			}
			co.bDone = true;
		}

		/// <summary>One frame: Start and Update of each behaviour, the Invokes and coroutines that are due.</summary>
		public static void Frame() {
			fTime += FRAMETIME;
			foreach (MonoBehaviour mb in listBehaviour.ToArray()) {
				if (!alive(mb) || !mb.enabled) {
					continue;
				}
				if (!mb.bStarted) {
					mb.bStarted = true;
					mb.callMessage("Start");
				}
				mb.callMessage("Update");
			}
			foreach (Invoked inv in listInvoke.ToArray()) {
				if (inv.fAt <= fTime && listInvoke.Remove(inv) && alive(inv.owner)) {
					inv.owner.callMessage(inv.strMethod);
				}
			}
			foreach (Coroutine co in listCoroutine.ToArray()) {
				if (!alive(co.owner)) {
					co.bDone = true;
				} else if (!co.bDone && co.fResumeAt <= fTime) {
					step(co);
				}
			}
			listCoroutine.RemoveAll(co => co.bDone);
			listBehaviour.RemoveAll(mb => mb == null);
		}

		/// <summary>Runs frames for the given seconds.</summary>
		public static void Run(float seconds) {
			float fEnd = fTime + seconds;
			while (fTime < fEnd - 0.001f && SceneManagement.SceneManager.strLoaded == null) {
				Frame();
			}
		}

		/// <summary>Runs frames until no coroutine waits for time (Invokes aside), at most maxSeconds.</summary>
		public static void Settle(float maxSeconds) {
			float fEnd = fTime + maxSeconds;
			do {
				Frame();
			} while (fTime < fEnd && SceneManagement.SceneManager.strLoaded == null && listCoroutine.Exists(co => !co.bDone));
		}

		/// <summary>Drops every object, coroutine and Invoke: a fresh start for the next scene.</summary>
		public static void Reset() {
			foreach (GameObject go in GameObject.listScene.ToArray()) {
				Object.Destroy(go);
			}
			listBehaviour.Clear();
			listCoroutine.Clear();
			listInvoke.Clear();
			SceneManagement.SceneManager.strLoaded = null;
		}
	}
}
