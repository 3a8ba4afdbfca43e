// Stand-in for Unity's Physics: queries answer from the enabled SphereColliders and BoxColliders of
// active objects in loaded scenes (a box turns with its transform; scale is the lossy scale); a ray
// that starts inside a collider does not hit it, as in Unity. After each frame's updates the player
// sends OnTriggerEnter when a trigger begins to overlap another collider and one of the two has a
// Rigidbody, unless the layer collision matrix keeps their layers apart: the project's physics
// settings (ProjectSettings/Physics.json next to the build) set it. No dynamics: forces and gravity move nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public class Physics
	{
		// Unity's Physics.DefaultRaycastLayers: all but Ignore Raycast.
		private const int DefaultRaycastLayers = -5;

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		public static bool queriesHitTriggers = true;

		// A collider in world space: a sphere (center, radius) or a box (center, rotation, half size).
		private struct Shape
		{
			internal Collider collider;
			internal bool sphere;
			internal Vector3 center;
			internal Quaternion rotation;
			internal Vector3 half;
			internal float radius;
		}

		// The trigger pairs that overlapped after the last frame.
		private static readonly HashSet<(Collider, Collider)> s_Overlaps = new HashSet<(Collider, Collider)>();

		// The layer collision matrix: pairs of layers whose colliders never touch.
		private static readonly bool[,] s_IgnoredLayers = ProjectLayerMatrix();

		// From {"IgnoreLayerCollision": [[layer1, layer2], ...]}.
		private static bool[,] ProjectLayerMatrix()
		{
			bool[,] ignored = new bool[32, 32];
			string file = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "Physics.json");
			if (!File.Exists(file)) return ignored;
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
			{
				foreach (JsonElement pair in doc.RootElement.GetProperty("IgnoreLayerCollision").EnumerateArray())
				{
					int a = pair[0].GetInt32(), b = pair[1].GetInt32();
					ignored[a, b] = ignored[b, a] = true;
				}
			}
			return ignored;
		}


		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Cast(origin, direction.normalized, maxDistance, layerMask, out hitInfo);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Cast(ray.origin, ray.direction, maxDistance, DefaultRaycastLayers, out hitInfo);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Cast(ray.origin, ray.direction, maxDistance, layerMask, out hitInfo);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			return Cast(start, (end - start).normalized, (end - start).magnitude, layerMask, out hitInfo);
		}

		public static bool CheckSphere(Vector3 position, float radius, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
		{
			foreach (Shape s in Shapes(layerMask, queryTriggerInteraction))
			{
				if (SphereTouches(s, position, radius)) return true;
			}
			return false;
		}

		public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask)
		{
			int count = 0;
			foreach (Shape s in Shapes(layerMask, QueryTriggerInteraction.UseGlobal))
			{
				if (count < results.Length && SphereTouches(s, position, radius)) results[count++] = s.collider;
			}
			return count;
		}

		// The nearest hit along the unit direction within maxDistance.
		private static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			if (direction == Vector3.zero) return false;
			bool found = false;
			foreach (Shape s in Shapes(layerMask, QueryTriggerInteraction.UseGlobal))
			{
				RaycastHit hit;
				if (RayHits(s, origin, direction, out hit) && hit.distance <= maxDistance && (!found || hit.distance < hitInfo.distance))
				{
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}

		private static List<Shape> Shapes(int layerMask, QueryTriggerInteraction query)
		{
			bool triggers = query == QueryTriggerInteraction.Collide || (query == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
			List<Shape> shapes = new List<Shape>();
			foreach (GameObject go in Engine.s_Objects)
			{
				if (go.m_Destroyed || (layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components)
				{
					Collider col = c as Collider;
					if (col != null && col.enabled && (triggers || !col.isTrigger) && (col is SphereCollider || col is BoxCollider)) shapes.Add(ShapeOf(col));
				}
			}
			return shapes;
		}

		private static Shape ShapeOf(Collider c)
		{
			Shape s = new Shape();
			s.collider = c;
			s.rotation = c.transform.rotation;
			Vector3 scale = c.transform.lossyScale;
			scale = new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z));
			SphereCollider sphere = c as SphereCollider;
			if (sphere != null)
			{
				s.sphere = true;
				s.center = c.WorldCenter(sphere.center);
				s.radius = sphere.radius * Mathf.Max(scale.x, Mathf.Max(scale.y, scale.z));
			}
			else
			{
				BoxCollider box = (BoxCollider)c;
				s.center = c.WorldCenter(box.center);
				s.half = Vector3.Scale(box.size, scale) * 0.5f;
			}
			return s;
		}

		private static float[] Axes(Vector3 v)
		{
			return new float[] { v.x, v.y, v.z };
		}

		// Where the ray (unit direction) enters the shape; none if it starts inside or misses.
		private static bool RayHits(Shape s, Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			Quaternion inverse = Quaternion.Inverse(s.rotation);
			Vector3 o = inverse * (origin - s.center);
			Vector3 d = inverse * direction;
			float t;
			Vector3 normal;
			if (s.sphere)
			{
				float b = Vector3.Dot(o, d);
				float c = o.sqrMagnitude - s.radius * s.radius;
				float discriminant = b * b - c;
				if (c <= 0f || b >= 0f || discriminant < 0f) return false;
				t = -b - (float)Math.Sqrt(discriminant);
				normal = (o + d * t).normalized;
			}
			else
			{
				float[] oa = Axes(o), da = Axes(d), ha = Axes(s.half);
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				int axis = 0;
				for (int i = 0; i < 3; i++)
				{
					if (Math.Abs(da[i]) < 1E-08f)
					{
						if (Math.Abs(oa[i]) > ha[i]) return false;
						continue;
					}
					float near = (-Math.Sign(da[i]) * ha[i] - oa[i]) / da[i];
					if (near > enter)
					{
						enter = near;
						axis = i;
					}
					exit = Math.Min(exit, (Math.Sign(da[i]) * ha[i] - oa[i]) / da[i]);
				}
				if (enter <= 0f || enter > exit) return false;
				t = enter;
				float[] n = new float[3];
				n[axis] = -Math.Sign(da[axis]);
				normal = new Vector3(n[0], n[1], n[2]);
			}
			hit.point = origin + direction * t;
			hit.normal = s.rotation * normal;
			hit.distance = t;
			hit.collider = s.collider;
			return true;
		}

		// Whether the sphere touches the shape.
		private static bool SphereTouches(Shape s, Vector3 center, float radius)
		{
			if (s.sphere) return (center - s.center).sqrMagnitude <= (radius + s.radius) * (radius + s.radius);
			Vector3 local = Quaternion.Inverse(s.rotation) * (center - s.center);
			Vector3 closest = new Vector3(Mathf.Clamp(local.x, -s.half.x, s.half.x), Mathf.Clamp(local.y, -s.half.y, s.half.y), Mathf.Clamp(local.z, -s.half.z, s.half.z));
			return (local - closest).sqrMagnitude <= radius * radius;
		}

		private static bool Overlap(Shape a, Shape b)
		{
			if (a.sphere) return SphereTouches(b, a.center, a.radius);
			if (b.sphere) return SphereTouches(a, b.center, b.radius);
			// Two boxes: separated along none of their 3 + 3 face normals and 9 edge cross products.
			Vector3[] axesA = { a.rotation * Vector3.right, a.rotation * Vector3.up, a.rotation * Vector3.forward };
			Vector3[] axesB = { b.rotation * Vector3.right, b.rotation * Vector3.up, b.rotation * Vector3.forward };
			List<Vector3> axes = new List<Vector3>(axesA);
			axes.AddRange(axesB);
			foreach (Vector3 u in axesA)
			{
				foreach (Vector3 v in axesB) axes.Add(Vector3.Cross(u, v));
			}
			float[] ha = Axes(a.half), hb = Axes(b.half);
			foreach (Vector3 axis in axes)
			{
				if (axis.sqrMagnitude < 1E-08f) continue;
				float reach = 0f;
				for (int i = 0; i < 3; i++) reach += ha[i] * Math.Abs(Vector3.Dot(axesA[i], axis)) + hb[i] * Math.Abs(Vector3.Dot(axesB[i], axis));
				if (Math.Abs(Vector3.Dot(b.center - a.center, axis)) > reach) return false;
			}
			return true;
		}

		// After the frame's updates: OnTriggerEnter to both colliders' objects (and their Rigidbodies' objects) for
		// each pair that begins to overlap, one of them a trigger and one of them with a Rigidbody (not the same one).
		internal static void SendTriggers()
		{
			List<Shape> shapes = Shapes(~0, QueryTriggerInteraction.Collide);
			List<Rigidbody> bodies = shapes.ConvertAll(s => s.collider.GetComponentInParent<Rigidbody>());
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < shapes.Count; i++)
			{
				for (int j = i + 1; j < shapes.Count; j++)
				{
					Collider a = shapes[i].collider, b = shapes[j].collider;
					if ((!a.isTrigger && !b.isTrigger) || (object)bodies[i] == bodies[j] || s_IgnoredLayers[a.gameObject.layer, b.gameObject.layer] || !Overlap(shapes[i], shapes[j])) continue;
					overlaps.Add((a, b));
					if (!s_Overlaps.Contains((a, b)) && !s_Overlaps.Contains((b, a))) entered.Add((a, b));
				}
			}
			s_Overlaps.Clear();
			s_Overlaps.UnionWith(overlaps);
			foreach ((Collider a, Collider b) in entered)
			{
				SendTrigger(a, b);
				SendTrigger(b, a);
			}
		}

		internal static void Reset()
		{
			s_Overlaps.Clear();
		}

		private static void SendTrigger(Collider target, Collider other)
		{
			if (target.m_Destroyed) return;
			SendTrigger(target.gameObject, other);
			Rigidbody body = target.GetComponentInParent<Rigidbody>();
			if (body != null && body.gameObject != target.gameObject) SendTrigger(body.gameObject, other);
		}

		// Trigger messages reach disabled scripts too, as in Unity.
		private static void SendTrigger(GameObject go, Collider other)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_Destroyed) Engine.Send(mb, "OnTriggerEnter", other);
			}
		}
	}
}
