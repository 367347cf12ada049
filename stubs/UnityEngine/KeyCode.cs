// Stand-in for the engine's KeyCode: the few keys the host can press.
namespace UnityEngine {
	public enum KeyCode { None = 0, Escape = 27 }
}
