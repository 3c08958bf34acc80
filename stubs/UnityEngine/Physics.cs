// Stand-in for the game engine's physics: rays against box colliders, trigger enter between a
// rigidbody's colliders and trigger colliders, and rigidbodies moved by velocity and gravity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		static List<BoxCollider> Boxes(List<Component> all)
		{
			return all.FindAll(c => c is BoxCollider b && b.enabled && Engine.Live(b)).ConvertAll(c => (BoxCollider)c);
		}

		/// <summary>
		/// Only enabled BoxColliders can be hit here, while Unity's Raycast tests colliders of
		/// every shape.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			List<Component> all = new List<Component>();
			foreach (GameObject o in Engine.SceneObjects())
				all.AddRange(o.components);
			hit = new RaycastHit();
			float nearest = distance;
			foreach (BoxCollider box in Boxes(all))
			{
				if ((layerMask & (1 << box.gameObject.layer)) == 0)
					continue;
				float d;
				if (Hit(box, ray, out d) && d <= nearest)
				{
					nearest = d;
					hit = new RaycastHit { collider = box, point = ray.GetPoint(d), distance = d };
				}
			}
			return hit.collider != null;
		}

		/// <summary>Slab test in the box's own space; a ray that starts inside does not hit it.</summary>
		static bool Hit(BoxCollider box, Ray ray, out float distance)
		{
			Transform t = box.transform;
			Vector3 o = t.InverseTransformPoint(ray.origin) - box.center;
			Vector3 end = t.InverseTransformPoint(ray.origin + ray.direction) - box.center;
			Vector3 d = end - o;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			distance = 0;
			for (int i = 0; i < 3; i++)
			{
				float half = box.size[i] / 2;
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < -half || o[i] > half) return false;
					continue;
				}
				float a = (-half - o[i]) / d[i], b = (half - o[i]) / d[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			// d is one world unit of the ray in box space, so the parameter is a world distance.
			distance = near;
			return near <= far && near >= 0;
		}

		static void Bounds(BoxCollider box, out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = box.center + Vector3.Scale(box.size * 0.5f, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1));
				Vector3 w = box.transform.TransformPoint(corner);
				for (int k = 0; k < 3; k++)
				{
					min[k] = Math.Min(min[k], w[k]);
					max[k] = Math.Max(max[k], w[k]);
				}
			}
		}

		/// <summary>
		/// Compares world-space axis-aligned boxes drawn around each collider, so rotated boxes can
		/// overlap here before Unity, which tests their real shapes, reports contact.
		/// </summary>
		static bool Overlap(BoxCollider a, BoxCollider b)
		{
			Vector3 amin, amax, bmin, bmax;
			Bounds(a, out amin, out amax);
			Bounds(b, out bmin, out bmax);
			for (int k = 0; k < 3; k++)
				if (amax[k] < bmin[k] || bmax[k] < amin[k]) return false;
			return true;
		}

		internal static void Step(List<Component> all, float deltaTime)
		{
			List<BoxCollider> boxes = Boxes(all);
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			foreach (Component c in all)
			{
				if (!(c is Rigidbody body) || !Engine.Live(body))
					continue;
				if (!body.isKinematic)
				{
					if (body.useGravity)
						body.velocity = body.velocity + gravity * deltaTime;
					body.transform.position = body.transform.position + body.velocity * deltaTime;
				}
				foreach (BoxCollider own in boxes.FindAll(b => b.gameObject == body.gameObject))
				{
					foreach (BoxCollider other in boxes)
					{
						if (other.gameObject == body.gameObject || !(own.isTrigger || other.isTrigger) || !Overlap(own, other))
							continue;
						KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(own, other);
						now.Add(pair);
						if (!touching.Contains(pair))
						{
							Engine.Notify(other.gameObject, "OnTriggerEnter", own);
							Engine.Notify(own.gameObject, "OnTriggerEnter", other);
						}
					}
				}
			}
			// Only entering is reported. Unity also sends OnTriggerStay and OnTriggerExit, which
			// this stub never does.
			touching = now;
		}
	}
}
