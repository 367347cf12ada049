// Stand-in for the engine's Collider2D: keeps values, detects no contacts.
namespace UnityEngine {
	public class Collider2D : Behaviour {
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		internal bool Hits(Vector3 p, int mask) {
			Bounds b = bounds;
			return enabled && ((1 << gameObject.layer) & mask) != 0 && p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y;
		}
	}
}
