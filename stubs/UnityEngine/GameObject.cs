// Stand-in for UnityEngine.GameObject. Objects made with new GameObject behave as in Unity.
// A placeholder (a prefab from Resources that is not in the project, and every child of one)
// hands out a missing child or a missing component on first lookup, since the prefab is not written.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal static readonly List<GameObject> listScene = new List<GameObject>();

		internal readonly List<Component> listComponent = new List<Component>();
		internal bool bPlaceholder;
		internal string strPrefabPath;
		bool bActive = true;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) : this(name, true) {
		}

		internal GameObject(string name, bool bInScene) {
			this.name = name;
			transform = new Transform();
			transform.attach(this);
			listComponent.Add(transform);
			if (bInScene) {
				listScene.Add(this);
			}
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return bActive; }
		}

		public bool activeInHierarchy {
			get { return bActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// This stub only sets the flag, unlike Unity, which also calls OnEnable or OnDisable on
		/// the object's behaviours.
		/// </summary>
		public void SetActive(bool value) {
			bActive = value;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in listComponent) {
				if (c is T t) {
					return t;
				}
			}
			if (bPlaceholder && !typeof(T).IsAbstract) {
				return (T)AddComponent(typeof(T));
			}
			return null;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// This stub calls Awake at once even on an inactive object, unlike Unity, which waits
		/// until the object is activated.
		/// </summary>
		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.attach(this);
			listComponent.Add(c);
			if (c is MonoBehaviour mb) {
				mb.awake();
			}
			return c;
		}

		internal void removeComponent(Component c) {
			listComponent.Remove(c);
			c.bDestroyed = true;
		}

		/// <summary>
		/// A message that nothing receives is silently dropped here, unlike Unity, which logs an
		/// error by default.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (Component c in listComponent.ToArray()) {
				if (!(c is MonoBehaviour)) {
					continue;
				}
				MethodInfo mi = MonoBehaviour.findMethod(c.GetType(), methodName, value);
				if (mi != null) {
					mi.Invoke(c, MonoBehaviour.arguments(mi, value));
				}
			}
		}

		/// <summary>
		/// This stub compares whole names only, unlike Unity, which also accepts a path with
		/// slashes.
		/// </summary>
		public static GameObject Find(string name) {
			foreach (GameObject go in listScene) {
				if (go.name == name && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return listScene.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}

		/// <summary>
		/// The clone gets no components but its Transform and no children, unlike Unity, which
		/// copies the whole hierarchy.
		/// </summary>
		internal GameObject copy(Transform parent) {
			if (strPrefabPath != null) {
				System.Console.WriteLine("[show] " + strPrefabPath);
			}
			GameObject go = new GameObject(name + "(Clone)");
			go.bPlaceholder = bPlaceholder;
			go.tag = tag;
			go.transform.SetParent(parent);
			return go;
		}

		internal void destroy() {
			foreach (Transform child in transform.listChild.ToArray()) {
				child.gameObject.destroy();
				child.gameObject.bDestroyed = true;
			}
			transform.SetParent(null);
			foreach (Component c in listComponent) {
				c.bDestroyed = true;
			}
			listScene.Remove(this);
		}
	}
}
