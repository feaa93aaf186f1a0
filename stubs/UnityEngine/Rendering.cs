// Stand-in for the Unity engine's cameras, renderers and colliders: they hold their values and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>The first enabled camera tagged MainCamera, as Unity's.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>()) if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}
		public float orthographicSize { get; set; } = 1f;

		// An orthographic camera centred on its position: orthographicSize world units fill half the screen height.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float unit = Screen.height / (2f * orthographicSize);
			Vector3 d = p - transform.position;
			// The camera's rotation is not applied here, unlike Unity, which projects through the
			// camera's full transform.
			return new Vector3(Screen.width / 2f + d.x * unit, Screen.height / 2f + d.y * unit, d.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = Screen.height / (2f * orthographicSize);
			return transform.position + new Vector3((p.x - Screen.width / 2f) / unit, (p.y - Screen.height / 2f) / unit, p.z);
		}

		/// <summary>
		/// The ray always points along world +z from the unprojected point. Unity's ray instead
		/// starts at the near clip plane and follows the camera's facing.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), Vector3.forward); }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; }
		public Material[] materials { get; set; } = new Material[0];
		public int sortingOrder { get; set; }
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
	}
	public class PolygonCollider2D : Collider2D
	{
		readonly List<Vector2[]> paths = new List<Vector2[]> { new Vector2[0] };
		public int pathCount
		{
			get { return paths.Count; }
			set { while (paths.Count > value) paths.RemoveAt(paths.Count - 1); while (paths.Count < value) paths.Add(new Vector2[0]); }
		}
		public Vector2[] GetPath(int index) { return (Vector2[])paths[index].Clone(); }
		public void SetPath(int index, Vector2[] points) { paths[index] = (Vector2[])points.Clone(); }
		public int GetTotalPointCount() { int n = 0; foreach (Vector2[] p in paths) n += p.Length; return n; }
	}
}
