// Stand-in for the engine's Transform: position and scale in a parent chain, no rotation.
using System.Collections.Generic;
namespace UnityEngine {
	public class Transform : Component {
		internal Transform par;
		internal List<Transform> kids = new List<Transform>();
		public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
		public Transform parent {
			get { return par; }
			// Setting parent here keeps localPosition, so the world position moves; Unity's parent
			// setter keeps the world position instead.
			set { if (par != null) par.kids.Remove(this); par = value; if (value != null) value.kids.Add(this); gameObject.SyncTree(); }
		}
		public int childCount { get { return kids.Count; } }
		public Transform GetChild(int index) { return kids[index]; }
		public Transform Find(string name) { foreach (Transform k in kids) if (k.name == name) return k; return null; }
		public Transform FindChild(string name) { return Find(name); }
		public Vector3 lossyScale { get { return par == null ? localScale : Vector3.Scale(par.lossyScale, localScale); } }
		public Vector3 position {
			get { return par == null ? localPosition : par.position + Vector3.Scale(par.lossyScale, localPosition); }
			set { localPosition = par == null ? value : Div(value - par.position, par.lossyScale); }
		}
		public Vector3 InverseTransformPoint(Vector3 position) { return Div(position - this.position, lossyScale); }
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }
	}
}
