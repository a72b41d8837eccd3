// Stand-in for the Unity engine: renderers, materials, meshes, textures, sprites, particle systems and cameras. Values are kept; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		bool m_Enabled = true;
		Material[] m_Materials = new Material[0];
		bool m_Instanced;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set
			{
				Material[] mats = m_Materials.Length > 0 ? (Material[])m_Materials.Clone() : new Material[1];
				mats[0] = value;
				m_Materials = mats;
				m_Instanced = false;
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])m_Materials.Clone(); }
			set
			{
				m_Materials = value == null ? new Material[0] : (Material[])value.Clone();
				m_Instanced = false;
			}
		}

		// As in Unity, the first use gives this renderer its own copy of its materials.
		public Material material
		{
			get
			{
				if (!m_Instanced)
				{
					Material[] mats = m_Materials.Length > 0 ? (Material[])m_Materials.Clone() : new Material[1];
					for (int i = 0; i < mats.Length; i++)
						mats[i] = mats[i] == null ? new Material() : new Material(mats[i]);
					m_Materials = mats;
					m_Instanced = true;
				}
				return m_Materials[0];
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class MeshFilter : Component
	{
		Mesh m_Mesh;

		/// <summary>
		/// The same object is returned as sharedMesh, and a null mesh is replaced by a new empty
		/// one; Unity's getter instead duplicates an assigned shared mesh on first use and keeps
		/// that copy for this filter.
		/// </summary>
		public Mesh mesh
		{
			get
			{
				if (m_Mesh == null)
					m_Mesh = new Mesh();
				return m_Mesh;
			}
			set { m_Mesh = value; }
		}

		public Mesh sharedMesh
		{
			get { return m_Mesh; }
		}
	}

	// No geometry is kept.
	public sealed class Mesh : Object
	{
		/// <summary>
		/// Unity fills this mesh with the meshes in combine, each moved by its transform matrix;
		/// here the call changes nothing.
		/// </summary>
		public void CombineMeshes(CombineInstance[] combine)
		{
		}

		public void Optimize()
		{
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		internal Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
			scales = new Dictionary<string, Vector2>(source.scales);
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { Texture t; return textures.TryGetValue("_MainTex", out t) ? t : null; }
			set { textures["_MainTex"] = value; }
		}

		public Vector2 mainTextureOffset
		{
			get { Vector2 v; return offsets.TryGetValue("_MainTex", out v) ? v : new Vector2(0f, 0f); }
			set { SetTextureOffset("_MainTex", value); }
		}

		public Color GetColor(string propertyName)
		{
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : new Color(1f, 1f, 1f, 1f);
		}

		public void SetColor(string propertyName, Color color)
		{
			colors[propertyName] = color;
		}

		public void SetFloat(string propertyName, float value)
		{
			floats[propertyName] = value;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			offsets[propertyName] = offset;
		}

		public void SetTextureScale(string propertyName, Vector2 scale)
		{
			scales[propertyName] = scale;
		}
	}

	public class Texture : Object
	{
		internal int m_Width, m_Height;

		public int width { get { return m_Width; } }
		public int height { get { return m_Height; } }
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			m_Width = width;
			m_Height = height;
		}

		// Reads the size from a PNG header; other data gives Unity's 8x8 placeholder size.
		public bool LoadImage(byte[] data)
		{
			// Only PNG data is recognised: Unity's LoadImage also decodes JPG, which here returns
			// false and keeps the 8x8 size.
			bool png = data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == 0x50 && data[2] == 0x4E && data[3] == 0x47;
			m_Width = png ? (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19] : 8;
			m_Height = png ? (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23] : 8;
			return png;
		}
	}

	public sealed class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			// The texture, rect and pivot are ignored, so the sprite holds none of them; in Unity
			// the sprite keeps its texture, rect and pivot.
			return new Sprite();
		}
	}

	public class ParticleSystem : Component
	{
		/// <summary>
		/// Play, Stop and Clear have empty bodies, so no particle is ever emitted or removed,
		/// unlike Unity, where they start and stop emission and clear live particles.
		/// </summary>
		public void Play()
		{
		}

		public void Play(bool withChildren)
		{
		}

		public void Stop()
		{
		}

		public void Stop(bool withChildren)
		{
		}

		public void Clear(bool withChildren)
		{
		}
	}

	// A perspective camera looking along its forward (+z) axis.
	public class Camera : Behaviour
	{
		float m_FieldOfView = 60f;

		// The first enabled camera tagged "MainCamera", else the first enabled camera.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Object o in Object.FindObjectsOfType(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (!c.enabled)
						continue;
					if (c.gameObject.tag == "MainCamera")
						return c;
					if (first == null)
						first = c;
				}
				// Returning an untagged camera differs from Unity, where Camera.main is null when
				// no enabled camera is tagged MainCamera.
				return first;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float t = HalfHeight();
			float aspect = (float)Screen.width / Screen.height;
			float sx = p.x / (p.z * t * aspect);
			float sy = p.y / (p.z * t);
			return new Vector3((sx + 1f) * 0.5f * Screen.width, (sy + 1f) * 0.5f * Screen.height, p.z);
		}

		// The world point seen at screenPoint at the same depth as worldPoint (inverse of WorldToScreenPoint).
		internal Vector3 ScreenPointAtDepthOf(Vector2 screenPoint, Vector3 worldPoint)
		{
			float z = (Quaternion.Inverse(transform.rotation) * (worldPoint - transform.position)).z;
			float t = HalfHeight();
			float aspect = (float)Screen.width / Screen.height;
			float x = (screenPoint.x / Screen.width * 2f - 1f) * z * t * aspect;
			float y = (screenPoint.y / Screen.height * 2f - 1f) * z * t;
			return transform.rotation * new Vector3(x, y, z) + transform.position;
		}

		float HalfHeight()
		{
			return (float)System.Math.Tan(m_FieldOfView * 0.5f * System.Math.PI / 180.0);
		}
	}
}
