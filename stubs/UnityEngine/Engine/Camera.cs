// Stand-in for Unity's Camera: renders nothing; holds its settings and projects points with its transform, field of view and Screen's size.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

		public RenderTexture targetTexture;

		// The first active, enabled camera, else null.
		public static Camera main
		{
			get
			{
				Camera[] cameras = allCameras;
				return (cameras.Length > 0) ? cameras[0] : null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> result = new List<Camera>();
				foreach (Camera camera in Object.FindObjectsOfType<Camera>())
				{
					if (camera.isActiveAndEnabled)
					{
						result.Add(camera);
					}
				}
				return result.ToArray();
			}
		}

		public float aspect
		{
			get
			{
				if (targetTexture != null && targetTexture.height > 0)
				{
					return (float)targetTexture.width / (float)targetTexture.height;
				}
				return (float)Screen.width / (float)Screen.height;
			}
		}

		// z is the distance in front of the camera, in world units.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfHeight = local.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			if (halfHeight == 0f)
			{
				return new Vector3(0.5f, 0.5f, local.z);
			}
			float halfWidth = halfHeight * aspect;
			return new Vector3(0.5f + local.x / (2f * halfWidth), 0.5f + local.y / (2f * halfHeight), local.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 viewport = WorldToViewportPoint(position);
			return new Vector3(viewport.x * PixelWidth(), viewport.y * PixelHeight(), viewport.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / PixelWidth(), position.y / PixelHeight(), position.z);
		}

		// Nothing is drawn.
		public void Render()
		{
		}

		private float PixelWidth()
		{
			return (targetTexture != null) ? targetTexture.width : Screen.width;
		}

		private float PixelHeight()
		{
			return (targetTexture != null) ? targetTexture.height : Screen.height;
		}
	}
}
