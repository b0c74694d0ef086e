// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour, cloning and attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>Base of everything the engine owns; a destroyed object compares equal to null.</summary>
	public class Object
	{
		static int sNextId;
		[NonSerialized] internal int mId = ++sNextId;
		[NonSerialized] internal bool mDestroyed;
		[NonSerialized] internal string mName = "";

		/// <summary>A component's name is its GameObject's name.</summary>
		public string name
		{
			get
			{
				Component c = this as Component;
				if (c != null && c.mGameObject != null)
					return c.mGameObject.mName;
				return mName;
			}
			set
			{
				Component c = this as Component;
				if (c != null && c.mGameObject != null)
					c.mGameObject.mName = value;
				else
					mName = value;
			}
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Instantiate(original, false, Vector3.zero, Quaternion.identity, true);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Instantiate(original, true, position, rotation, true);
		}

		/// <summary>Destroys obj at the end of the current frame.</summary>
		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		/// <summary>Destroys obj at the end of the first frame at least t seconds from now.</summary>
		public static void Destroy(Object obj, float t)
		{
			if (!IsNull(obj))
				EngineLoop.ScheduleDestroy(obj, t);
		}

		internal static bool IsNull(Object o)
		{
			return (object)o == null || o.mDestroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a);
			bool bn = IsNull(b);
			if (an || bn)
				return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object o)
		{
			if (o == null)
				return mDestroyed;
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode()
		{
			return mId;
		}

		internal Object ShallowCopy()
		{
			Object o = (Object)MemberwiseClone();
			o.mId = ++sNextId;
			return o;
		}
	}

	/// <summary>A scene object: a name, a tag, an active flag, a Transform and components.</summary>
	public sealed class GameObject : Object
	{
		[NonSerialized] internal bool mActiveSelf = true;
		[NonSerialized] internal string mTag = "Untagged";
		[NonSerialized] internal Transform mTransform;
		[NonSerialized] internal List<Component> mComponents = new List<Component>();
		[NonSerialized] internal bool mInScene;

		public GameObject() : this("New Game Object")
		{
		}

		/// <summary>A new object is in the scene, unless a prefab asset is being built.</summary>
		public GameObject(string name)
		{
			mName = name;
			mInScene = !Resources.sBuildingAsset;
			if (mInScene)
				EngineLoop.sObjects.Add(this);
			mTransform = (Transform)AddInternal(typeof(Transform));
		}

		public Transform transform { get { return mTransform; } }
		/// <summary>
		/// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
		/// not defined in the project's tag list.
		/// </summary>
		public string tag { get { return mTag; } set { mTag = value; } }
		public bool activeSelf { get { return mActiveSelf; } }
		public bool activeInHierarchy
		{
			get { return mActiveSelf && (mTransform.mParent == null || mTransform.mParent.mGameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == mActiveSelf)
				return;
			bool was = activeInHierarchy;
			mActiveSelf = value;
			if (mInScene && was != activeInHierarchy)
				EngineLoop.Activate(this, value, true);
		}

		internal Component AddInternal(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t, true);
			c.mGameObject = this;
			mComponents.Add(c);
			if (mInScene)
				EngineLoop.sComponents.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Adds the component (and its RequireComponent types); Awake and OnEnable run at once on an active scene object.</summary>
		public Component AddComponent(Type t)
		{
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (r.m_Type0 != null && GetComponent(r.m_Type0) == null)
					AddComponent(r.m_Type0);
			}
			Component c = AddInternal(t);
			if (mInScene && activeInHierarchy)
				EngineLoop.Awaken(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type t)
		{
			for (int i = 0; i < mComponents.Count; i++)
			{
				if (t.IsInstanceOfType(mComponents[i]))
					return mComponents[i];
			}
			return null;
		}

		/// <summary>The first component whose class name is type.</summary>
		public Component GetComponent(string type)
		{
			for (int i = 0; i < mComponents.Count; i++)
			{
				if (mComponents[i].GetType().Name == type)
					return mComponents[i];
			}
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			for (int i = 0; i < mComponents.Count; i++)
			{
				T c = mComponents[i] as T;
				if (c != null)
					list.Add(c);
			}
			return list.ToArray();
		}

		/// <summary>The first T on this object or an active descendant, depth first.</summary>
		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> list = new List<T>();
			Collect<T>(this, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> list) where T : Component
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			for (int i = 0; i < go.mComponents.Count; i++)
			{
				T c = go.mComponents[i] as T;
				if (c != null)
					list.Add(c);
			}
			for (int i = 0; i < go.mTransform.mChildren.Count; i++)
				Collect<T>(go.mTransform.mChildren[i].mGameObject, includeInactive, list);
		}

		/// <summary>The first active scene object named name ("a/b" finds b under the root a).</summary>
		public static GameObject Find(string name)
		{
			return EngineLoop.FindActive(name);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
	}

	/// <summary>A part attached to a GameObject.</summary>
	public class Component : Object
	{
		[NonSerialized] internal GameObject mGameObject;
		[NonSerialized] internal bool mAwoken;
		[NonSerialized] internal bool mStarted;
		[NonSerialized] internal bool mEnableCalled;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.mTransform; } }
		/// <summary>
		/// As with the GameObject's tag, this stub takes any string, while Unity throws for a tag
		/// that is not defined.
		/// </summary>
		public string tag { get { return mGameObject.mTag; } set { mGameObject.mTag = value; } }

		public T GetComponent<T>() where T : Component { return mGameObject.GetComponent<T>(); }
		public Component GetComponent(Type t) { return mGameObject.GetComponent(t); }
		public Component GetComponent(string type) { return mGameObject.GetComponent(type); }
		public T[] GetComponents<T>() where T : Component { return mGameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return mGameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return mGameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return mGameObject.GetComponentsInChildren<T>(includeInactive); }

		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public HingeJoint hingeJoint { get { return GetComponent<HingeJoint>(); } }

		/// <summary>Engine components react here when they become enabled in the scene.</summary>
		internal virtual void EngineEnable()
		{
		}
	}

	/// <summary>A component that can be enabled; OnEnable/OnDisable follow changes on active scene objects.</summary>
	public class Behaviour : Component
	{
		internal bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (value == mEnabled)
					return;
				mEnabled = value;
				if (mGameObject != null && mGameObject.mInScene && mAwoken && !mDestroyed && mGameObject.activeInHierarchy)
				{
					if (value)
						EngineLoop.CallEnable(this);
					else
						EngineLoop.CallDisable(this);
				}
			}
		}
	}

	/// <summary>Base of the game's scripts; messages (Awake, Start, Update...) are found by name.</summary>
	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs routine at once up to its first yield, then each frame as its yields allow.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineLoop.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines()
		{
			EngineLoop.StopCoroutines(this);
		}
	}

	/// <summary>Marks a field as hidden in the editor; no effect here.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	/// <summary>Makes a private field serialized (copied by Instantiate).</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	/// <summary>AddComponent adds the required type first.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}

	/// <summary>Copies objects and hierarchies the way Instantiate does.</summary>
	internal static class Cloner
	{
		internal static Object Instantiate(Object original, bool posed, Vector3 position, Quaternion rotation, bool activate)
		{
			if (Object.IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null)
			{
				Object copy = original.ShallowCopy();
				copy.mName = original.mName + "(Clone)";
				return copy;
			}
			GameObject src = go != null ? go : comp.mGameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			bool building = Resources.sBuildingAsset;
			Resources.sBuildingAsset = false;
			GameObject root;
			try
			{
				root = CopyTree(src, null, map, sources);
			}
			finally
			{
				Resources.sBuildingAsset = building;
			}
			for (int i = 0; i < sources.Count; i++)
				CopyFields(sources[i], map[sources[i]], map);
			root.mName = src.mName + "(Clone)";
			root.mTransform.mLocalPosition = posed ? position : src.mTransform.position;
			root.mTransform.mLocalRotation = posed ? rotation : src.mTransform.rotation;
			if (activate && root.mActiveSelf)
				EngineLoop.Activate(root, true, true);
			return go != null ? (Object)root : map[comp];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> sources)
		{
			GameObject go = new GameObject(src.mName);
			go.mActiveSelf = src.mActiveSelf;
			go.mTag = src.mTag;
			Transform t = go.mTransform;
			t.mLocalPosition = src.mTransform.mLocalPosition;
			t.mLocalRotation = src.mTransform.mLocalRotation;
			t.mLocalScale = src.mTransform.mLocalScale;
			if (parent != null)
			{
				t.mParent = parent;
				parent.mChildren.Add(t);
			}
			map[src] = go;
			map[src.mTransform] = t;
			for (int i = 0; i < src.mComponents.Count; i++)
			{
				Component c = src.mComponents[i];
				if (c is Transform)
					continue;
				map[c] = go.AddInternal(c.GetType());
				sources.Add(c);
			}
			for (int i = 0; i < src.mTransform.mChildren.Count; i++)
				CopyTree(src.mTransform.mChildren[i].mGameObject, t, map, sources);
			return go;
		}

		/// <summary>Copies the serialized fields: public (or [SerializeField]) fields of game classes, all fields of engine classes except [NonSerialized].</summary>
		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || !CanSerialize(f.FieldType))
						continue;
					if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
						continue;
					f.SetValue(dst, CloneValue(f.GetValue(src), map));
				}
			}
		}

		static bool CanSerialize(Type t)
		{
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return t.GetArrayRank() == 1 && CanSerialize(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return CanSerialize(t.GetGenericArguments()[0]);
			return IsDataClass(t);
		}

		/// <summary>A [System.Serializable] class of the game or the engine (not a framework collection or a delegate).</summary>
		internal static bool IsDataClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
				&& t.Assembly != typeof(object).Assembly && !t.Assembly.GetName().Name.StartsWith("System");
		}

		static object CloneValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType)
				return v;
			Object o = v as Object;
			if (o != null)
			{
				Object m;
				return map.TryGetValue(o, out m) ? m : o;
			}
			Array a = v as Array;
			if (a != null)
			{
				Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					r.SetValue(CloneValue(a.GetValue(i), map), i);
				return r;
			}
			IList list = v as IList;
			if (list != null)
			{
				IList r = (IList)Activator.CreateInstance(v.GetType());
				for (int i = 0; i < list.Count; i++)
					r.Add(CloneValue(list[i], map));
				return r;
			}
			object copy = New(v.GetType());
			CopyFields(v, copy, map);
			return copy;
		}

		internal static object New(Type t)
		{
			if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(t, true);
			return RuntimeHelpers.GetUninitializedObject(t);
		}
	}
}
