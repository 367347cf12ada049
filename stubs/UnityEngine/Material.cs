// Stand-in for the engine's Material: an empty handle.
namespace UnityEngine {
	public class Material : Object { }
}
