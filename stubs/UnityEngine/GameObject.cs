// Stand-in for the engine's GameObject: keeps values, components and activity, draws nothing.
using System;
using System.Collections.Generic;
namespace UnityEngine {
	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> comps = new List<Component>();
		bool act = true;
		/// <summary>
		/// Any string is accepted as a tag here, while Unity rejects tags not defined in its tag
		/// manager.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// Takes any int, while Unity limits layers to 0 to 31.
		/// </summary>
		public int layer;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public GameObject(string name) { this.name = name; all.Add(this); transform = AddComponent<Transform>(); }
		public bool activeSelf { get { return act; } }
		public bool activeInHierarchy { get { Transform p = transform.par; return act && (p == null || p.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { act = value; SyncTree(); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.go = this;
			comps.Add(c);
			c.Added();
			return c;
		}
		public Component GetComponent(Type type) { foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c; return null; }
		public T GetComponent<T>() where T : Component { return GetComponent(typeof(T)) as T; }
		public Component GetComponentInChildren(Type type) {
			if (!activeInHierarchy) return null;
			Component c = GetComponent(type);
			foreach (Transform k in transform.kids) if ((object)c == null) c = k.gameObject.GetComponentInChildren(type);
			return c;
		}
		public T GetComponentInChildren<T>() where T : Component { return GetComponentInChildren(typeof(T)) as T; }
		public T[] GetComponentsInChildren<T>() where T : Component { var l = new List<T>(); Gather(l); return l.ToArray(); }
		void Gather<T>(List<T> l) where T : Component {
			if (!activeInHierarchy) return;
			foreach (Component c in comps) if (c is T) l.Add((T)c);
			foreach (Transform k in transform.kids) k.gameObject.Gather(l);
		}
		public void SendMessage(string methodName, object argument = null) {
			foreach (Component c in comps.ToArray()) { MonoBehaviour m = c as MonoBehaviour; if (m != null) m.Call(methodName, argument); }
		}
		public static GameObject Find(string name) { foreach (GameObject g in all) if (g.name == name && g.activeInHierarchy) return g; return null; }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		internal static List<T> Live<T>() where T : Component {
			var l = new List<T>();
			foreach (GameObject g in all) if (g.activeInHierarchy) foreach (Component c in g.comps) if (c is T) l.Add((T)c);
			return l;
		}
		internal void SyncTree() {
			foreach (Component c in comps.ToArray()) { MonoBehaviour m = c as MonoBehaviour; if (m != null) m.Sync(); }
			foreach (Transform k in transform.kids.ToArray()) k.gameObject.SyncTree();
		}
		internal GameObject Copy(Dictionary<object, object> map) {
			GameObject n = (GameObject)MemberwiseClone();
			map[this] = n;
			n.comps = new List<Component>();
			foreach (Component c in comps) { Component k = c.Clone(); k.go = n; n.comps.Add(k); map[c] = k; }
			n.transform = (Transform)map[transform];
			n.transform.kids = new List<Transform>();
			all.Add(n);
			foreach (Transform k in transform.kids) n.transform.kids.Add(k.gameObject.Copy(map).transform);
			return n;
		}
	}
}
