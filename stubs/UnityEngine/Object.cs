// Stand-in for the Unity engine's UnityEngine.Object: the base of every engine object, with Unity's
// "a destroyed object equals null" rule, Destroy / Instantiate (a copy of the object tree) and the find helpers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ((object)a == null) || a.destroyed;
			bool bNull = ((object)b == null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>Destroyed at the end of the current frame, as Unity does.</summary>
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if ((object)obj == null) return;
			Engine.DestroyLater(obj, t);
		}
		internal virtual void DestroyNow() { destroyed = true; }

		/// <summary>
		/// Does nothing in this stub, whereas Unity keeps the target alive when another scene
		/// loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = (copy as GameObject)?.transform ?? (copy as Component)?.transform;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return copy;
		}
		public static Object Instantiate(Object original, Transform parent)
		{
			Object copy = Instantiate(original);
			Transform t = (copy as GameObject)?.transform ?? (copy as Component)?.transform;
			if (t != null) t.SetParent(parent, false);
			return copy;
		}
		public static Object Instantiate(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null) return original.CloneAsset();
			var map = new Dictionary<Object, Object>();
			GameObject copy = go.CopyTree(null, map);
			copy.name = go.name + "(Clone)";
			foreach (Object o in new List<Object>(map.Values)) RemapFields(o, map);
			copy.AwakeTree();
			return original is Component ? map[original] : copy;
		}
		internal virtual Object CloneAsset() { return (Object)MemberwiseClone(); }

		// References inside the copied tree point at the copies, as Unity's Instantiate does.
		static void RemapFields(Object o, Dictionary<Object, Object> map)
		{
			if (!(o is MonoBehaviour)) return;
			for (Type t = o.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(o);
					if (v is Object uo && (object)uo != null && map.TryGetValue(uo, out Object m)) f.SetValue(o, m);
					else if (v is Array arr && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
					{
						Array na = (Array)arr.Clone();
						for (int i = 0; i < na.Length; i++)
							if (na.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) na.SetValue(me, i);
						f.SetValue(o, na);
					}
					else if (v is IList list && f.FieldType.IsGenericType && typeof(Object).IsAssignableFrom(f.FieldType.GetGenericArguments()[0]))
					{
						IList nl = (IList)Activator.CreateInstance(f.FieldType);
						foreach (object e in list) nl.Add(e is Object ue && map.TryGetValue(ue, out Object me) ? me : e);
						f.SetValue(o, nl);
					}
				}
			}
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Engine.AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			}
			return found.ToArray();
		}
	}
}
