// Stand-ins for UnityEngine.Component and UnityEngine.Behaviour.
namespace UnityEngine {
	public class Component : Object {
		GameObject goOwner;

		internal virtual void attach(GameObject go) {
			goOwner = go;
			// Copied once here; in Unity a component's name always follows its GameObject's.
			name = go.name;
		}

		public GameObject gameObject {
			get { return goOwner; }
		}

		public Transform transform {
			get { return goOwner.transform; }
		}

		public string tag {
			get { return goOwner.tag; }
			set { goOwner.tag = value; }
		}

		public T GetComponent<T>() where T : Component {
			return goOwner.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}
}
