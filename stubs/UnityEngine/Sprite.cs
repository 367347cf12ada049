// Stand-in for the engine's Sprite: a rect of a texture at 100 pixels a unit, with local bounds.
namespace UnityEngine {
	public class Sprite : Object {
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Bounds bounds { get; private set; }
		Sprite() { }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			Sprite s = new Sprite();
			s.texture = texture;
			s.rect = rect;
			Vector3 z = new Vector3(rect.width / 100, rect.height / 100, 0);
			s.bounds = new Bounds(new Vector3((0.5f - pivot.x) * z.x, (0.5f - pivot.y) * z.y, 0), z);
			return s;
		}
	}
}
