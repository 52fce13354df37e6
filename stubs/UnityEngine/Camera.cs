// Stand-in for the Unity engine (UnityEngine) written for this project: Camera with real
// perspective / orthographic conversions between world, viewport and screen (720 x 1280) points.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float depth { get; set; }

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneObjects())
					if (go.tag == "MainCamera" && go.activeInHierarchy)
						foreach (Camera c in go.GetComponents<Camera>()) if (c.enabled) return c;
				return null;
			}
		}
		// half extents of the view at distance z (camera space)
		void HalfSize(float z, out float hw, out float hh)
		{
			hh = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
			// The aspect always comes from the fixed screen size in this stub. Unity uses
			// Camera.aspect, which defaults to the screen's aspect but can be set, along with the
			// camera's viewport rect.
			hw = hh * ((float)Screen.width / Screen.height);
		}
		Vector3 ToCamera(Vector3 world) { return Quaternion.Inverse(transform.rotation) * (world - transform.position); }
		Vector3 FromCamera(Vector3 local) { return transform.position + transform.rotation * local; }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 v = ToCamera(position);
			float hw, hh;
			HalfSize(v.z, out hw, out hh);
			if (hw == 0 || hh == 0) return new Vector3(0.5f, 0.5f, v.z);
			return new Vector3((v.x / hw + 1f) * 0.5f, (v.y / hh + 1f) * 0.5f, v.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float hw, hh;
			HalfSize(position.z, out hw, out hh);
			return FromCamera(new Vector3((position.x * 2f - 1f) * hw, (position.y * 2f - 1f) * hh, position.z));
		}
		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		}
		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 dir = orthographic ? transform.forward : (near - transform.position);
			return new Ray(near, dir.normalized);
		}
		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
	}
}
