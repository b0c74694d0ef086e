// Stand-in for the Unity engine: GUI elements, TextMesh, Camera and the IMGUI calls.
using System;

namespace UnityEngine
{
	/// <summary>A Unity 4 screen element placed by transform.position x,y in 0..1 of the screen.</summary>
	public class GUIElement : Behaviour
	{
		/// <summary>The element's box on the screen in pixels (y up).</summary>
		public virtual Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width - 50f, p.y * Screen.height - 20f, 100f, 40f);
		}

		/// <summary>True when the screen point lies inside the element's box.</summary>
		public bool HitTest(Vector3 screenPosition)
		{
			return GetScreenRect().Contains(screenPosition);
		}
	}

	/// <summary>A line of text; its box is centred on the position, 12 px a character (at least 40) by 24 px.</summary>
	public sealed class GUIText : GUIElement
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		Material mMaterial;

		public Material material
		{
			get
			{
				if (mMaterial == null)
				{
					mMaterial = new Material();
					mMaterial.name = "Font Material";
				}
				return mMaterial;
			}
			set { mMaterial = value; }
		}

		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			float w = Math.Max(40f, 12f * (text == null ? 0 : text.Length));
			return new Rect(p.x * Screen.width - w * 0.5f, p.y * Screen.height - 12f, w, 24f);
		}
	}

	/// <summary>A picture; its box is (x*960 + inset.x, y*640 + inset.y, inset.width, inset.height), or 100 x 40 centred when the inset has no size.</summary>
	public sealed class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		public override Rect GetScreenRect()
		{
			if (pixelInset.width == 0f || pixelInset.height == 0f)
				return base.GetScreenRect();
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	/// <summary>Text placed in the 3D world.</summary>
	public sealed class TextMesh : Component
	{
		public string text = "";
	}

	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}

	/// <summary>A perspective camera looking along its transform's forward, over the 960 x 640 screen.</summary>
	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float aspect = 1.5f;
		public float depth;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

		/// <summary>The first enabled camera on an active object tagged "MainCamera", else the first enabled camera.</summary>
		public static Camera main
		{
			get
			{
				Camera any = null;
				for (int i = 0; i < EngineLoop.sComponents.Count; i++)
				{
					Camera c = EngineLoop.sComponents[i] as Camera;
					if (c != null && !c.mDestroyed && c.mEnabled && c.mGameObject.activeInHierarchy)
					{
						if (c.mGameObject.mTag == "MainCamera")
							return c;
						if (any == null)
							any = c;
					}
				}
				return any;
			}
		}

		float TanHalf()
		{
			return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		/// <summary>x,y in 0..1 across the view, z the distance in front of the camera.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float z = Math.Abs(p.z) < 1e-6f ? 1e-6f : p.z;
			float t = TanHalf();
			return new Vector3(0.5f + 0.5f * p.x / (z * t * aspect), 0.5f + 0.5f * p.y / (z * t), p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return ViewportToScreenPoint(WorldToViewportPoint(position));
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			return new Vector3(position.x * Screen.width, position.y * Screen.height, position.z);
		}

		/// <summary>The ray from the near plane through the screen point.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float t = TanHalf();
			Vector3 d = new Vector3((position.x / Screen.width * 2f - 1f) * t * aspect, (position.y / Screen.height * 2f - 1f) * t, 1f);
			Vector3 w = transform.rotation * d;
			return new Ray(transform.position + w * nearClipPlane, w);
		}
	}

	/// <summary>Option for GUILayout calls; ignored.</summary>
	public sealed class GUILayoutOption
	{
	}

	/// <summary>Immediate-mode GUI; nothing is drawn.</summary>
	public static class GUI
	{
		public static int depth;
		public static Color color = Color.white;
	}

	/// <summary>Immediate-mode layout GUI; nothing is drawn and buttons are never pressed.</summary>
	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options)
		{
		}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			return false;
		}
	}
}
