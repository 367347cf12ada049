// Stand-in for the engine's Time: every frame is 0.02 s of game time times timeScale.
namespace UnityEngine {
	public static class Time {
		public static float timeScale = 1, fixedDeltaTime = 0.02f;
		static float dt = 0.02f;
		public static float deltaTime { get { return dt; } internal set { dt = value; } }
	}
}
