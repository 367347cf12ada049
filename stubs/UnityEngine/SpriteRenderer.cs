// Stand-in for the engine's SpriteRenderer: keeps the sprite and color, draws nothing.
namespace UnityEngine {
	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
		public override Bounds bounds {
			get {
				if (sprite == null) return base.bounds;
				Transform t = transform;
				Vector3 s = t.lossyScale;
				Bounds b = sprite.bounds;
				return new Bounds(t.position + Vector3.Scale(b.center, s), Vector3.AbsScale(b.size, s));
			}
		}
	}
}
