// Stand-in for UnityEngine.Object: names, Destroy, Instantiate, and Unity's equality,
// under which a destroyed object compares equal to null.
namespace UnityEngine {
	public class Object {
		public string name = string.Empty;
		internal bool bDestroyed;

		/// <summary>
		/// This stub destroys at once, unlike Unity, which waits until the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj == null) {
				return;
			}
			if (obj is GameObject go) {
				go.destroy();
			} else if (obj is Component c) {
				c.gameObject.removeComponent(c);
			}
			obj.bDestroyed = true;
		}

		/// <summary>
		/// Anything but a GameObject comes back uncloned, unlike Unity, which copies it.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object {
			if (original is GameObject go) {
				return (T)(Object)go.copy(null);
			}
			return original;
		}

		public static bool operator ==(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.bDestroyed;
			bool bNull = ReferenceEquals(b, null) || b.bDestroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object obj) {
			return obj != null;
		}

		public override bool Equals(object other) {
			return other is Object o && this == o;
		}

		public override int GetHashCode() {
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString() {
			return name;
		}
	}
}
