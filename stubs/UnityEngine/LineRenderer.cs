// Stand-in for the engine's LineRenderer: keeps the points, colors and widths, draws nothing.
namespace UnityEngine {
	public class LineRenderer : Renderer {
		public bool useWorldSpace = true;
		public Color startColor = Color.white, endColor = Color.white;
		public float startWidth = 1, endWidth = 1;
		public Vector3[] positions = new Vector3[2];
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}
}
