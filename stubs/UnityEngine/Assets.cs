// Stand-in for the Unity engine's assets: textures (with real pixels), sprites, text assets,
// materials and shaders, scriptable objects (made in code), and Resources (which finds no
// asset: the project holds none).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, PVRTC_RGB2 = 30, PVRTC_RGBA2 = 31, PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33, ETC_RGB4 = 34 }

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
		public int anisoLevel { get; set; } = 1;
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
		{
			this.width = width; this.height = height;
			pixels = new Color[Math.Max(0, width * height)];
		}

		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			if (x < 0 || y < 0 || x + blockWidth > width || y + blockHeight > height) throw new ArgumentException("Texture rectangle is out of bounds");
			var block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++) Array.Copy(pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
			return block;
		}
		public void SetPixels(Color[] colors)
		{
			if (colors.Length != pixels.Length) throw new ArgumentException("SetPixels called with invalid number of pixels in the array");
			Array.Copy(colors, pixels, colors.Length);
		}
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			if (colors.Length < blockWidth * blockHeight) throw new ArgumentException("SetPixels called with invalid number of pixels in the array");
			if (x < 0 || y < 0 || x + blockWidth > width || y + blockHeight > height) throw new ArgumentException("Texture rectangle is out of bounds");
			for (int j = 0; j < blockHeight; j++) Array.Copy(colors, j * blockWidth, pixels, (y + j) * width + x, blockWidth);
		}
		/// <summary>
		/// Does nothing here, unlike Unity, where Apply uploads the changed pixels to the GPU; the
		/// pixels here are read back directly without it.
		/// </summary>
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
		public bool Resize(int w, int h) { width = w; height = h; pixels = new Color[w * h]; return true; }

		/// <summary>Reads the size of a PNG image; the pixels of a compressed image are not decoded (no renderer here).</summary>
		public bool LoadImage(byte[] data)
		{
			// Only PNG data is accepted here, so JPEG data returns false, whereas Unity also
			// decodes JPEG.
			if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P') return false;
			Resize((data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19], (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23]);
			return true;
		}

		/// <summary>Packs the textures into this one, shelf by shelf, up to maximumAtlasSize on a side; returns each one's rect in 0..1 units.</summary>
		public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize, bool makeNoLongerReadable)
		{
			var places = new (int x, int y)[textures.Length];
			int x = 0, y = 0, shelf = 0, w = 0;
			for (int i = 0; i < textures.Length; i++)
			{
				if (x + textures[i].width > maximumAtlasSize) { x = 0; y += shelf + padding; shelf = 0; }
				places[i] = (x, y);
				x += textures[i].width + padding;
				shelf = Math.Max(shelf, textures[i].height);
				w = Math.Max(w, x - padding);
			}
			// The height is not limited to maximumAtlasSize here, and no texture is ever scaled
			// down to fit, unlike Unity, which shrinks the textures when they do not fit.
			Resize(Math.Max(1, w), Math.Max(1, y + shelf));
			var rects = new Rect[textures.Length];
			for (int i = 0; i < textures.Length; i++)
			{
				Texture2D t = textures[i];
				SetPixels(places[i].x, places[i].y, t.width, t.height, t.GetPixels());
				rects[i] = new Rect((float)places[i].x / width, (float)places[i].y / height, (float)t.width / width, (float)t.height / height);
			}
			return rects;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }
		/// <summary>
		/// The center is always zero here, so the pivot has no effect, unlike Unity, whose sprite
		/// bounds shift with the pivot.
		/// </summary>
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f)); } }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			if (texture == null) return null;
			return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, name = "" };
		}
	}

	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2f; }
		public Vector3 size { get { return extents * 2f; } set { extents = value / 2f; } }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
	}

	public class TextAsset : Object
	{
		public TextAsset(byte[] bytes) { this.bytes = bytes; }
		public byte[] bytes { get; private set; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Always gives a new shader with the name asked for, unlike Unity, which gives null for a
		/// shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Material(Shader shader) { this.shader = shader; }
		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Color GetColor(string name) { Color c; return colors.TryGetValue(name, out c) ? c : Color.white; }
		public void SetColor(string name, Color value) { colors[name] = value; }
		/// <summary>
		/// The value is dropped here, unlike Unity, which stores it on the material.
		/// </summary>
		public void SetFloat(string name, float value) { }
	}

	public static class Resources
	{
		/// <summary>Every path the game asked for, in order.</summary>
		public static readonly List<string> Requested = new List<string>();

		/// <summary>Finds no asset, as Unity does for a missing one: the project holds no prefabs or art (only what a test put in Held).</summary>
		public static Object Load(string path) { lock (Requested) Requested.Add(path); Object held; return Held.TryGetValue(path, out held) ? held : null; }
		public static Object Load(string path, Type systemTypeInstance) { return Load(path); }
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		/// <summary>Assets a test puts in place of ones the project does not hold, by path.</summary>
		public static readonly Dictionary<string, Object> Held = new Dictionary<string, Object>();
	}

	public static class Caching
	{
		public static bool CleanCache() { return true; }
	}
}
