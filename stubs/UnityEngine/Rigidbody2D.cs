// Stand-in for the engine's Rigidbody2D: velocity and force only, no gravity or collisions.
namespace UnityEngine {
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public bool isKinematic;
		public float gravityScale = 1;
		public void AddForce(Vector2 force) { if (!isKinematic) velocity += force * Time.fixedDeltaTime; }
	}
}
