// Stand-in for UnityEngine's rendering types: Camera, Renderer and its kinds, Material, Shader, Texture, Mesh,
// MeshFilter, CombineInstance, LineRenderer, Light, particles, GUIElement, GUITexture and GUIText. They hold data;
// nothing is drawn.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public int cullingMask = -1;

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		/// <summary>World units per screen pixel at the given distance in front of the camera.</summary>
		float UnitsPerPixel(float depth)
		{
			float viewHeight = orthographic
				? 2f * orthographicSize
				: 2f * depth * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return viewHeight / Screen.height;
		}

		/// <summary>Screen pixels from the lower left corner; z is the distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float upp = UnitsPerPixel(local.z);
			if (upp == 0f) upp = 1f;
			return new Vector3(local.x / upp + Screen.width * 0.5f, local.y / upp + Screen.height * 0.5f, local.z);
		}

		/// <summary>The world point at the screen position, position.z in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float upp = UnitsPerPixel(position.z);
			Vector3 local = new Vector3((position.x - Screen.width * 0.5f) * upp, (position.y - Screen.height * 0.5f) * upp, position.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 direction = orthographic ? transform.rotation * Vector3.forward : origin - transform.position;
			return new Ray(origin, direction);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] rendererMaterials = new Material[0];

		public Material sharedMaterial
		{
			get { return rendererMaterials.Length > 0 ? rendererMaterials[0] : null; }
			set { SetMaterial(value, false); }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])rendererMaterials.Clone(); }
			set { rendererMaterials = value != null ? (Material[])value.Clone() : new Material[0]; }
		}

		/// <summary>As in Unity, the first read gives this renderer its own copy, named "... (Instance)", of a
		/// material it shares; a renderer without one gets a new material.</summary>
		public Material material
		{
			get
			{
				if (rendererMaterials.Length == 0) SetMaterial(new Material((Shader)null), true);
				else rendererMaterials[0] = Own(rendererMaterials[0]);
				return rendererMaterials[0];
			}
			set { SetMaterial(value, true); }
		}

		public Material[] materials
		{
			get
			{
				for (int i = 0; i < rendererMaterials.Length; i++) rendererMaterials[i] = Own(rendererMaterials[i]);
				return (Material[])rendererMaterials.Clone();
			}
			set
			{
				sharedMaterials = value;
				foreach (Material m in rendererMaterials) if (m != null) m.owner = this;
			}
		}

		void SetMaterial(Material m, bool owned)
		{
			if (rendererMaterials.Length == 0) rendererMaterials = new Material[1];
			rendererMaterials[0] = m;
			if (owned && m != null) m.owner = this;
		}

		Material Own(Material m)
		{
			if (m == null || m.owner == this) return m;
			Material copy = new Material(m);
			copy.name = m.name + " (Instance)";
			copy.owner = this;
			return copy;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones = new Transform[0];
		public Mesh sharedMesh;
	}

	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[0];
		Color startColor = Color.white;
		Color endColor = Color.white;
		float startWidth = 1f;
		float endWidth = 1f;

		public void SetVertexCount(int count) { Array.Resize(ref positions, Math.Max(0, count)); }

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= positions.Length) throw new IndexOutOfRangeException("LineRenderer.SetPosition index out of bounds!");
			positions[index] = position;
		}

		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public class Material : Object
	{
		/// <summary>The renderer that made or was given this material as its own (see Renderer.material).</summary>
		[NonSerializedCopy] internal Renderer owner;

		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset = new Vector2(0f, 0f);
		public Vector2 mainTextureScale = new Vector2(1f, 1f);

		public Material(Shader shader)
		{
			this.shader = shader;
			name = "";
		}

		public Material(Material source)
		{
			shader = source.shader;
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
			name = source.name;
		}

		/// <summary>"_Color" is the material's color; other properties are not kept.</summary>
		public void SetColor(string propertyName, Color value)
		{
			if (propertyName == "_Color") color = value;
		}
	}

	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			Shader s = new Shader();
			s.name = name;
			return s;
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		/// <summary>The image that LoadImage was given.</summary>
		byte[] imageBytes;

		public Texture2D()
		{
			name = "";
		}

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			name = "";
		}

		/// <summary>Keeps the bytes; a PNG's header gives the size.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null) return false;
			imageBytes = (byte[])data.Clone();
			if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
			{
				width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			}
			return true;
		}

		/// <summary>The loaded PNG, else a blank (transparent) 1x1 PNG.</summary>
		public byte[] EncodeToPNG()
		{
			if (imageBytes != null && imageBytes.Length >= 8 && imageBytes[0] == 0x89 && imageBytes[1] == (byte)'P')
				return (byte[])imageBytes.Clone();
			return Convert.FromBase64String(BlankPng);
		}

		const string BlankPng = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR42mNgAAIAAAUAAen63NgAAAAASUVORK5CYII=";
	}

	public class Mesh : Object
	{
		public Mesh()
		{
			name = "";
		}

		/// <summary>Nothing is drawn, so the merged mesh keeps no geometry.</summary>
		public void CombineMeshes(CombineInstance[] combine)
		{
		}

		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;

		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class ParticleSystem : Component
	{
	}

	public class ParticleEmitter : Component
	{
	}

	public class GUIElement : Behaviour
	{
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Rect pixelInset;
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public int fontSize;
		public Vector2 pixelOffset;
	}
}
