// Stand-in for the Unity engine: meshes hold their arrays, copied on set and on get; nothing is rendered.
namespace UnityEngine
{
	public class Mesh
	{
		private Vector3[] _vertices = new Vector3[ 0 ];
		private Vector2[] _uv = new Vector2[ 0 ];
		private int[] _triangles = new int[ 0 ];

		public Vector3[] vertices { get { return (Vector3[]) _vertices.Clone(); } set { _vertices = (Vector3[]) value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[]) _uv.Clone(); } set { _uv = (Vector2[]) value.Clone(); } }
		public int[] triangles { get { return (int[]) _triangles.Clone(); } set { _triangles = (int[]) value.Clone(); } }

		public void Clear()
		{
			_vertices = new Vector3[ 0 ];
			_uv = new Vector2[ 0 ];
			_triangles = new int[ 0 ];
		}

		// Bounds and normals are for a renderer, and there is none here
		public void RecalculateBounds()
		{
		}

		public void RecalculateNormals()
		{
		}
	}

	public class MeshFilter : Component
	{
		private Mesh _mesh;

		// One mesh, made on first use
		public Mesh mesh { get { return sharedMesh; } }
		/// <summary>
		/// Here mesh returns this same mesh; Unity's mesh first copies sharedMesh.
		/// </summary>
		public Mesh sharedMesh { get { return _mesh ?? ( _mesh = new Mesh() ); } }
	}

	public class MeshRenderer : Component
	{
		public bool enabled = true;
	}
}
