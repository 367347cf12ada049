// Stand-in for the engine's Collision2D and ContactPoint2D: plain values that whoever stands for the physics fills in.
namespace UnityEngine {
	public struct ContactPoint2D {
		public Vector2 normal;
	}
	public class Collision2D {
		public GameObject gameObject;
		public ContactPoint2D[] contacts;
		public Vector2 relativeVelocity;
	}
}
