// Stand-in for Unity Standard Assets' MeshCombineUtility: merges mesh instances into one mesh in a common space.
using UnityEngine;

public class MeshCombineUtility
{
	public struct MeshInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}

	// The stand-in Mesh holds triangle lists only, so generateStrips gives the same triangle list.
	public static Mesh Combine(MeshInstance[] combines, bool generateStrips)
	{
		int vertexCount = 0, triangleCount = 0;
		foreach (MeshInstance c in combines)
		{
			vertexCount += c.mesh.vertexCount;
			triangleCount += c.mesh.GetTriangles(c.subMeshIndex).Length;
		}

		Vector3[] vertices = new Vector3[vertexCount];
		Vector3[] normals = new Vector3[vertexCount];
		Vector2[] uv = new Vector2[vertexCount];
		int[] triangles = new int[triangleCount];
		int v = 0, t = 0;
		foreach (MeshInstance c in combines)
		{
			Mesh m = c.mesh;
			for (int i = 0; i < m.vertexCount; i++)
			{
				vertices[v + i] = c.transform.MultiplyPoint(m.vertices[i]);
				if (i < m.normals.Length) normals[v + i] = c.transform.MultiplyVector(m.normals[i]).normalized;
				if (i < m.uv.Length) uv[v + i] = m.uv[i];
			}
			foreach (int index in m.GetTriangles(c.subMeshIndex))
				triangles[t++] = index + v;
			v += m.vertexCount;
		}

		Mesh mesh = new Mesh();
		mesh.vertices = vertices;
		mesh.normals = normals;
		mesh.uv = uv;
		mesh.triangles = triangles;
		return mesh;
	}
}
