// Stand-in for the Unity engine (UnityEngine) written for this project: rendering objects keep
// their values and draw nothing (Renderer, MeshRenderer, SkinnedMeshRenderer, MeshFilter, Mesh,
// Material, Shader, Texture, Texture2D, RenderTexture, Graphics, Font).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Renderer : Component
	{
		internal Material[] _shared = new Material[0];
		bool _instanced;
		public bool castShadows { get; set; } = true;
		public bool receiveShadows { get; set; } = true;

		public Material sharedMaterial
		{
			get { return _shared.Length > 0 ? _shared[0] : null; }
			set { if (_shared.Length == 0) _shared = new Material[1]; _shared[0] = value; _instanced = false; }
		}

		/// <summary>As in Unity, reading material gives this renderer its own copy of the shared one.</summary>
		public Material material
		{
			get { Instance(); return sharedMaterial; }
			set { sharedMaterial = value; _instanced = true; }
		}
		void Instance()
		{
			if (_instanced) return;
			_instanced = true;
			for (int i = 0; i < _shared.Length; i++)
				if (_shared[i] != null) { Material m = new Material(_shared[i]); m.name = _shared[i].name + " (Instance)"; _shared[i] = m; }
		}
		internal override void OnCloned(Component src, Func<object, object> remap) { _instanced = false; }
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones { get; set; } = new Transform[0];
		public Mesh sharedMesh { get; set; }
		public SkinQuality quality { get; set; }
	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
		/// <summary>
		/// This returns the shared mesh itself. Unity's mesh getter gives this filter its own copy
		/// on first access, so edits through it here also change every other user of the shared
		/// mesh.
		/// </summary>
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public sealed class Mesh : Object
	{
		Vector3[] _vertices = new Vector3[0];
		/// <summary>
		/// The getter returns the stored array itself, so editing its elements changes the mesh
		/// without a bounds update. Unity's vertices getter returns a copy.
		/// </summary>
		public Vector3[] vertices { get { return _vertices; } set { _vertices = value ?? new Vector3[0]; RecalculateBounds(); } }
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public int[] triangles { get; set; } = new int[0];
		public Bounds bounds { get; set; }
		public void RecalculateBounds()
		{
			if (_vertices.Length == 0) { bounds = new Bounds(); return; }
			Vector3 min = _vertices[0], max = _vertices[0];
			foreach (Vector3 v in _vertices) { min = Vector3.Min(min, v); max = Vector3.Max(max, v); }
			Bounds b = new Bounds(); b.SetMinMax(min, max); bounds = b;
		}
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> _shaders = new Dictionary<string, Shader>();
		public static Shader Find(string name)
		{
			if (name == null) return null;
			// An unknown name creates and caches a new Shader with that name, so this never
			// returns null for a non-null name. Unity's Shader.Find returns null when no shader
			// matches.
			if (!_shaders.TryGetValue(name, out Shader s)) _shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		Dictionary<string, float> _floats = new Dictionary<string, float>();
		Dictionary<string, Color> _colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();

		public Material() { }
		public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
		public Material(Material source) { CopyPropertiesFromMaterial(source); shader = source.shader; name = source.name; }

		public Shader shader { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public void SetFloat(string propertyName, float value) { _floats[propertyName] = value; }
		public void SetColor(string propertyName, Color color) { _colors[propertyName] = color; }
		public Color GetColor(string propertyName) { return _colors.TryGetValue(propertyName, out Color c) ? c : new Color(1f, 1f, 1f, 1f); }
		public void SetTexture(string propertyName, Texture texture) { _textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { return _textures.TryGetValue(propertyName, out Texture t) ? t : null; }
		public void CopyPropertiesFromMaterial(Material mat)
		{
			_floats = new Dictionary<string, float>(mat._floats);
			_colors = new Dictionary<string, Color>(mat._colors);
			_textures = new Dictionary<string, Texture>(mat._textures);
		}
		internal override void OnShallowCloned() { CopyPropertiesFromMaterial(this); }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; } = 4;
		public virtual int height { get; set; } = 4;
	}

	public sealed class Texture2D : Texture
	{
		Color[] _pixels;

		Color[] Pixels { get { return _pixels ?? (_pixels = new Color[Math.Max(0, width * height)]); } }
		/// <summary>
		/// Coordinates outside the texture give transparent black here. Unity clamps or repeats
		/// them according to the texture's wrap mode.
		/// </summary>
		public Color GetPixel(int x, int y) { return x >= 0 && y >= 0 && x < width && y < height ? Pixels[y * width + x] : new Color(0f, 0f, 0f, 0f); }
		/// <summary>A real PNG of the texture's pixels (RGBA 8 bit).</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++)
				{
					Color c = GetPixel(x, y);
					raw.WriteByte(B(c.r)); raw.WriteByte(B(c.g)); raw.WriteByte(B(c.b)); raw.WriteByte(B(c.a));
				}
			}
			MemoryStream z = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			BE(ihdr, 0, (uint)width); BE(ihdr, 4, (uint)height);
			ihdr[8] = 8; ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static byte B(float f) { return (byte)Math.Round(Math.Clamp(f, 0f, 1f) * 255f); }
		static void BE(byte[] b, int o, uint v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] len = new byte[4]; BE(len, 0, (uint)data.Length); s.Write(len, 0, 4);
			byte[] td = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++) td[i] = (byte)type[i];
			Array.Copy(data, 0, td, 4, data.Length);
			s.Write(td, 0, td.Length);
			byte[] crc = new byte[4]; BE(crc, 0, Crc(td)); s.Write(crc, 0, 4);
		}
		static uint Crc(byte[] d)
		{
			uint c = 0xFFFFFFFF;
			foreach (byte b in d)
			{
				c ^= b;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			return ~c;
		}
	}

	public sealed class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
		public int depth { get; set; }
		public void MarkRestoreExpected() { }
	}

	public static class Graphics
	{
		/// <summary>
		/// Both Blit overloads do nothing, so dest keeps its contents. Unity copies source into
		/// dest, through the material's shader when one is given.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	public sealed class Font : Object
	{
	}
}
