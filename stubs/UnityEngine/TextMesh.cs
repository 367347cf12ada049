// Stand-in for the engine's TextMesh: keeps the text, draws nothing.
namespace UnityEngine {
	public class TextMesh : Component {
		public string text;
	}
}
