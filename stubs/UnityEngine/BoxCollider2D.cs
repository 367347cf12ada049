// Stand-in for the engine's BoxCollider2D: a box around the transform, sized from the sprite when added.
namespace UnityEngine {
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
		internal override void Added() { SpriteRenderer s = GetComponent<SpriteRenderer>(); if (s != null && s.sprite != null) size = s.sprite.bounds.size; }
		public override Bounds bounds { get { Transform t = transform; return new Bounds(t.position, Vector3.AbsScale(size, t.lossyScale)); } }
	}
}
