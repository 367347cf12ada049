// Stand-in for the engine's MeshRenderer: keeps values, draws nothing.
namespace UnityEngine {
	public class MeshRenderer : Renderer { }
}
