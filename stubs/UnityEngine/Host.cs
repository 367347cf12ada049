// Stand-in for the engine's player loop: the start and the tests run frames and hand in input through it.
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine {
	public static class Host {
		public static Dictionary<string, System.Action> levels = new Dictionary<string, System.Action>();
		public static bool quit;
		internal static List<Object> doomed = new List<Object>();
		internal static string level;
		static Vector3 mouse;
		static bool press;
		static List<KeyCode> keys = new List<KeyCode>();
		static Collider2D pressed;
		public static void SetMouse(Vector3 position, bool down) { mouse = position; press = down; }
		public static void PressKey(KeyCode key) { keys.Add(key); }
		public static void Frame() {
			Input.down = press && !Input.held;
			Input.up = !press && Input.held;
			Input.held = press;
			Input.mousePosition = mouse;
			Input.keys = keys;
			keys = new List<KeyCode>();
			// Each frame lasts a fixed 0.02 s scaled by timeScale, and FixedUpdate runs exactly
			// once unless paused; Unity measures real time and runs FixedUpdate zero or more times
			// per frame.
			Time.deltaTime = 0.02f * Time.timeScale;
			var cm = new List<MonoBehaviour>();
			var ce = new List<IEnumerator>();
			foreach (MonoBehaviour m in GameObject.Live<MonoBehaviour>()) foreach (IEnumerator e in m.co) { cm.Add(m); ce.Add(e); }
			if (Time.timeScale > 0) {
				Each("FixedUpdate");
				// Bodies only move by their velocity, with no gravity, forces or collisions,
				// unlike Unity's 2D physics.
				foreach (Rigidbody2D r in GameObject.Live<Rigidbody2D>())
					if (!r.isKinematic) r.transform.position += (Vector3)(r.velocity * Time.fixedDeltaTime);
			}
			if (Input.down || Input.up) Mouse();
			Each("Update");
			for (int i = 0; i < cm.Count; i++) if (cm[i].co.Contains(ce[i]) && !ce[i].MoveNext()) cm[i].co.Remove(ce[i]);
			while (doomed.Count > 0) { Object o = doomed[0]; doomed.RemoveAt(0); Kill(o); }
			if (level != null) {
				string l = level;
				level = null;
				foreach (GameObject g in GameObject.all.ToArray()) Kill(g);
				doomed.Clear();
				Application.loadedLevelName = l;
				levels[l]();
			}
		}
		static void Each(string n) {
			foreach (MonoBehaviour m in GameObject.Live<MonoBehaviour>()) {
				if (m.on && !m.started) { m.started = true; m.Call("Start"); }
				if (m.on) m.Call(n);
			}
		}
		static void Mouse() {
			Collider2D hit = null;
			var cams = new List<Camera>();
			foreach (Camera c in GameObject.Live<Camera>()) {
				int i = 0;
				while (i < cams.Count && cams[i].depth >= c.depth) i++;
				if (c.enabled) cams.Insert(i, c);
			}
			foreach (Camera c in cams) {
				Vector3 p = c.ScreenToWorldPoint(Input.mousePosition);
				foreach (Collider2D k in GameObject.Live<Collider2D>())
					if (k.Hits(p, c.cullingMask) && (hit == null || k.transform.position.z < hit.transform.position.z)) hit = k;
				if (hit != null) break;
			}
			if (Input.down) { pressed = hit; if (hit != null) Send(hit, "OnMouseDown"); return; }
			Collider2D was = pressed;
			pressed = null;
			if (was == null) return;
			Send(was, "OnMouseUp");
			if (was == hit) Send(was, "OnMouseUpAsButton");
		}
		static void Send(Collider2D k, string n) {
			foreach (Component c in k.gameObject.comps.ToArray()) { MonoBehaviour m = c as MonoBehaviour; if (m != null && m.enabled) m.Call(n); }
		}
		static void Kill(Object o) {
			if (o == null) return;
			GameObject g = o as GameObject;
			Component c = o as Component;
			if (g != null) {
				End(g);
				Drop(g);
				Transform p = g.transform.par;
				if (p != null) p.kids.Remove(g.transform);
			} else if (c != null) { EndOne(c); c.gameObject.comps.Remove(c); }
			o.dead = true;
		}
		static void End(GameObject g) {
			foreach (Component c in g.comps.ToArray()) EndOne(c);
			foreach (Transform t in g.transform.kids.ToArray()) End(t.gameObject);
		}
		static void EndOne(Component c) {
			MonoBehaviour m = c as MonoBehaviour;
			if (m == null || !m.awoken || m.dead) return;
			m.co.Clear();
			if (m.on) { m.on = false; m.Call("OnDisable"); }
			m.Call("OnDestroy");
		}
		static void Drop(GameObject g) {
			GameObject.all.Remove(g);
			g.dead = true;
			foreach (Component c in g.comps) c.dead = true;
			foreach (Transform t in g.transform.kids) Drop(t.gameObject);
		}
	}
}
