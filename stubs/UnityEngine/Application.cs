// Stand-in for the engine's Application: level loading through Host.levels, and quitting.
namespace UnityEngine {
	public static class Application {
		static string lv = "";
		public static string loadedLevelName { get { return lv; } internal set { lv = value; } }
		public static void Quit() { Host.quit = true; }
		public static void LoadLevel(string name) {
			if (Host.levels.ContainsKey(name)) Host.level = name;
			else Debug.Log("Level '" + name + "' can't be loaded.");
		}
	}
}
