// Stand-in for UnityEngine.Transform: the parent and the direct children of an object.
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		internal readonly List<Transform> listChild = new List<Transform>();
		Transform trParent;
		public Vector3 localPosition;

		public Transform parent {
			get { return trParent; }
		}

		public void SetParent(Transform newParent) {
			if (trParent != null) {
				trParent.listChild.Remove(this);
			}
			trParent = newParent;
			if (newParent != null) {
				newParent.listChild.Add(this);
			}
		}

		/// <summary>
		/// This stub matches direct child names only, unlike Unity, which also takes
		/// slash-separated paths.
		/// </summary>
		public Transform Find(string childName) {
			foreach (Transform child in listChild) {
				if (child.gameObject.name == childName) {
					return child;
				}
			}
			if (!gameObject.bPlaceholder) {
				return null;
			}
			GameObject go = new GameObject(childName);
			go.bPlaceholder = true;
			go.transform.SetParent(this);
			return go.transform;
		}

		public Transform FindChild(string childName) {
			return Find(childName);
		}
	}
}
