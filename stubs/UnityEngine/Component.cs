// Stand-in for the engine's Component: a part of a GameObject.
using System;
namespace UnityEngine {
	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
		public Renderer renderer { get { return go.renderer; } }
		public Camera camera { get { return go.camera; } }
		public Rigidbody2D rigidbody2D { get { return go.rigidbody2D; } }
		public AudioSource audio { get { return go.audio; } }
		/// <summary>
		/// A shallow field copy: references between copied objects are not remapped here, unlike
		/// Unity's Instantiate.
		/// </summary>
		internal virtual Component Clone() { return (Component)MemberwiseClone(); }
		internal virtual void Added() { }
	}
}
