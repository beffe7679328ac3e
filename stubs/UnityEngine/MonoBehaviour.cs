// Stand-in for UnityEngine.MonoBehaviour: coroutines (by name, by name with one argument,
// by IEnumerator), Invoke / IsInvoking / CancelInvoke, and Awake / Start / Update as Unity calls them.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal bool bStarted;

		/// <summary>The method of that name, of any access, that takes no argument or one that fits value.</summary>
		internal static MethodInfo findMethod(Type type, string methodName, object value = null) {
			for (Type t = type; t != null; t = t.BaseType) {
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					ParameterInfo[] pi = mi.GetParameters();
					if (mi.Name == methodName && (pi.Length == 0 || (pi.Length == 1 || pi[1].IsOptional) && (value == null || pi[0].ParameterType.IsInstanceOfType(value)))) {
						return mi;
					}
				}
			}
			return null;
		}

		internal static object[] arguments(MethodInfo mi, object value) {
			ParameterInfo[] pi = mi.GetParameters();
			object[] args = new object[pi.Length];
			for (int i = 0; i < pi.Length; i++) {
				args[i] = i == 0 ? value : pi[i].DefaultValue;
			}
			return args;
		}

		/// <summary>
		/// Only a method with no parameters runs, and its return value is dropped, so an
		/// IEnumerator Start never steps here, unlike in Unity, which runs it as a coroutine.
		/// </summary>
		internal void callMessage(string methodName) {
			MethodInfo mi = findMethod(GetType(), methodName);
			if (mi != null && mi.GetParameters().Length == 0) {
				mi.Invoke(this, null);
			}
		}

		internal void awake() {
			EngineLoop.listBehaviour.Add(this);
			callMessage("Awake");
		}

		public Coroutine StartCoroutine(IEnumerator routine) {
			return EngineLoop.startCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName) {
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value) {
			MethodInfo mi = findMethod(GetType(), methodName, value);
			if (mi == null) {
				throw new MissingMethodException(GetType().Name, methodName);
			}
			return StartCoroutine((IEnumerator)mi.Invoke(this, arguments(mi, value)));
		}

		public void Invoke(string methodName, float time) {
			EngineLoop.listInvoke.Add(new EngineLoop.Invoked { owner = this, strMethod = methodName, fAt = EngineLoop.fTime + time });
		}

		public bool IsInvoking(string methodName) {
			return EngineLoop.listInvoke.Exists(i => i.owner == this && i.strMethod == methodName);
		}

		public void CancelInvoke() {
			EngineLoop.listInvoke.RemoveAll(i => i.owner == this);
		}
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal readonly System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
		internal float fResumeAt;
		internal bool bDone;
	}
}
