// Stand-in for the Unity engine: art placeholders, renderers, particles, legacy Animation and AudioSource.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A picture placeholder: a name only.</summary>
	public class Texture : Object
	{
	}

	public sealed class Texture2D : Texture
	{
	}

	/// <summary>A material placeholder with a texture and a colour.</summary>
	public sealed class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;

		public Material()
		{
		}

		public Material(Material source)
		{
			mName = source.mName;
			mainTexture = source.mainTexture;
			color = source.color;
		}
	}

	/// <summary>Mesh data arrays; nothing is drawn.</summary>
	public sealed class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public int subMeshCount = 1;

		/// <summary>The triangle indices of sub-mesh 0 (the only one held); other sub-meshes are empty.</summary>
		public int[] GetTriangles(int submesh)
		{
			return submesh == 0 ? triangles : new int[0];
		}
	}

	public sealed class MeshFilter : Component
	{
		public Mesh mesh;
	}

	/// <summary>Draws nothing; reading material or materials first gives this renderer its own copies, as Unity does.</summary>
	public class Renderer : Component
	{
		internal bool mEnabled = true;
		internal Material[] mMaterials = new Material[0];
		[NonSerialized] internal bool mInstanced;

		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }

		public Material material
		{
			get
			{
				Instance();
				return mMaterials[0];
			}
			set
			{
				mMaterials = new Material[] { value };
				mInstanced = false;
			}
		}

		public Material[] materials
		{
			get
			{
				Instance();
				return mMaterials;
			}
			set
			{
				mMaterials = value == null ? new Material[0] : value;
				mInstanced = false;
			}
		}

		void Instance()
		{
			if (mInstanced && mMaterials.Length > 0)
				return;
			if (mMaterials.Length == 0)
			{
				mMaterials = new Material[] { new Material() };
				mMaterials[0].mName = "Default-Material";
			}
			Material[] own = new Material[mMaterials.Length];
			for (int i = 0; i < own.Length; i++)
			{
				own[i] = mMaterials[i] == null ? null : new Material(mMaterials[i]);
				if (own[i] != null)
					own[i].mName = mMaterials[i].mName + " (Instance)";
			}
			mMaterials = own;
			mInstanced = true;
		}
	}

	public sealed class MeshRenderer : Renderer
	{
	}

	/// <summary>A clip placeholder: a name, a length in seconds and whether it loops.</summary>
	public sealed class AnimationClip : Object
	{
		public float length = 1f;
		public bool loop;
	}

	/// <summary>A sound placeholder: a name and a length in seconds.</summary>
	public sealed class AudioClip : Object
	{
		public float length = 1f;
	}

	/// <summary>Holds the particles it is given; emits none.</summary>
	public sealed class ParticleSystem : Component
	{
		/// <summary>One particle.</summary>
		public struct Particle
		{
			public Vector3 position;
			public Vector3 velocity;
		}

		internal Particle[] mParticles = new Particle[0];
		[NonSerialized] bool mPlaying;

		public bool isPlaying { get { return mPlaying; } }
		public void Play() { mPlaying = true; }
		public void Stop() { mPlaying = false; }

		/// <summary>Copies the held particles into the array; returns how many were copied.</summary>
		public int GetParticles(Particle[] particles)
		{
			int n = Math.Min(particles.Length, mParticles.Length);
			Array.Copy(mParticles, particles, n);
			return n;
		}

		public void SetParticles(Particle[] particles, int size)
		{
			mParticles = new Particle[Math.Min(size, particles.Length)];
			Array.Copy(particles, mParticles, mParticles.Length);
		}

		internal override void EngineEnable()
		{
			mPlaying = true;
		}
	}

	/// <summary>The playing state of one clip of an Animation.</summary>
	[Serializable]
	public sealed class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public float time;
		public float speed = 1f;
		public bool enabled;

		public float length { get { return clip == null ? 0f : clip.length; } }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
	}

	/// <summary>Legacy animation: clips by name whose time advances by speed x deltaTime while playing; a clip that does not loop stops at its end. Nothing moves.</summary>
	public sealed class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		internal List<AnimationState> mStates = new List<AnimationState>();

		/// <summary>The clips, one state each (set from prefab data).</summary>
		public AnimationClip[] clips
		{
			get
			{
				AnimationClip[] a = new AnimationClip[mStates.Count];
				for (int i = 0; i < a.Length; i++)
					a[i] = mStates[i].clip;
				return a;
			}
			set
			{
				mStates.Clear();
				for (int i = 0; i < value.Length; i++)
				{
					AnimationState s = new AnimationState();
					s.clip = value[i];
					s.name = value[i].name;
					mStates.Add(s);
				}
			}
		}

		public AnimationState this[string name]
		{
			get
			{
				for (int i = 0; i < mStates.Count; i++)
				{
					if (mStates[i].name == name)
						return mStates[i];
				}
				return null;
			}
		}

		public bool isPlaying
		{
			get
			{
				for (int i = 0; i < mStates.Count; i++)
				{
					if (mStates[i].enabled)
						return true;
				}
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		/// <summary>Plays the default clip.</summary>
		public bool Play()
		{
			return clip != null && Play(clip.name);
		}

		/// <summary>Stops the other clips and plays this one (from the start unless it is already playing).</summary>
		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null)
				return false;
			for (int i = 0; i < mStates.Count; i++)
			{
				if (mStates[i] != s && mStates[i].enabled)
				{
					mStates[i].enabled = false;
					mStates[i].time = 0f;
				}
			}
			if (!s.enabled)
			{
				s.time = 0f;
				s.enabled = true;
			}
			return true;
		}

		/// <summary>As Play: there is no blending.</summary>
		public void CrossFade(string name)
		{
			Play(name);
		}

		public void CrossFade(string name, float fadeLength)
		{
			Play(name);
		}

		public void Stop()
		{
			for (int i = 0; i < mStates.Count; i++)
			{
				mStates[i].enabled = false;
				mStates[i].time = 0f;
			}
		}

		internal override void EngineEnable()
		{
			if (playAutomatically)
				Play();
		}

		void Tick(float dt)
		{
			for (int i = 0; i < mStates.Count; i++)
			{
				AnimationState s = mStates[i];
				if (!s.enabled)
					continue;
				s.time += s.speed * dt;
				if (s.clip != null && !s.clip.loop && (s.time >= s.length || s.time < 0f))
				{
					s.time = s.time < 0f ? 0f : s.length;
					s.enabled = false;
				}
			}
		}

		/// <summary>Advances every enabled Animation on an active object.</summary>
		internal static void TickAll(float dt)
		{
			Component[] comps = EngineLoop.sComponents.ToArray();
			for (int i = 0; i < comps.Length; i++)
			{
				Animation a = comps[i] as Animation;
				if (a != null && !a.mDestroyed && a.mEnabled && a.mGameObject.activeInHierarchy)
					a.Tick(dt);
			}
		}
	}

	/// <summary>Plays nothing; every clip an unmuted source plays is recorded in Played and printed as "sound: NAME".</summary>
	public sealed class AudioSource : Behaviour
	{
		/// <summary>The names of the clips played since Reset, in order.</summary>
		public static List<string> Played = new List<string>();

		public AudioClip clip;
		public bool mute;
		public bool loop;
		public float volume = 1f;
		public bool playOnAwake = true;
		[NonSerialized] bool mPlaying;
		[NonSerialized] double mStart;

		/// <summary>True from Play until Stop, or until the clip's length has passed when it does not loop.</summary>
		public bool isPlaying
		{
			get { return mPlaying && (loop || clip == null || EngineLoop.sTime < mStart + clip.length); }
		}

		public void Play()
		{
			mPlaying = true;
			mStart = EngineLoop.sTime;
			Record(clip);
		}

		public void Stop()
		{
			mPlaying = false;
		}

		public void PlayOneShot(AudioClip c)
		{
			Record(c);
		}

		void Record(AudioClip c)
		{
			if (!mute && c != null)
			{
				Played.Add(c.name);
				Console.WriteLine("sound: " + c.name);
			}
		}

		internal override void EngineEnable()
		{
			if (playOnAwake && clip != null)
				Play();
		}
	}
}
