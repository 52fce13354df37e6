// Stand-in for the Unity engine (UnityEngine) written for this project: Resources.Load reading
// EngineHost.ResourcesRoot in the one asset file form of the project (coord/CONVENTIONS.md):
// *.txt / *.bytes -> TextAsset; *.json -> a serialized asset ({"type":...} with its fields), a
// GameObject prefab being an inactive template tree kept outside the scene. TextAsset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal string _text = "";
		public TextAsset() { }
		public string text { get { return _text; } }
		public override string ToString() { return _text; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();

		internal static void ClearCache() { _cache.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (string.IsNullOrEmpty(path)) return null;
			Type type = systemTypeInstance ?? typeof(Object);
			bool wantText = type == typeof(TextAsset);
			string file = FindFile(path, wantText);
			if (file == null) return null;
			// Unity imports a .json file under Resources as a TextAsset, so it comes back as text
			// for any requested type that a TextAsset fits; this stub gives text from a .json file
			// only when TextAsset itself is asked for, and otherwise builds a serialized asset
			// from its fields.
			bool asText = wantText || !file.EndsWith(".json", StringComparison.OrdinalIgnoreCase);
			string key = file + (asText ? "|text" : "|asset");
			if (!_cache.TryGetValue(key, out Object o))
			{
				string name = path.Substring(path.LastIndexOf('/') + 1);
				o = asText ? ReadText(file, name) : AssetReader.Read(file, name);
				if (o == null) return null;
				_cache[key] = o;
			}
			if (o._destroyed) { _cache.Remove(key); return Load(path, type); }
			if (type.IsInstanceOfType(o)) return o;
			if (typeof(Component).IsAssignableFrom(type) && o is GameObject go) return go.GetComponent(type);
			return null;
		}
		/// <summary>
		/// The body is empty here, so nothing is ever unloaded and every loaded object stays in the
		/// cache until ClearCache. In Unity this call unloads assets that nothing references and
		/// returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }

		static TextAsset ReadText(string file, string name)
		{
			byte[] b = File.ReadAllBytes(file);
			string s = Encoding.UTF8.GetString(b);
			if (s.Length > 0 && s[0] == '\uFEFF') s = s.Substring(1);
			return new TextAsset { _text = s, name = name };
		}

		static string ResolveDir(IEnumerable<string> parts)
		{
			string dir = EngineHost.ResourcesRoot;
			if (!Directory.Exists(dir)) return null;
			foreach (string part in parts)
			{
				string next = Path.Combine(dir, part);
				if (!Directory.Exists(next))
				{
					next = Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase));
					if (next == null) return null;
				}
				dir = next;
			}
			return dir;
		}

		/// <summary>The file whose name minus its last extension is the path's last part.</summary>
		static string FindFile(string path, bool wantText)
		{
			string[] parts = path.Replace('\\', '/').Split('/').Where(s => s.Length > 0).ToArray();
			if (parts.Length == 0) return null;
			string dir = ResolveDir(parts.Take(parts.Length - 1));
			if (dir == null) return null;
			string name = parts[parts.Length - 1];
			List<string> files = Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == name).ToList();
			if (files.Count == 0)
				files = Directory.GetFiles(dir).Where(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)).ToList();
			files = files.Where(f => !f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)).ToList();
			if (files.Count == 0) return null;
			Func<string, int> rank = f =>
			{
				string ext = Path.GetExtension(f).ToLowerInvariant();
				bool text = ext == ".txt" || ext == ".bytes";
				if (ext == ".json") return wantText ? 1 : 0;
				if (text) return wantText ? 0 : 1;
				return 2;
			};
			return files.OrderBy(rank).ThenBy(f => f, StringComparer.Ordinal).First();
		}
	}

	/// <summary>Reads the JSON asset form: {"type":"X", fields...}; a GameObject is a prefab tree.</summary>
	internal static class AssetReader
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly JsonDocumentOptions Options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

		class Ctx
		{
			public string File;
			public GameObject Root;
			public readonly List<(object target, JsonElement json)> Pending = new List<(object, JsonElement)>();
		}

		static void Error(Ctx ctx, string msg) { Debug.LogError("Resources: " + ctx.File + ": " + msg); }

		internal static Object Read(string file, string name)
		{
			Ctx ctx = new Ctx { File = file };
			JsonDocument doc;
			try { doc = JsonDocument.Parse(File.ReadAllText(file), Options); }
			catch (Exception e) { Error(ctx, "bad JSON: " + e.Message); return null; }
			using (doc)
			{
				JsonElement root = doc.RootElement;
				if (root.ValueKind != JsonValueKind.Object || !root.TryGetProperty("type", out JsonElement te) || te.ValueKind != JsonValueKind.String)
				{ Error(ctx, "the top level must be an object with a \"type\""); return null; }
				string typeName = te.GetString();
				if (typeName == "GameObject")
				{
					GameObject go = BuildGameObject(root, null, ctx, name);
					if (go == null) return null;
					ctx.Root = go;
					foreach (var (target, json) in ctx.Pending) ApplyMembers(target, json, ctx);
					return go;
				}
				Type t = TypeFinder.Find(typeName, typeof(Object));
				if (t == null) { Error(ctx, "unknown type '" + typeName + "'"); return null; }
				if (typeof(Component).IsAssignableFrom(t))
				{
					// A lone component asset (e.g. an atlas): it sits on a template GameObject of the asset's name.
					GameObject holder = new GameObject(name, false);
					Component c = t == typeof(Transform) ? holder.transform : holder.AddComponent(t);
					ctx.Root = holder;
					ApplyMembers(c, root, ctx);
					return c;
				}
				Object o = (Object)Activator.CreateInstance(t, true);
				o.name = name;
				ApplyMembers(o, root, ctx);
				return o;
			}
		}

		static GameObject BuildGameObject(JsonElement e, Transform parent, Ctx ctx, string defaultName)
		{
			string name = e.TryGetProperty("name", out JsonElement n) && n.ValueKind == JsonValueKind.String ? n.GetString() : defaultName;
			GameObject go = new GameObject(name, false);
			if (parent != null) { go.transform._parent = parent; parent._children.Add(go.transform); }
			foreach (JsonProperty p in e.EnumerateObject())
			{
				try
				{
					switch (p.Name)
					{
						case "type": case "name": break;
						case "active": go._activeSelf = p.Value.GetBoolean(); break;
						case "layer": go.layer = p.Value.ValueKind == JsonValueKind.String ? LayerMask.NameToLayer(p.Value.GetString()) : p.Value.GetInt32(); break;
						case "tag": go.tag = p.Value.GetString(); break;
						case "position": go.transform._lp = (Vector3)Convert(p.Value, typeof(Vector3), ctx); break;
						case "scale": go.transform._ls = (Vector3)Convert(p.Value, typeof(Vector3), ctx); break;
						case "components":
							foreach (JsonElement ce in p.Value.EnumerateArray())
							{
								string tn = ce.TryGetProperty("type", out JsonElement cte) ? cte.GetString() : null;
								Type ct = tn == null ? null : TypeFinder.Find(tn, typeof(Component));
								if (ct == null) { Error(ctx, "unknown component type '" + tn + "' on " + name); continue; }
								Component c = ct == typeof(Transform) ? go.transform : go.AddComponent(ct);
								ctx.Pending.Add((c, ce));
							}
							break;
						case "children":
							foreach (JsonElement ch in p.Value.EnumerateArray()) BuildGameObject(ch, go.transform, ctx, "GameObject");
							break;
						default: Error(ctx, "unknown key '" + p.Name + "' on GameObject " + name); break;
					}
				}
				catch (Exception ex) when (!(ex is OutOfMemoryException)) { Error(ctx, "bad value for '" + p.Name + "' on " + name + ": " + ex.Message); }
			}
			return go;
		}

		static void ApplyMembers(object target, JsonElement e, Ctx ctx)
		{
			Type type = target.GetType();
			IEnumerable<JsonProperty> props = e.EnumerateObject();
			if (target is Animation) props = props.OrderBy(p => p.Name == "clips" ? 0 : 1);
			foreach (JsonProperty p in props)
			{
				if (p.Name == "type") continue;
				try
				{
					if (target is Animation anim && p.Name == "clips")
					{
						foreach (JsonElement ce in p.Value.EnumerateArray())
						{
							AnimationClip clip = new AnimationClip();
							ApplyMembers(clip, ce, ctx);
							anim.AddClip(clip, clip.name);
						}
						continue;
					}
					if (target is Animation anim2 && p.Name == "clip" && p.Value.ValueKind == JsonValueKind.String)
					{
						AnimationState st = anim2[p.Value.GetString()];
						if (st == null) Error(ctx, "Animation clip '" + p.Value.GetString() + "' is not in its clips");
						else anim2.clip = st.clip;
						continue;
					}
					MemberInfo m = FindMember(type, p.Name);
					if (m == null) { Error(ctx, "unknown key '" + p.Name + "' on " + type.Name); continue; }
					if (m is FieldInfo f) f.SetValue(target, Convert(p.Value, f.FieldType, ctx));
					else
					{
						PropertyInfo pi = (PropertyInfo)m;
						pi.SetValue(target, Convert(p.Value, pi.PropertyType, ctx));
					}
				}
				catch (Exception ex) when (!(ex is OutOfMemoryException))
				{
					if (ex is TargetInvocationException tie && tie.InnerException != null) ex = tie.InnerException;
					Error(ctx, "bad value for '" + p.Name + "' on " + type.Name + ": " + ex.Message);
				}
			}
		}

		static MemberInfo FindMember(Type type, string name)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				PropertyInfo pi = t.GetProperty(name, Members);
				if (pi != null && pi.GetIndexParameters().Length == 0 && pi.GetSetMethod(true) != null) return pi;
				FieldInfo f = t.GetField(name, Members);
				if (f != null && !f.IsLiteral && !f.IsStatic) return f;
			}
			return null;
		}

		static float F(JsonElement a, int i, float def)
		{
			return i < a.GetArrayLength() ? (float)a[i].GetDouble() : def;
		}

		static object Convert(JsonElement v, Type t, Ctx ctx)
		{
			if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			Type nt = Nullable.GetUnderlyingType(t);
			if (nt != null) t = nt;
			if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if (t == typeof(bool)) return v.ValueKind == JsonValueKind.String ? bool.Parse(v.GetString()) : v.GetBoolean();
			if (t.IsEnum)
				return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt64());
			if (t.IsPrimitive || t == typeof(decimal))
			{
				string raw = v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
				return System.Convert.ChangeType(double.Parse(raw, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
			}
			if (t == typeof(Vector3)) return new Vector3(F(v, 0, 0), F(v, 1, 0), F(v, 2, 0));
			if (t == typeof(Color)) return new Color(F(v, 0, 0), F(v, 1, 0), F(v, 2, 0), F(v, 3, 1));
			if (t.IsArray)
			{
				Type et = t.GetElementType();
				Array a = Array.CreateInstance(et, v.GetArrayLength());
				int i = 0;
				foreach (JsonElement x in v.EnumerateArray()) a.SetValue(Convert(x, et, ctx), i++);
				return a;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = t.GetGenericArguments()[0];
				IList l = (IList)Activator.CreateInstance(t);
				foreach (JsonElement x in v.EnumerateArray()) l.Add(Convert(x, et, ctx));
				return l;
			}
			if (typeof(Object).IsAssignableFrom(t)) return Reference(v, t, ctx);
			if (t == typeof(object))
			{
				switch (v.ValueKind)
				{
					case JsonValueKind.String: return v.GetString();
					case JsonValueKind.Number: return v.GetDouble();
					case JsonValueKind.True: return true;
					case JsonValueKind.False: return false;
				}
			}
			if (v.ValueKind == JsonValueKind.Object && !t.IsAbstract && !t.IsInterface)
			{
				object o = Activator.CreateInstance(t, true);
				ApplyMembers(o, v, ctx);
				return o;
			}
			throw new FormatException("cannot make a " + t.Name + " from " + v.ValueKind);
		}

		static Object Reference(JsonElement v, Type t, Ctx ctx)
		{
			if (v.ValueKind == JsonValueKind.String)
			{
				if (t == typeof(Shader)) return Shader.Find(v.GetString());
				Object a = Resources.Load(v.GetString(), t);
				if (a == null) throw new FormatException("no asset '" + v.GetString() + "' of type " + t.Name);
				return a;
			}
			if (v.TryGetProperty("$asset", out JsonElement asset))
			{
				Object a = Resources.Load(asset.GetString(), t);
				if (a == null) throw new FormatException("no asset '" + asset.GetString() + "' of type " + t.Name);
				return a;
			}
			if (v.TryGetProperty("$path", out JsonElement path))
			{
				if (ctx.Root == null) throw new FormatException("$path outside a GameObject");
				Transform tr = ctx.Root.transform.Find(path.GetString());
				if (tr == null) throw new FormatException("no child '" + path.GetString() + "' in the prefab");
				GameObject go = tr.gameObject;
				if (v.TryGetProperty("$type", out JsonElement ct))
				{
					Component c = go.GetComponent(ct.GetString());
					if (c == null) { Type ty = TypeFinder.Find(ct.GetString(), typeof(Component)); if (ty != null) c = go.GetComponent(ty); }
					if (c == null) throw new FormatException("no " + ct.GetString() + " on '" + path.GetString() + "'");
					return c;
				}
				if (t == typeof(GameObject) || t == typeof(Object)) return go;
				if (t == typeof(Transform)) return tr;
				Component comp = go.GetComponent(t);
				if (comp == null) throw new FormatException("no " + t.Name + " on '" + path.GetString() + "'");
				return comp;
			}
			throw new FormatException("a reference is {\"$path\":...} or {\"$asset\":...}");
		}
	}
}
