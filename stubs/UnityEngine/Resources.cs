// Stand-in for the engine's Resources: loads sprites (.png size only) and texts from the folder Resources beside the build.
using System.IO;
namespace UnityEngine {
	public static class Resources {
		public static T Load<T>(string path) where T : Object {
			string f = Path.Combine(System.AppContext.BaseDirectory, "Resources", path);
			Object o = null;
			if (typeof(T) == typeof(Sprite) && File.Exists(f + ".png")) {
				byte[] b = File.ReadAllBytes(f + ".png");
				int w = BE(b, 16), h = BE(b, 20);
				Texture2D t = new Texture2D(w, h);
				t.name = Path.GetFileName(path);
				o = Sprite.Create(t, new Rect(0, 0, w, h), new Vector2(0.5f, 0.5f));
			} else if (typeof(T) == typeof(TextAsset) && File.Exists(f + ".txt")) o = new TextAsset(File.ReadAllText(f + ".txt"));
			if (o != null) o.name = Path.GetFileName(path);
			return o as T;
		}
		static int BE(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }
	}
}
