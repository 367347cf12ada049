// Stand-in for the engine's KeyCode: the few keys the host can press.
namespace UnityEngine {
	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Menu = 319 }
}
