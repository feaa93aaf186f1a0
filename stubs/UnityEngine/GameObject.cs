// Stand-in for the Unity engine's GameObject: a named node with a Transform, components, active state,
// tag and layer; GameObject.Find, AddComponent (Awake/OnEnable as Unity calls them), SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool awoken;
		Transform _transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			_transform = new Transform();
			_transform.Attach(this);
			components.Add(_transform);
			Engine.Register(this);
			awoken = true;
			foreach (Type t in types) AddComponent(t);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool before = activeInHierarchy;
			activeSelf = value;
			bool after = activeInHierarchy;
			if (before != after) Engine.ActiveChanged(this, after);
		}

		// Transform is replaced when a RectTransform is added, as Unity does.
		internal void ReplaceTransform(Transform t)
		{
			t.CopyFrom(_transform);
			components[components.IndexOf(_transform)] = t;
			_transform = t;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return transform;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			if (c is Transform t) { ReplaceTransform(t); return t; }
			components.Add(c);
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			if (activeInHierarchy) Engine.Awaken(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null && t.gameObject.activeInHierarchy) return c;
			}
			return default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive, true); }
		T[] GetComponentsInChildren<T>(bool includeInactive, bool children)
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive, children), o => (T)o);
		}
		object[] GetComponentsInChildren(Type type, bool includeInactive, bool children)
		{
			var found = new List<object>();
			Collect(type, includeInactive, children, found);
			return found.ToArray();
		}
		void Collect(Type type, bool includeInactive, bool children, List<object> found)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			if (!children) return;
			foreach (Transform t in transform.ChildList()) t.gameObject.Collect(type, includeInactive, true, found);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (name.Contains("/"))
				{
					string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
					if (go.name != parts[0] || (name.StartsWith("/") && go.transform.parent != null)) continue;
					Transform t = go.transform.Find(parts[1]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				else if (go.name == name) return go;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.AllObjects().FindAll(go => go.activeInHierarchy && go.tag == tag).ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				received |= Engine.CallMethod(c, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// The options argument is ignored here and every object is sent the message with
			// DontRequireReceiver, so no error is logged when nothing receives it, unlike Unity
			// with RequireReceiver.
			for (Transform t = transform; t != null; t = t.parent) t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}

		internal GameObject CopyTree(Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf, awoken = false };
			map[this] = copy;
			map[transform] = copy.transform;
			if (transform is RectTransform) copy.ReplaceTransform(transform.CopyTransform());
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			if (parent != null) copy.transform.SetParent(parent, false);
			foreach (Component c in components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = c.MemberwiseCopy();
				cc.Attach(copy);
				if (cc is MonoBehaviour mb) mb.ResetState();
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform t in transform.ChildList()) t.gameObject.CopyTree(copy.transform, map);
			return copy;
		}

		internal void AwakeTree()
		{
			awoken = true;
			if (!activeInHierarchy) return;
			Engine.ActiveChanged(this, true);
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			foreach (Transform t in transform.ChildList()) t.gameObject.DestroyNow();
			bool wasActive = activeInHierarchy;
			foreach (Component c in components.ToArray()) Engine.Teardown(c, wasActive);
			destroyed = true;
			transform.SetParent(null, false);
			Engine.Unregister(this);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
