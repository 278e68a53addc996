// Stand-in for the Unity engine's Mesh and MeshFilter (UnityEngine): vertex data and sub-mesh triangle lists.
namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		/// <summary>
		/// Fields, not copies as in Unity: editing vertices[i] changes this mesh.
		/// </summary>
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		int[][] subMeshes = { new int[0] };

		public int vertexCount { get { return vertices.Length; } }

		public int subMeshCount
		{
			get { return subMeshes.Length; }
			set
			{
				int[][] next = new int[value][];
				for (int i = 0; i < value; i++) next[i] = i < subMeshes.Length ? subMeshes[i] : new int[0];
				subMeshes = next;
			}
		}

		// All sub-meshes' triangles together; setting them leaves one sub-mesh.
		public int[] triangles
		{
			get
			{
				System.Collections.Generic.List<int> all = new System.Collections.Generic.List<int>();
				foreach (int[] s in subMeshes) all.AddRange(s);
				return all.ToArray();
			}
			set { subMeshes = new int[][] { (int[])value.Clone() }; }
		}

		public int[] GetTriangles(int submesh) { return (int[])subMeshes[submesh].Clone(); }
		public void SetTriangles(int[] triangles, int submesh) { subMeshes[submesh] = (int[])triangles.Clone(); }
	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh;
		/// <summary>
		/// Gives sharedMesh itself; Unity copies it on first access.
		/// </summary>
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}
}
