// Stand-in for the engine's Physics2D and RaycastHit2D: point queries against box bounds only.
using System.Collections.Generic;
namespace UnityEngine {
	public struct RaycastHit2D {
		public Collider2D collider;
	}
	public static class Physics2D {
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask) {
			var l = new List<RaycastHit2D>();
			foreach (BoxCollider2D b in GameObject.Live<BoxCollider2D>())
				if (b.Hits(origin, layerMask)) { RaycastHit2D h = new RaycastHit2D(); h.collider = b; l.Add(h); }
			return l.ToArray();
		}
	}
}
