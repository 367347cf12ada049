// Stand-in for the engine's Object: a name, cloning, deferred destruction and null-equality once destroyed.
using System;
using System.Collections.Generic;
using System.Reflection;
namespace UnityEngine {
	public class Object {
		internal bool dead;
		string nm = "";
		public virtual string name { get { return nm; } set { nm = value; } }
		public static bool operator ==(Object a, Object b) {
			bool x = (object)a == null || a.dead, y = (object)b == null || b.dead;
			return x || y ? x && y : (object)a == (object)b;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return this == o as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public static void Destroy(Object o) { if (o != null) Host.doomed.Add(o); }
		public static Object Instantiate(Object original) { return Make(original, null); }
		/// <summary>
		/// The rotation argument is ignored here, unlike Unity, which applies it to the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Make(original, position); }
		static Object Make(Object o, Vector3? p) {
			// Only GameObjects can be cloned here, since any other original fails this cast; Unity
			// can also clone a component.
			GameObject g = (GameObject)o;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject n = g.Copy(map);
			foreach (object v in map.Values) if (v is Component) Fix(v, map);
			n.transform.par = null;
			n.name = g.name + "(Clone)";
			if (p != null) n.transform.localPosition = p.Value;
			n.SyncTree();
			return n;
		}
		static void Fix(object k, Dictionary<object, object> map) {
			object r;
			for (Type t = k.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.FieldType.IsValueType) continue;
					object v = f.GetValue(k);
					Array a = v as Array;
					if (a != null) {
						a = (Array)a.Clone();
						f.SetValue(k, a);
						for (int i = 0; i < a.Length; i++) { object e = a.GetValue(i); if (e != null && map.TryGetValue(e, out r)) a.SetValue(r, i); }
					} else if (v != null && map.TryGetValue(v, out r)) f.SetValue(k, r);
				}
		}
		public static Object[] FindObjectsOfType(Type type) {
			var l = new List<Object>();
			foreach (GameObject g in GameObject.all)
				if (g.activeInHierarchy) {
					if (type.IsInstanceOfType(g)) l.Add(g);
					foreach (Component c in g.comps) if (type.IsInstanceOfType(c)) l.Add(c);
				}
			Object[] a = (Object[])Array.CreateInstance(type, l.Count);
			l.CopyTo(a);
			return a;
		}
	}
}
