// Stand-ins for UnityEngine's small value and helper types the game uses.
namespace UnityEngine {
	public class YieldInstruction {
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float fSeconds;

		public WaitForSeconds(float seconds) {
			fSeconds = seconds;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z = 0f) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color(Color32 c) {
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	/// <summary>
	/// Derives from Behaviour here; in Unity, BoxCollider is a Collider.
	/// </summary>
	public class BoxCollider : Behaviour {
	}

	public class TextAsset : Object {
		public string text;
	}
}

// Namespaces the scene files name in a using line and nothing more (Stg4, Stg5, Stg13).
namespace UnityEngine.UI { public class Text { } }
namespace UnityEngine.Purchasing.Security { public class CrossPlatformValidator { } }
namespace UnityEngine.SocialPlatforms.GameCenter { public class GameCenterPlatform { } }
