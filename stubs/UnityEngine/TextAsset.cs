// Stand-in for the engine's TextAsset: the text of a file.
namespace UnityEngine {
	public class TextAsset : Object {
		public string text { get; private set; }
		internal TextAsset(string text) { this.text = text; }
	}
}
