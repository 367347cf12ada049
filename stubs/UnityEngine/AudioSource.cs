// Stand-in for the engine's AudioSource: remembers whether it plays, makes no sound.
namespace UnityEngine {
	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
