// Stand-in for the Unity engine: Resources.Load, building prefab assets from JSON resources.
//
// A prefab is the embedded resource "Resources/<name>.json" of any loaded assembly:
// { "name": "MainScreen",                 optional; defaults to the resource name (children: "GameObject")
//   "active": true, "tag": "Bat",         optional
//   "position": [x,y,z], "rotation": [x,y,z], "scale": [x,y,z],   local position, Euler angles, scale; optional
//   "components": [ { "type": "GUIText", "text": "0" },
//                   { "type": "MainScreenGUIItemsManager", "_CoinText": "CoinText", "enabled": true } ],
//   "children": [ { "name": "CoinText", ... same shape ... } ] }
// "type" is a class name (the game's classes or UnityEngine's). Every other key sets the public field or
// settable property of that name; an unknown key is an error. Values follow the member's type:
//   int, float, double, bool, string; enum by name or number; Vector2/Vector3 [x,y(,z)]; Quaternion Euler [x,y,z];
//   Color [r,g,b(,a)]; Rect [x,y,w,h];
//   GameObject, Transform or a component: "." (the root) or a path "A/B" inside this prefab, else the name of
//     another prefab (its root; a component: that component on its root);
//   Texture, Texture2D, Material, Mesh, AudioClip, AnimationClip: "name" gives a placeholder of that name;
//   T[] and List<T>: JSON arrays; any other class or struct: a JSON object of its members; null: null.
// Engine components take their data the same way, e.g. GUITexture {"texture": "Logo", "pixelInset": [x,y,w,h]},
// Animation {"clips": [{"name": "Run", "length": 1.0, "loop": true}], "clip": "Run", "playAutomatically": false}.
// References are resolved once the whole tree exists. Prefabs are assets: cached by name, outside the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>Loads prefab assets (built from JSON resources) and named art placeholders.</summary>
	public static class Resources
	{
		internal static bool sBuildingAsset;
		static Dictionary<string, GameObject> sPrefabs = new Dictionary<string, GameObject>();
		static Dictionary<string, Object> sPlaceholders = new Dictionary<string, Object>();
		static Dictionary<string, Type> sTypes = new Dictionary<string, Type>();
		static bool sReferencesLoaded;

		internal static void Clear()
		{
			sPrefabs.Clear();
			sPlaceholders.Clear();
		}

		/// <summary>The prefab of that name, or null when there is no such resource.</summary>
		public static Object Load(string path)
		{
			return LoadPrefab(path);
		}

		/// <summary>A prefab (or the component of that type on its root), or an art placeholder of that name.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			Type t = systemTypeInstance;
			if (t == null || t == typeof(Object) || t == typeof(GameObject))
				return LoadPrefab(path);
			if (typeof(Component).IsAssignableFrom(t))
			{
				GameObject go = LoadPrefab(path);
				return go == null ? null : go.GetComponent(t);
			}
			if (typeof(Object).IsAssignableFrom(t))
				return Placeholder(t, path.Substring(path.LastIndexOf('/') + 1));
			return null;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		/// <summary>One shared placeholder per type and name.</summary>
		internal static Object Placeholder(Type t, string name)
		{
			if (t == typeof(Texture))
				t = typeof(Texture2D);
			string key = t.FullName + "/" + name;
			Object o;
			if (!sPlaceholders.TryGetValue(key, out o))
			{
				o = (Object)Activator.CreateInstance(t, true);
				o.mName = name;
				sPlaceholders[key] = o;
			}
			return o;
		}

		static GameObject LoadPrefab(string name)
		{
			GameObject go;
			if (sPrefabs.TryGetValue(name, out go))
				return go;
			string json = ReadResource(name);
			if (json == null)
				return null;
			return Build(name, json);
		}

		static string ReadResource(string name)
		{
			string file = name.Substring(name.LastIndexOf('/') + 1);
			for (int pass = 0; pass < 2; pass++)
			{
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (a.IsDynamic)
						continue;
					Stream s = a.GetManifestResourceStream("Resources/" + name + ".json");
					if (s == null)
						s = a.GetManifestResourceStream("Resources/" + file + ".json");
					if (s != null)
					{
						using (StreamReader r = new StreamReader(s))
						{
							return r.ReadToEnd();
						}
					}
				}
				LoadReferences();
			}
			return null;
		}

		/// <summary>Loads the assemblies that loaded assemblies reference (the game's may not be loaded yet).</summary>
		static void LoadReferences()
		{
			if (sReferencesLoaded)
				return;
			sReferencesLoaded = true;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				foreach (AssemblyName n in a.GetReferencedAssemblies())
				{
					if (n.Name.StartsWith("System") || n.Name.StartsWith("Microsoft") || n.Name == "netstandard" || n.Name == "mscorlib")
						continue;
					try
					{
						Assembly.Load(n);
					}
					catch (Exception)
					{
					}
				}
			}
		}

		static Type FindType(string name)
		{
			Type t;
			if (sTypes.TryGetValue(name, out t))
				return t;
			for (int pass = 0; pass < 2 && t == null; pass++)
			{
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					t = a.GetType(name, false);
					if (t == null && a == typeof(Object).Assembly)
						t = a.GetType("UnityEngine." + name, false);
					if (t != null)
						break;
				}
				if (t == null)
					LoadReferences();
			}
			sTypes[name] = t;
			return t;
		}

		/// <summary>Where a value is being read, for error messages.</summary>
		sealed class Context
		{
			public string prefab;
			public GameObject root;
			public string where;
		}

		static GameObject Build(string name, string json)
		{
			JsonDocumentOptions options = new JsonDocumentOptions();
			options.AllowTrailingCommas = true;
			options.CommentHandling = JsonCommentHandling.Skip;
			using (JsonDocument doc = JsonDocument.Parse(json, options))
			{
				Context ctx = new Context();
				ctx.prefab = name;
				List<KeyValuePair<Component, JsonElement>> pending = new List<KeyValuePair<Component, JsonElement>>();
				bool building = sBuildingAsset;
				sBuildingAsset = true;
				try
				{
					ctx.root = BuildObject(doc.RootElement, name, null, pending, ctx);
				}
				finally
				{
					sBuildingAsset = building;
				}
				sPrefabs[name] = ctx.root;
				for (int i = 0; i < pending.Count; i++)
				{
					Component c = pending[i].Key;
					foreach (JsonProperty p in pending[i].Value.EnumerateObject())
					{
						if (p.Name != "type")
						{
							ctx.where = "object '" + c.name + "', component " + c.GetType().Name + ", key '" + p.Name + "'";
							SetMember(c, p.Name, p.Value, ctx);
						}
					}
				}
				return ctx.root;
			}
		}

		static GameObject BuildObject(JsonElement e, string defaultName, Transform parent, List<KeyValuePair<Component, JsonElement>> pending, Context ctx)
		{
			JsonElement n;
			GameObject go = new GameObject(e.TryGetProperty("name", out n) ? n.GetString() : defaultName);
			if (parent != null)
			{
				go.mTransform.mParent = parent;
				parent.mChildren.Add(go.mTransform);
			}
			ctx.where = "object '" + go.mName + "'";
			foreach (JsonProperty p in e.EnumerateObject())
			{
				if (p.Name == "name")
					continue;
				else if (p.Name == "active")
					go.mActiveSelf = p.Value.GetBoolean();
				else if (p.Name == "tag")
					go.mTag = p.Value.GetString();
				else if (p.Name == "position")
					go.mTransform.mLocalPosition = (Vector3)Convert(p.Value, typeof(Vector3), ctx);
				else if (p.Name == "rotation")
					go.mTransform.mLocalRotation = Quaternion.Euler((Vector3)Convert(p.Value, typeof(Vector3), ctx));
				else if (p.Name == "scale")
					go.mTransform.mLocalScale = (Vector3)Convert(p.Value, typeof(Vector3), ctx);
				else if (p.Name == "components")
				{
					foreach (JsonElement c in p.Value.EnumerateArray())
					{
						JsonElement tn;
						string typeName = c.TryGetProperty("type", out tn) ? tn.GetString() : null;
						Type t = typeName == null ? null : FindType(typeName);
						if (t == null || !typeof(Component).IsAssignableFrom(t))
							throw Error(ctx, "no component class named '" + typeName + "'");
						Component comp = t == typeof(Transform) ? go.mTransform : go.AddInternal(t);
						pending.Add(new KeyValuePair<Component, JsonElement>(comp, c));
					}
				}
				else if (p.Name != "children")
					throw Error(ctx, "unknown key '" + p.Name + "'");
			}
			AddRequired(go);
			if (e.TryGetProperty("children", out n))
			{
				foreach (JsonElement c in n.EnumerateArray())
					BuildObject(c, "GameObject", go.mTransform, pending, ctx);
			}
			return go;
		}

		/// <summary>Adds the RequireComponent types that the data left out.</summary>
		static void AddRequired(GameObject go)
		{
			Component[] comps = go.mComponents.ToArray();
			for (int i = 0; i < comps.Length; i++)
			{
				foreach (RequireComponent r in comps[i].GetType().GetCustomAttributes(typeof(RequireComponent), true))
				{
					if (r.m_Type0 != null && go.GetComponent(r.m_Type0) == null)
						go.AddInternal(r.m_Type0);
				}
			}
		}

		static Exception Error(Context ctx, string message)
		{
			return new InvalidDataException("Prefab '" + ctx.prefab + "', " + ctx.where + ": " + message);
		}

		/// <summary>Sets the public field or settable property of that name.</summary>
		static void SetMember(object target, string name, JsonElement value, Context ctx)
		{
			Type t = target.GetType();
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public);
			PropertyInfo p = null;
			for (Type b = t; b != null && p == null && (f == null || f.IsInitOnly); b = b.BaseType)
			{
				p = b.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (p != null && (p.GetSetMethod() == null || p.GetIndexParameters().Length > 0))
					p = null;
			}
			if (p == null && (f == null || f.IsInitOnly))
				throw Error(ctx, t.Name + " has no public field or settable property '" + name + "'");
			object v;
			try
			{
				v = Convert(value, p != null ? p.PropertyType : f.FieldType, ctx);
			}
			catch (Exception ex)
			{
				if (ex is InvalidDataException)
					throw;
				throw Error(ctx, "cannot read " + value.GetRawText() + " as " + (p != null ? p.PropertyType : f.FieldType).Name);
			}
			if (p != null)
				p.SetValue(target, v);
			else
				f.SetValue(target, v);
		}

		static float[] Floats(JsonElement v, int min, Context ctx)
		{
			if (v.ValueKind != JsonValueKind.Array || v.GetArrayLength() < min)
				throw Error(ctx, "expected an array of at least " + min + " numbers, got " + v.GetRawText());
			float[] a = new float[Math.Max(4, v.GetArrayLength())];
			int i = 0;
			foreach (JsonElement x in v.EnumerateArray())
				a[i++] = (float)x.GetDouble();
			return a;
		}

		/// <summary>Converts a JSON value to the member's declared type.</summary>
		static object Convert(JsonElement v, Type t, Context ctx)
		{
			if (v.ValueKind == JsonValueKind.Null)
				return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(string))
				return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if (t == typeof(int))
				return v.GetInt32();
			if (t == typeof(long))
				return v.GetInt64();
			if (t == typeof(float))
				return (float)v.GetDouble();
			if (t == typeof(double))
				return v.GetDouble();
			if (t == typeof(bool))
				return v.GetBoolean();
			if (t.IsEnum)
				return v.ValueKind == JsonValueKind.Number ? Enum.ToObject(t, v.GetInt32()) : Enum.Parse(t, v.GetString(), false);
			if (t == typeof(Vector2))
			{
				float[] a = Floats(v, 2, ctx);
				return new Vector2(a[0], a[1]);
			}
			if (t == typeof(Vector3))
			{
				float[] a = Floats(v, 2, ctx);
				return new Vector3(a[0], a[1], a[2]);
			}
			if (t == typeof(Quaternion))
			{
				float[] a = Floats(v, 3, ctx);
				return Quaternion.Euler(a[0], a[1], a[2]);
			}
			if (t == typeof(Color))
			{
				float[] a = Floats(v, 3, ctx);
				return new Color(a[0], a[1], a[2], v.GetArrayLength() > 3 ? a[3] : 1f);
			}
			if (t == typeof(Rect))
			{
				float[] a = Floats(v, 4, ctx);
				return new Rect(a[0], a[1], a[2], a[3]);
			}
			if (v.ValueKind == JsonValueKind.String && typeof(Object).IsAssignableFrom(t))
			{
				if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) || t == typeof(Object))
					return Resolve(v.GetString(), t, ctx);
				return Placeholder(t, v.GetString());
			}
			if (t.IsArray)
			{
				Type et = t.GetElementType();
				Array r = Array.CreateInstance(et, ArrayLength(v, ctx));
				int i = 0;
				foreach (JsonElement x in v.EnumerateArray())
					r.SetValue(Convert(x, et, ctx), i++);
				return r;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = t.GetGenericArguments()[0];
				IList r = (IList)Activator.CreateInstance(t);
				ArrayLength(v, ctx);
				foreach (JsonElement x in v.EnumerateArray())
					r.Add(Convert(x, et, ctx));
				return r;
			}
			if (v.ValueKind != JsonValueKind.Object || t.IsAbstract || t.IsInterface)
				throw Error(ctx, "cannot read " + v.GetRawText() + " as " + t.Name);
			object o = Cloner.New(t);
			foreach (JsonProperty p in v.EnumerateObject())
				SetMember(o, p.Name, p.Value, ctx);
			return o;
		}

		static int ArrayLength(JsonElement v, Context ctx)
		{
			if (v.ValueKind != JsonValueKind.Array)
				throw Error(ctx, "expected an array, got " + v.GetRawText());
			return v.GetArrayLength();
		}

		/// <summary>A path inside the prefab ("." is the root), else another prefab's root; then the object, its Transform or its component of type t.</summary>
		static Object Resolve(string s, Type t, Context ctx)
		{
			Transform found = s == "." ? ctx.root.mTransform : ctx.root.mTransform.Find(s);
			GameObject go = found == null ? null : found.mGameObject;
			if (go == null && s != "." && s.Length > 0)
				go = LoadPrefab(s);
			if (go == null)
				throw Error(ctx, "no object at path '" + s + "' in the prefab and no prefab named '" + s + "'");
			if (t == typeof(GameObject) || t == typeof(Object))
				return go;
			Component c = go.GetComponent(t);
			if (c == null)
				throw Error(ctx, "'" + s + "' has no " + t.Name);
			return c;
		}
	}
}
