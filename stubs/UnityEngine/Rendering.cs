// Stand-in for Unity's rendering objects: renderers, materials, meshes, sprites, text meshes, projectors
// and textures are kept as data (enabled state, texture offsets, mesh vertices and bounds); nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
		private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		private readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			offsets = new Dictionary<string, Vector2>(source.offsets);
			scales = new Dictionary<string, Vector2>(source.scales);
		}

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 v;
			return offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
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

	public class Mesh : Object
	{
		private Vector3[] verts = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public Vector3[] normals = new Vector3[0];
		public Bounds bounds;

		// like Unity, assigning vertices recalculates the bounds
		public Vector3[] vertices { get { return verts; } set { verts = value; RecalculateBounds(); } }

		public void RecalculateBounds()
		{
			if (verts.Length == 0) {
				bounds = new Bounds(Vector3.zero, Vector3.zero);
				return;
			}
			Vector3 min = verts[0], max = verts[0];
			foreach (Vector3 v in verts) {
				min = new Vector3(System.Math.Min(min.x, v.x), System.Math.Min(min.y, v.y), System.Math.Min(min.z, v.z));
				max = new Vector3(System.Math.Max(max.x, v.x), System.Math.Max(max.y, v.y), System.Math.Max(max.z, v.z));
			}
			bounds = new Bounds((min + max) * 0.5f, max - min);
		}

		// each vertex normal is the normalized sum of the normals of the triangles using it
		public void RecalculateNormals()
		{
			Vector3[] sums = new Vector3[verts.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3) {
				Vector3 a = verts[triangles[i]], b = verts[triangles[i + 1]], c = verts[triangles[i + 2]];
				Vector3 n = Vector3.Cross(b - a, c - a);
				for (int k = 0; k < 3; k++)
					sums[triangles[i + k]] += n;
			}
			for (int i = 0; i < sums.Length; i++)
				sums[i] = sums[i].normalized;
			normals = sums;
		}

		internal Mesh Copy()
		{
			return new Mesh { name = name, verts = (Vector3[])verts.Clone(), triangles = (int[])triangles.Clone(), uv = (Vector2[])uv.Clone(), normals = (Vector3[])normals.Clone(), bounds = bounds };
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		private bool ownMesh;

		// like Unity, the first read gives this filter its own copy of the shared mesh
		public Mesh mesh
		{
			get
			{
				if (!ownMesh && sharedMesh != null)
					sharedMesh = sharedMesh.Copy();
				ownMesh = sharedMesh != null;
				return sharedMesh;
			}
			set
			{
				sharedMesh = value;
				ownMesh = true;
			}
		}
	}

	public class Renderer : Component
	{
		[SerializeField] private bool m_Enabled = true;
		public Material sharedMaterial;
		private bool ownMaterial;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }

		// like Unity, the first read gives this renderer its own copy of the shared material
		public Material material
		{
			get
			{
				if (!ownMaterial && sharedMaterial != null)
					sharedMaterial = new Material(sharedMaterial);
				ownMaterial = sharedMaterial != null;
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				ownMaterial = true;
			}
		}

		// the world box around the mesh of this object's MeshFilter, else an empty box at the position
		public Bounds bounds
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				if (filter == null || filter.sharedMesh == null)
					return new Bounds(transform.position, Vector3.zero);
				Bounds local = filter.sharedMesh.bounds;
				return Physics.WorldBox(transform, local.center, local.size);
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Projector : Behaviour
	{
		public Material material;
		public float farClipPlane = 1000f;
	}
}
