// Stand-in for the engine's Renderer: keeps values, draws nothing.
namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		public Material material;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
}
