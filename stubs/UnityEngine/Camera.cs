// Stand-in for the engine's Camera: orthographic maths over a pixel rect, renders nothing.
namespace UnityEngine {
	public class Camera : Behaviour {
		public float orthographicSize = 5, depth;
		public int cullingMask = -1;
		float asp;
		Rect pr;
		bool hasPr;
		public float aspect { get { return asp != 0 ? asp : (float)Screen.width / Screen.height; } set { asp = value; } }
		public Rect pixelRect { get { return hasPr ? pr : new Rect(0, 0, Screen.width, Screen.height); } set { pr = value; hasPr = true; } }
		public static Camera main {
			get { foreach (Camera c in GameObject.Live<Camera>()) if (c.enabled && c.gameObject.tag == "MainCamera") return c; return null; }
		}
		/// <summary>
		/// Ignores the camera's rotation and always maps orthographically; Unity's camera also
		/// applies rotation and perspective.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			Rect r = pixelRect;
			float h = orthographicSize, w = h * aspect;
			return new Vector3(c.x - w + (p.x - r.x) / r.width * 2 * w, c.y - h + (p.y - r.y) / r.height * 2 * h, c.z + p.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 p) {
			Vector3 c = transform.position;
			float h = orthographicSize, w = h * aspect;
			return new Vector3((p.x - c.x + w) / (2 * w), (p.y - c.y + h) / (2 * h), p.z - c.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 v = WorldToViewportPoint(p);
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}
	}
}
