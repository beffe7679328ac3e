// Stand-ins for Unity's audio device: a clip is a blank placeholder (the sounds are not in the
// project, so it has no length) and a source prints the name of each sound it starts.
namespace UnityEngine {
	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		bool bPlaying;

		public bool isPlaying {
			get { return bPlaying && loop; }
		}

		public void Play() {
			bPlaying = true;
			System.Console.WriteLine("[sound] " + clip.name);
		}

		public void Stop() {
			bPlaying = false;
		}
	}
}
