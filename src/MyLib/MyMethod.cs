/*
 * Wires buttons to the scene script and acts on every object with a tag. Calls reach the StgBase
 * on the object named after the target through sendTarget. It starts the method as a coroutine
 * when it returns IEnumerator and sends it as a message otherwise.
 */
using UnityEngine;
using System.Collections;
using System.Reflection;

namespace MyLib.MyDT {
	public enum EnumBtnTarget {
		SceneManager,
	}
}

namespace MyLib {
	public static class MyMethod {
		/// <summary>goのクリックで、対象の strFunc(strArrArgs) を呼ぶ（bAddなら前の処理に足す）</summary>
		public static void setBm(ref GameObject go, string strFunc, MyDT.EnumBtnTarget eTarget, string[] strArrArgs, bool bAdd = false) {
			// The delegate keeps strFunc and strArrArgs, so every click sends the values given
			// here; with bAdd the earlier handlers still run first.
			UIEventListener.VoidDelegate d = delegate { sendTarget(eTarget, strFunc, strArrArgs); };
			UIEventListener listener = UIEventListener.Get(go);
			listener.onClick = bAdd ? listener.onClick + d : d;
		}

		/// <summary>対象へメッセージを送る。IEnumeratorならコルーチンで始める</summary>
		public static void sendTarget(MyDT.EnumBtnTarget eTarget, string strFunc, string[] strArrArgs) {
			StgBase stg = GameObject.Find(eTarget.ToString()).GetComponent<StgBase>();
			MethodInfo mi = null;
			// Climbs from the script's type through its base types, preferring at each level a
			// method taking string[] over one taking nothing.
			for (System.Type t = stg.GetType(); mi == null && t != null; t = t.BaseType) {
				mi = t.GetMethod(strFunc, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, new[] { typeof(string[]) }, null)
					?? t.GetMethod(strFunc, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
			}
			if (mi != null && mi.ReturnType == typeof(IEnumerator)) {
				stg.StartCoroutine(strFunc, strArrArgs);
			} else {
				stg.gameObject.SendMessage(strFunc, strArrArgs);
			}
		}

		public static void setDestroyTag(string strTag) {
			foreach (GameObject go in GameObject.FindGameObjectsWithTag(strTag)) {
				Object.Destroy(go);
			}
		}

		public static void setTweenPTag(string strTag) {
			foreach (GameObject go in GameObject.FindGameObjectsWithTag(strTag)) {
				// Resetting first makes the tween replay from its start.
				go.GetComponent<TweenPosition>().ResetToBeginning();
				go.GetComponent<TweenPosition>().enabled = true;
			}
		}

		public static void stopTweenPTag(string strTag) {
			foreach (GameObject go in GameObject.FindGameObjectsWithTag(strTag)) {
				go.GetComponent<TweenPosition>().enabled = false;
			}
		}
	}
}
