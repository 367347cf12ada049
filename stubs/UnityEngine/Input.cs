// Stand-in for the engine's Input: the mouse and keys that the Host hands in.
using System.Collections.Generic;
namespace UnityEngine {
	public static class Input {
		internal static bool held, down, up;
		internal static List<KeyCode> keys = new List<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	}
}
