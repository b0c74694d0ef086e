// Stand-in for the Unity engine: Input, Application and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	/// <summary>One finger on the screen, in pixels with y up.</summary>
	public struct Touch
	{
		internal Vector2 mPosition;
		internal Vector2 mDelta;
		internal TouchPhase mPhase;

		/// <summary>
		/// Always 0 in this stub, which holds one touch; Unity gives each finger on the screen its
		/// own id.
		/// </summary>
		public int fingerId { get { return 0; } }
		public Vector2 position { get { return mPosition; } }
		public Vector2 deltaPosition { get { return mDelta; } }
		public TouchPhase phase { get { return mPhase; } }
	}

	/// <summary>The touch and back key injected by EngineLoop for the current frame; the mouse mirrors the touch.</summary>
	public static class Input
	{
		static bool sHasTouch;
		static Touch sTouch;
		static Vector3 sMouse;
		internal static bool sEscape;

		internal static void SetTouch(TouchPhase phase, Vector2 position, Vector2 delta)
		{
			sHasTouch = true;
			sTouch.mPhase = phase;
			sTouch.mPosition = position;
			sTouch.mDelta = delta;
			sMouse = position;
		}

		internal static void EndFrame()
		{
			sHasTouch = false;
			sEscape = false;
		}

		internal static void Clear()
		{
			EndFrame();
			sMouse = Vector3.zero;
		}

		/// <summary>
		/// At most one touch in this stub, while Unity reports every finger on the screen.
		/// </summary>
		public static int touchCount { get { return sHasTouch ? 1 : 0; } }
		public static Vector3 mousePosition { get { return sMouse; } }

		public static Touch GetTouch(int index)
		{
			if (!sHasTouch || index != 0)
				throw new ArgumentException("Index out of bounds.");
			return sTouch;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && sHasTouch && sTouch.mPhase == TouchPhase.Began;
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && sHasTouch && sTouch.mPhase != TouchPhase.Ended && sTouch.mPhase != TouchPhase.Canceled;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && sHasTouch && (sTouch.mPhase == TouchPhase.Ended || sTouch.mPhase == TouchPhase.Canceled);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			// Only Escape can be down in this stub, and every other key gives false, whereas Unity
			// reports each key.
			return key == KeyCode.Escape && sEscape;
		}
	}

	/// <summary>The running program: level loading, URLs and quitting are recorded and printed.</summary>
	public static class Application
	{
		/// <summary>Every URL passed to OpenURL since Reset.</summary>
		public static List<string> OpenedURLs = new List<string>();
		/// <summary>True once Quit was called.</summary>
		public static bool isQuitRequested;
		/// <summary>
		/// Only stored in this stub: it paces no frame, unlike Unity.
		/// </summary>
		public static int targetFrameRate = -1;
		static string sLevel = "";

		public static string loadedLevelName { get { return sLevel; } }

		internal static void ClearRecords()
		{
			OpenedURLs.Clear();
			isQuitRequested = false;
			sLevel = "";
		}

		public static void OpenURL(string url)
		{
			// Only recorded and printed in this stub; Unity opens the URL.
			OpenedURLs.Add(url);
			Console.WriteLine("Application.OpenURL: " + url);
		}

		public static void Quit()
		{
			// Only sets the flag and prints in this stub; Unity closes the player.
			isQuitRequested = true;
			Console.WriteLine("Application.Quit");
		}

		/// <summary>Destroys every scene object now, then instantiates the scene's root prefabs (EngineLoop.Scenes); Awake runs once all exist.</summary>
		public static void LoadLevel(string name)
		{
			string[] roots;
			if (!EngineLoop.Scenes.TryGetValue(name, out roots))
			{
				Console.Error.WriteLine("Level '" + name + "' couldn't be loaded: it is not in EngineLoop.Scenes.");
				return;
			}
			EngineLoop.DestroyScene();
			sLevel = name;
			List<GameObject> made = new List<GameObject>();
			for (int i = 0; i < roots.Length; i++)
			{
				GameObject prefab = Resources.Load(roots[i]) as GameObject;
				if (prefab == null)
				{
					Console.Error.WriteLine("Level '" + name + "': no prefab named '" + roots[i] + "'.");
					continue;
				}
				GameObject go = (GameObject)Cloner.Instantiate(prefab, false, Vector3.zero, Quaternion.identity, false);
				go.mName = prefab.mName;
				made.Add(go);
			}
			for (int i = 0; i < made.Count; i++)
			{
				if (made[i].mActiveSelf)
					EngineLoop.Activate(made[i], true, true);
			}
		}

		/// <summary>Loads the level at the end of the current frame; the operation is then done.</summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			EngineLoop.sPendingLevel = name;
			EngineLoop.sPendingOp = op;
			return op;
		}
	}

	/// <summary>Saved settings, kept in memory and, when FilePath is set, in that file (one "key TAB type TAB value" a line).</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> sValues = new Dictionary<string, object>();
		static string sFilePath;

		/// <summary>Setting it loads the file (when it exists); every change then rewrites it.</summary>
		public static string FilePath
		{
			get { return sFilePath; }
			set
			{
				sFilePath = value;
				if (value != null && File.Exists(value))
				{
					sValues.Clear();
					foreach (string line in File.ReadAllLines(value))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3)
							continue;
						string key = Unescape(p[0]);
						string v = Unescape(p[2]);
						if (p[1] == "int")
							sValues[key] = int.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
						else if (p[1] == "float")
							sValues[key] = float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
						else
							sValues[key] = v;
					}
				}
			}
		}

		internal static void ResetAll()
		{
			sValues.Clear();
			sFilePath = null;
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static bool HasKey(string key) { return sValues.ContainsKey(key); }

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return sValues.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			return sValues.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			object v;
			return sValues.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value == null ? "" : value); }

		public static void DeleteKey(string key)
		{
			sValues.Remove(key);
			Save();
		}

		public static void DeleteAll()
		{
			sValues.Clear();
			Save();
		}

		static void Set(string key, object value)
		{
			sValues[key] = value;
			// This stub writes the file on every change; Unity keeps changes in memory until Save
			// or quit.
			Save();
		}

		/// <summary>Writes the file, sorted by key, when FilePath is set.</summary>
		public static void Save()
		{
			if (sFilePath == null)
				return;
			List<string> keys = new List<string>(sValues.Keys);
			keys.Sort(string.CompareOrdinal);
			StringBuilder sb = new StringBuilder();
			foreach (string k in keys)
			{
				object v = sValues[k];
				string type = v is int ? "int" : (v is float ? "float" : "string");
				string text = v is float ? ((float)v).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
				sb.Append(Escape(k)).Append('\t').Append(type).Append('\t').Append(Escape(text)).Append('\n');
			}
			File.WriteAllText(sFilePath, sb.ToString());
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					i++;
					sb.Append(s[i] == 't' ? '\t' : (s[i] == 'n' ? '\n' : (s[i] == 'r' ? '\r' : s[i])));
				}
				else
					sb.Append(s[i]);
			}
			return sb.ToString();
		}
	}
}
