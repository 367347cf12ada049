// Stand-in for the engine's MonoBehaviour: runs the script's messages by name and its coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		static Dictionary<Type, Dictionary<string, MethodInfo>> cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		internal bool awoken, started, on;
		internal List<IEnumerator> co = new List<IEnumerator>();
		/// <summary>
		/// Here StartCoroutine returns nothing and silently drops the routine on an inactive
		/// object; Unity returns a Coroutine and logs an error.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { if (gameObject.activeInHierarchy && routine.MoveNext()) co.Add(routine); }
		public void StopAllCoroutines() { co.Clear(); }
		internal override Component Clone() {
			MonoBehaviour m = (MonoBehaviour)base.Clone();
			m.awoken = m.started = m.on = false;
			m.co = new List<IEnumerator>();
			return m;
		}
		internal override void Added() { Sync(); }
		internal void Sync() {
			bool a = gameObject.activeInHierarchy;
			if (a && !awoken) { awoken = true; Call("Awake"); }
			if (!a) co.Clear();
			bool w = awoken && a && enabled && !dead;
			if (w != on) { on = w; Call(w ? "OnEnable" : "OnDisable"); }
		}
		internal void Call(string n, object arg = null) {
			Type t = GetType();
			Dictionary<string, MethodInfo> d;
			MethodInfo m = null;
			if (!cache.TryGetValue(t, out d)) cache[t] = d = new Dictionary<string, MethodInfo>();
			if (!d.TryGetValue(n, out m)) {
				for (Type b = t; m == null && b != typeof(MonoBehaviour); b = b.BaseType)
					foreach (MethodInfo x in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (x.Name == n) { m = x; break; }
				d[n] = m;
			}
			if (m != null) m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length > 0 ? new object[] { arg } : null, null);
		}
	}
}
