// Stand-in for the engine's LayerMask: each new layer name gets the next number from 8 up.
using System.Collections.Generic;
namespace UnityEngine {
	public struct LayerMask {
		static Dictionary<string, int> d = new Dictionary<string, int>();
		public static int NameToLayer(string layerName) { int v; if (!d.TryGetValue(layerName, out v)) d[layerName] = v = 8 + d.Count; return v; }
	}
}
