// Stand-in for the Unity engine's Camera (UnityEngine): an orthographic camera mapping screen pixels to world units;
// orthographicSize is half the view height in world units, the view looks along the transform's forward.
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = (Camera)go.GetComponent(typeof(Camera));
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		// z of the screen point is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unitsPerPixel = orthographicSize * 2f / Screen.height;
			Quaternion r = transform.rotation;
			return transform.position
				+ r * new Vector3((position.x - Screen.width * 0.5f) * unitsPerPixel, (position.y - Screen.height * 0.5f) * unitsPerPixel, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float pixelsPerUnit = Screen.height / (orthographicSize * 2f);
			return new Vector3(v.x * pixelsPerUnit + Screen.width * 0.5f, v.y * pixelsPerUnit + Screen.height * 0.5f, v.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(origin, transform.rotation * Vector3.forward);
		}
	}
}
