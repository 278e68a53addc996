// Stand-in for the Unity engine's Physics (UnityEngine): a ray hits the nearest Collider whose unit box, placed and scaled by its Transform, holds in x/y the point where the ray crosses the box's z plane.
namespace UnityEngine
{
	public class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return SphereCast(ray, 0f, out hitInfo, float.PositiveInfinity, -1);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return SphereCast(ray, 0f, out hitInfo, distance, layerMask);
		}

		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool hit = false;
			foreach (GameObject g in Engine.SceneObjects())
			{
				Collider c = g.GetComponent<Collider>();
				if (c == null || !g.active || (layerMask & (1 << g.layer)) == 0)
					continue;
				Vector3 p = g.transform.position;
				Vector3 s = Vector3.one;
				for (Transform t = g.transform; t != null; t = t.parent)
					s = Vector3.Scale(s, t.localScale);
				if (ray.direction.z == 0f)
					continue;
				float d = (p.z - ray.origin.z) / ray.direction.z;
				Vector3 at = ray.GetPoint(d);
				if (d < 0f || d > distance || (hit && d >= hitInfo.distance))
					continue;
				if (System.Math.Abs(at.x - p.x) > System.Math.Abs(s.x) / 2f + radius || System.Math.Abs(at.y - p.y) > System.Math.Abs(s.y) / 2f + radius)
					continue;
				hit = true;
				hitInfo.collider = c;
				hitInfo.distance = d;
				hitInfo.point = at;
			}
			return hit;
		}
	}
}
