// Stand-in for the Unity engine: the frame loop, messages, coroutines, Time and the host's driving calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Runs the scene frame by frame at a fixed step of 0.02 s; the host and the tests drive it.</summary>
	public static class EngineLoop
	{
		public const float FixedStep = 0.02f;

		/// <summary>Scene name to the names of the root prefabs that Application.LoadLevel instantiates.</summary>
		public static Dictionary<string, string[]> Scenes = new Dictionary<string, string[]>();

		internal static List<GameObject> sObjects = new List<GameObject>();
		internal static List<Component> sComponents = new List<Component>();
		internal static List<Coroutine> sCoroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, double>> sPendingDestroy = new List<KeyValuePair<Object, double>>();
		static Dictionary<Type, Dictionary<string, MethodInfo>> sMessages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		internal static int sFrame;
		internal static int sPhysicsSteps;
		internal static double sTime;
		internal static double sRealTime;
		internal static float sDeltaTime;
		static double sFixedAccumulator;
		internal static string sPendingLevel;
		internal static AsyncOperation sPendingOp;

		/// <summary>Frames run since Reset.</summary>
		public static int Frame { get { return sFrame; } }

		/// <summary>Destroys everything at once and clears the clock, input, assets, PlayerPrefs, Random and Application records.</summary>
		public static void Reset()
		{
			DestroyScene();
			sObjects.Clear();
			sComponents.Clear();
			sCoroutines.Clear();
			sPendingDestroy.Clear();
			sPendingLevel = null;
			sPendingOp = null;
			sFrame = 0;
			sPhysicsSteps = 0;
			sTime = 0;
			sRealTime = 0;
			sDeltaTime = 0f;
			sFixedAccumulator = 0;
			Time.timeScale = 1f;
			Resources.Clear();
			Input.Clear();
			PlayerPrefs.ResetAll();
			Random.seed = 0;
			Application.ClearRecords();
			AudioSource.Played.Clear();
			Physics.Clear();
		}

		/// <summary>Runs one frame: Start, FixedUpdate, physics, Update, coroutines, animation, LateUpdate, level loads, destroys.</summary>
		public static void Step()
		{
			sFrame++;
			float dt = FixedStep * Time.timeScale;
			sRealTime += FixedStep;
			sTime += dt;
			sDeltaTime = dt;
			RunStarts();
			sFixedAccumulator += dt;
			while (sFixedAccumulator >= FixedStep - 1e-6)
			{
				sFixedAccumulator -= FixedStep;
				sDeltaTime = FixedStep;
				Broadcast("FixedUpdate");
				Physics.Simulate(FixedStep);
				sPhysicsSteps++;
				RunCoroutines(true);
				sDeltaTime = dt;
			}
			if (Input.GetMouseButtonDown(0))
				Physics.SendMouseDown();
			RunStarts();
			Broadcast("Update");
			RunCoroutines(false);
			Animation.TickAll(dt);
			Broadcast("LateUpdate");
			if (sPendingLevel != null)
			{
				string level = sPendingLevel;
				AsyncOperation op = sPendingOp;
				sPendingLevel = null;
				sPendingOp = null;
				Application.LoadLevel(level);
				op.mDone = true;
			}
			ProcessDestroys();
			Input.EndFrame();
		}

		/// <summary>Runs frames for the given simulated seconds.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FixedStep);
			for (int i = 0; i < frames; i++)
				Step();
		}

		/// <summary>Presses (one frame) and releases (next frame) on the newest active object of that name (the one on top), then runs one more frame; false if there is none.</summary>
		public static bool Tap(string name)
		{
			GameObject go = null;
			for (int i = sObjects.Count - 1; i >= 0 && go == null; i--)
			{
				if (!sObjects[i].mDestroyed && sObjects[i].mName == name && sObjects[i].activeInHierarchy)
					go = sObjects[i];
			}
			if (go == null)
				return false;
			Vector2 p = ScreenPointOf(go);
			Input.SetTouch(TouchPhase.Began, p, Vector2.zero);
			Step();
			Input.SetTouch(TouchPhase.Ended, p, Vector2.zero);
			Step();
			Step();
			return true;
		}

		/// <summary>Drags from (x0,y0) to (x1,y1) in screen pixels (y up): Began, 10 frames of Moved, Ended, one more frame.</summary>
		public static void Swipe(float x0, float y0, float x1, float y1)
		{
			Vector2 a = new Vector2(x0, y0);
			Vector2 b = new Vector2(x1, y1);
			Input.SetTouch(TouchPhase.Began, a, Vector2.zero);
			Step();
			Vector2 prev = a;
			for (int i = 1; i <= 10; i++)
			{
				Vector2 p = a + (b - a) * (i / 10f);
				Vector2 d = p - prev;
				Input.SetTouch(d == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved, p, d);
				Step();
				prev = p;
			}
			Input.SetTouch(TouchPhase.Ended, b, Vector2.zero);
			Step();
			Step();
		}

		/// <summary>The back key: Input.GetKeyDown(KeyCode.Escape) is true for one frame; then one more frame runs.</summary>
		public static void Back()
		{
			Input.sEscape = true;
			Step();
			Step();
		}

		/// <summary>Where a tap on the object lands: a GUI element's screen centre, else its position through the main camera.</summary>
		public static Vector2 ScreenPointOf(GameObject go)
		{
			GUIElement ge = go.GetComponent<GUIElement>();
			if (ge != null)
				return ge.GetScreenRect().center;
			// The object is seen through the deepest enabled camera that has it in view.
			Camera cam = Camera.main;
			for (int i = 0; i < sComponents.Count; i++)
			{
				Camera c = sComponents[i] as Camera;
				if (c == null || c.mDestroyed || !c.mEnabled || !c.mGameObject.activeInHierarchy || (cam != null && c.depth <= cam.depth && c != cam))
					continue;
				Vector3 v = c.WorldToViewportPoint(go.transform.position);
				if (v.z > 0 && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1)
					cam = c;
			}
			if (cam == null)
				return Vector2.zero;
			return cam.WorldToScreenPoint(go.transform.position);
		}

		/// <summary>The screen as text: active GUITexts and TextMeshes as "NAME: text", GUITextures as "[NAME]", top of the screen first, then left to right.</summary>
		public static List<string> ScreenText()
		{
			List<string> lines = new List<string>();
			List<float[]> keys = new List<float[]>();
			Camera cam = Camera.main;
			for (int i = 0; i < sComponents.Count; i++)
			{
				Component c = sComponents[i];
				if (c.mDestroyed || !c.mGameObject.activeInHierarchy)
					continue;
				Vector2 p;
				string line;
				GUIText gt = c as GUIText;
				GUITexture gx = c as GUITexture;
				TextMesh tm = c as TextMesh;
				if (gt != null && gt.enabled)
				{
					p = gt.GetScreenRect().center;
					line = c.name + ": " + gt.text;
				}
				else if (gx != null && gx.enabled)
				{
					p = gx.GetScreenRect().center;
					line = "[" + c.name + "]";
				}
				else if (tm != null)
				{
					p = cam == null ? Vector2.zero : (Vector2)cam.WorldToScreenPoint(c.transform.position);
					line = c.name + ": " + tm.text;
				}
				else
					continue;
				keys.Add(new float[] { -(float)Math.Round(p.y, 2), (float)Math.Round(p.x, 2), lines.Count });
				lines.Add(line);
			}
			keys.Sort(CompareKeys);
			List<string> result = new List<string>();
			for (int i = 0; i < keys.Count; i++)
				result.Add(lines[(int)keys[i][2]]);
			return result;
		}

		static int CompareKeys(float[] a, float[] b)
		{
			for (int i = 0; i < 3; i++)
			{
				int c = a[i].CompareTo(b[i]);
				if (c != 0)
					return c;
			}
			return 0;
		}

		internal static GameObject FindActive(string name)
		{
			if (name.IndexOf('/') >= 0)
			{
				string[] parts = name.TrimStart('/').Split(new char[] { '/' }, 2);
				GameObject root = FindActive(parts[0]);
				if (root == null || root.transform.mParent != null)
					return null;
				Transform t = parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform;
				return t != null && t.mGameObject.activeInHierarchy ? t.mGameObject : null;
			}
			for (int i = 0; i < sObjects.Count; i++)
			{
				GameObject go = sObjects[i];
				if (!go.mDestroyed && go.mName == name && go.activeInHierarchy)
					return go;
			}
			return null;
		}

		internal static List<GameObject> Roots()
		{
			List<GameObject> roots = new List<GameObject>();
			for (int i = 0; i < sObjects.Count; i++)
			{
				if (!sObjects[i].mDestroyed && sObjects[i].mTransform.mParent == null)
					roots.Add(sObjects[i]);
			}
			return roots;
		}

		// ---- messages and lifecycle ----

		internal static MethodInfo FindMessage(Type t, string name)
		{
			Dictionary<string, MethodInfo> d;
			if (!sMessages.TryGetValue(t, out d))
			{
				d = new Dictionary<string, MethodInfo>();
				sMessages[t] = d;
			}
			MethodInfo m;
			if (d.TryGetValue(name, out m))
				return m;
			for (Type b = t; b != null && b != typeof(MonoBehaviour) && m == null; b = b.BaseType)
			{
				foreach (MethodInfo mi in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (mi.Name == name && mi.GetParameters().Length <= 1 && (m == null || mi.GetParameters().Length == 0))
						m = mi;
				}
			}
			d[name] = m;
			return m;
		}

		/// <summary>Calls the message on a script; an exception is printed to stderr; an IEnumerator result runs as a coroutine.</summary>
		internal static void Send(Component c, string name, object arg)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null)
				return;
			MethodInfo m = FindMessage(b.GetType(), name);
			if (m == null)
				return;
			try
			{
				object r = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new object[] { arg } : null, null);
				IEnumerator e = r as IEnumerator;
				if (e != null)
					StartCoroutine(b, e);
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine("Exception in " + b.GetType().Name + "." + name + " on '" + b.name + "': " + ex);
			}
		}

		/// <summary>Sends the message to every script of the object.</summary>
		internal static void SendToObject(GameObject go, string name, object arg)
		{
			Component[] comps = go.mComponents.ToArray();
			for (int i = 0; i < comps.Length; i++)
			{
				if (!comps[i].mDestroyed)
					Send(comps[i], name, arg);
			}
		}

		static void Broadcast(string name)
		{
			Component[] comps = sComponents.ToArray();
			for (int i = 0; i < comps.Length; i++)
			{
				Behaviour b = comps[i] as MonoBehaviour;
				if (b != null && b.mStarted && !b.mDestroyed && b.mEnabled && b.mGameObject.activeInHierarchy)
					Send(b, name, null);
			}
		}

		static void RunStarts()
		{
			Component[] comps = sComponents.ToArray();
			for (int i = 0; i < comps.Length; i++)
			{
				Behaviour b = comps[i] as MonoBehaviour;
				if (b != null && b.mAwoken && !b.mStarted && !b.mDestroyed && b.mEnabled && b.mGameObject.activeInHierarchy)
				{
					b.mStarted = true;
					Send(b, "Start", null);
				}
			}
		}

		/// <summary>Awake, then OnEnable when enabled, for a component that joins the active scene.</summary>
		internal static void Awaken(Component c)
		{
			if (!c.mAwoken)
			{
				c.mAwoken = true;
				Send(c, "Awake", null);
			}
			Behaviour b = c as Behaviour;
			if (!c.mDestroyed && (b == null || b.mEnabled) && !c.mEnableCalled && c.mGameObject.activeInHierarchy)
				CallEnable(c);
		}

		internal static void CallEnable(Component c)
		{
			c.mEnableCalled = true;
			Send(c, "OnEnable", null);
			c.EngineEnable();
		}

		internal static void CallDisable(Component c)
		{
			c.mEnableCalled = false;
			Send(c, "OnDisable", null);
		}

		/// <summary>Brings a subtree into or out of the active scene: Awake/OnEnable, or OnDisable and stopping coroutines.</summary>
		internal static void Activate(GameObject go, bool active, bool isRoot)
		{
			if (go.mDestroyed || (!isRoot && !go.mActiveSelf))
				return;
			Component[] comps = go.mComponents.ToArray();
			for (int i = 0; i < comps.Length; i++)
			{
				if (comps[i].mDestroyed)
					continue;
				if (active)
					Awaken(comps[i]);
				else
				{
					if (comps[i].mEnableCalled)
						CallDisable(comps[i]);
					StopCoroutines(comps[i] as MonoBehaviour);
				}
			}
			Transform[] children = go.mTransform.mChildren.ToArray();
			for (int i = 0; i < children.Length; i++)
				Activate(children[i].mGameObject, active, false);
		}

		// ---- destroying ----

		internal static void ScheduleDestroy(Object o, float delay)
		{
			sPendingDestroy.Add(new KeyValuePair<Object, double>(o, sTime + delay - 1e-6));
		}

		static void ProcessDestroys()
		{
			for (int i = 0; i < sPendingDestroy.Count; i++)
			{
				if (sPendingDestroy[i].Value <= sTime)
				{
					Object o = sPendingDestroy[i].Key;
					sPendingDestroy.RemoveAt(i--);
					DestroyNow(o);
				}
			}
		}

		/// <summary>Destroys at once: OnDisable then OnDestroy, detaching from the parent and leaving the scene; prefab assets stay.</summary>
		internal static void DestroyNow(Object o)
		{
			if (Object.IsNull(o))
				return;
			GameObject go = o as GameObject;
			Component c = o as Component;
			if (c is Transform)
			{
				Console.Error.WriteLine("Destroying the transform component is not allowed.");
				return;
			}
			if (go == null && c == null)
			{
				o.mDestroyed = true;
				return;
			}
			if (!(go != null ? go : c.mGameObject).mInScene)
			{
				Console.Error.WriteLine("Destroying assets is not permitted: " + o.name);
				return;
			}
			List<Component> comps = new List<Component>();
			List<GameObject> objects = new List<GameObject>();
			if (go != null)
				CollectTree(go, objects, comps);
			else
				comps.Add(c);
			for (int i = 0; i < comps.Count; i++)
			{
				if (comps[i].mEnableCalled)
					CallDisable(comps[i]);
			}
			for (int i = 0; i < comps.Count; i++)
			{
				if (comps[i].mAwoken)
					Send(comps[i], "OnDestroy", null);
			}
			for (int i = 0; i < comps.Count; i++)
			{
				comps[i].mDestroyed = true;
				StopCoroutines(comps[i] as MonoBehaviour);
				comps[i].mGameObject.mComponents.Remove(comps[i]);
			}
			for (int i = 0; i < objects.Count; i++)
				objects[i].mDestroyed = true;
			if ((object)go != null && go.mTransform.mParent != null)
				go.mTransform.mParent.mChildren.Remove(go.mTransform);
			sObjects.RemoveAll(IsDestroyedObject);
			sComponents.RemoveAll(IsDestroyedComponent);
		}

		static void CollectTree(GameObject go, List<GameObject> objects, List<Component> comps)
		{
			objects.Add(go);
			comps.AddRange(go.mComponents);
			for (int i = 0; i < go.mTransform.mChildren.Count; i++)
				CollectTree(go.mTransform.mChildren[i].mGameObject, objects, comps);
		}

		static bool IsDestroyedObject(GameObject o)
		{
			return o.mDestroyed;
		}

		static bool IsDestroyedComponent(Component c)
		{
			return c.mDestroyed;
		}

		/// <summary>Destroys every scene object at once.</summary>
		internal static void DestroyScene()
		{
			List<GameObject> roots = Roots();
			for (int i = 0; i < roots.Count; i++)
				DestroyNow(roots[i]);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine();
			co.mOwner = owner;
			co.mStack.Push(routine);
			if (owner.mDestroyed || !owner.mGameObject.mInScene || !owner.mGameObject.activeInHierarchy)
			{
				Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				co.mDone = true;
				return co;
			}
			sCoroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			if (owner == null)
				return;
			for (int i = 0; i < sCoroutines.Count; i++)
			{
				if (ReferenceEquals(sCoroutines[i].mOwner, owner))
					sCoroutines[i].mDone = true;
			}
		}

		/// <summary>Runs the coroutine up to its next yield (nested IEnumerators run inside it); at its end, the coroutines waiting for it go on.</summary>
		static void Advance(Coroutine co)
		{
			while (co.mStack.Count > 0 && !co.mDone)
			{
				IEnumerator top = co.mStack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception ex)
				{
					Console.Error.WriteLine("Exception in coroutine of " + co.mOwner.GetType().Name + " on '" + co.mOwner.name + "': " + ex);
					co.mDone = true;
					return;
				}
				if (co.mDone)
					return;
				if (!more)
				{
					co.mStack.Pop();
					continue;
				}
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null)
				{
					co.mStack.Push(nested);
					continue;
				}
				co.mWait = y;
				co.mWaitFrame = sFrame;
				co.mWaitFixed = sPhysicsSteps;
				WaitForSeconds ws = y as WaitForSeconds;
				co.mWaitUntil = ws == null ? 0 : sTime + ws.mSeconds - 1e-5;
				return;
			}
			co.mDone = true;
			Coroutine[] all = sCoroutines.ToArray();
			for (int i = 0; i < all.Length; i++)
			{
				if (!all[i].mDone && ReferenceEquals(all[i].mWait, co))
					Advance(all[i]);
			}
		}

		static bool Ready(Coroutine co, bool fixedPass)
		{
			object w = co.mWait;
			if (w is WaitForFixedUpdate)
				return fixedPass && sPhysicsSteps > co.mWaitFixed;
			if (fixedPass)
				return false;
			if (w is WaitForSeconds)
				return sFrame > co.mWaitFrame && sTime >= co.mWaitUntil;
			Coroutine other = w as Coroutine;
			if (other != null)
				return other.mDone;
			AsyncOperation op = w as AsyncOperation;
			if (op != null)
				return op.mDone;
			return sFrame > co.mWaitFrame;
		}

		static void RunCoroutines(bool fixedPass)
		{
			Coroutine[] all = sCoroutines.ToArray();
			for (int i = 0; i < all.Length; i++)
			{
				Coroutine co = all[i];
				if (co.mDone)
					continue;
				if (co.mOwner.mDestroyed || !co.mOwner.mGameObject.activeInHierarchy)
				{
					co.mDone = true;
					continue;
				}
				if (Ready(co, fixedPass))
					Advance(co);
			}
			sCoroutines.RemoveAll(IsDone);
		}

		static bool IsDone(Coroutine co)
		{
			return co.mDone;
		}
	}

	/// <summary>Base of the values a coroutine may yield.</summary>
	public class YieldInstruction
	{
	}

	/// <summary>Resumes the coroutine once the given (scaled) seconds have passed.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float mSeconds;

		public WaitForSeconds(float seconds)
		{
			mSeconds = seconds;
		}
	}

	/// <summary>Resumes the coroutine after the next physics step.</summary>
	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	/// <summary>A running coroutine; yielding it waits until it ends.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour mOwner;
		internal Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		internal object mWait;
		internal int mWaitFrame;
		internal int mWaitFixed;
		internal double mWaitUntil;
		internal bool mDone;
	}

	/// <summary>A level load in progress; done at the end of the frame that asked for it.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal bool mDone;

		public bool isDone { get { return mDone; } }
	}

	/// <summary>The simulated clock: 0.02 s a frame, scaled by timeScale.</summary>
	public static class Time
	{
		static float sTimeScale = 1f;

		public static float deltaTime { get { return EngineLoop.sDeltaTime; } }
		public static float fixedDeltaTime { get { return EngineLoop.FixedStep; } set { } }
		public static float time { get { return (float)EngineLoop.sTime; } }
		public static float realtimeSinceStartup { get { return (float)EngineLoop.sRealTime; } }
		public static int frameCount { get { return EngineLoop.sFrame; } }
		public static float timeScale { get { return sTimeScale; } set { sTimeScale = Math.Max(0f, value); } }
	}

	/// <summary>Writes log lines to stderr.</summary>
	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	/// <summary>The device screen: 960 x 640 pixels.</summary>
	public static class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}
}
