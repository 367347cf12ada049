// Stand-in for the engine's Joint2D: keeps values, simulates nothing.
namespace UnityEngine {
	public class Joint2D : Behaviour { }
}
