// Stand-in for the engine's Screen: a size in pixels, 800 x 480 unless set.
namespace UnityEngine {
	public static class Screen {
		static int w = 800, h = 480;
		public static int width { get { return w; } }
		public static int height { get { return h; } }
		public static void SetResolution(int width, int height, bool fullscreen) { w = width; h = height; }
	}
}
