// Stand-in for the engine's Quaternion: rotation is not modelled, only identity exists.
namespace UnityEngine {
	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity { get { Quaternion q = new Quaternion(); q.w = 1; return q; } }
	}
}
