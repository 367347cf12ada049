// Stand-in for the engine's Behaviour: a component that can be enabled and disabled.
namespace UnityEngine {
	public class Behaviour : Component {
		bool en = true;
		public bool enabled { get { return en; } set { en = value; MonoBehaviour m = this as MonoBehaviour; if (m != null) m.Sync(); } }
	}
}
