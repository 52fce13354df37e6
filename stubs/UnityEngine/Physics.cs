// Stand-in for the Unity engine (UnityEngine) written for this project: colliders (box, sphere,
// mesh by its bounds), Physics.Raycast against the active ones honouring layer masks, LayerMask
// with the project's layer table.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only point and distance exist here. Unity's RaycastHit also reports the collider, normal,
	/// transform and more.
	/// </summary>
	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public float distance { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		/// <summary>Ray in world space; returns the distance along it to the entry point.</summary>
		internal virtual bool Intersect(Ray ray, float maxDistance, out RaycastHit hit) { hit = default(RaycastHit); return false; }

		// Box test in local space of the given centre/size, mapped back to world.
		internal bool IntersectLocalBox(Ray ray, Vector3 center, Vector3 size, float maxDistance, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			Transform t = transform;
			Vector3 o = t.InverseTransformPoint(ray.origin);
			Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
			Vector3 min = center - size * 0.5f, max = center + size * 0.5f;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float oi = o[i], di = d[i];
				if (Math.Abs(di) < 1e-12f)
				{
					if (oi < min[i] || oi > max[i]) return false;
					continue;
				}
				float t1 = (min[i] - oi) / di, t2 = (max[i] - oi) / di;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
				if (t1 > tmin) tmin = t1;
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			if (tmin < 0) return false;   // behind the ray, or the ray starts inside (no hit, as in Unity)
			float tl = tmin;
			Vector3 localHit = o + d * tl;
			Vector3 worldHit = t.TransformPoint(localHit);
			float dist = Vector3.Distance(ray.origin, worldHit);
			if (dist > maxDistance) return false;
			hit = new RaycastHit { point = worldHit, distance = dist };
			return true;
		}

		internal static Bounds WorldBounds(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 e = size * 0.5f;
			Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 c = center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
				Vector3 w = t.TransformPoint(c);
				min = Vector3.Min(min, w); max = Vector3.Max(max, w);
			}
			Bounds b = new Bounds();
			b.SetMinMax(min, max);
			return b;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;
		public Bounds bounds { get { return WorldBounds(transform, center, size); } }
		internal override bool Intersect(Ray ray, float maxDistance, out RaycastHit hit)
		{
			return IntersectLocalBox(ray, center, size, maxDistance, out hit);
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;
		float WorldRadius
		{
			get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
		}
		internal override bool Intersect(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			Vector3 c = transform.TransformPoint(center);
			float r = WorldRadius;
			Vector3 d = ray.direction.normalized;
			Vector3 oc = ray.origin - c;
			float b = Vector3.Dot(oc, d), cc = Vector3.Dot(oc, oc) - r * r;
			float disc = b * b - cc;
			if (disc < 0) return false;
			float sq = Mathf.Sqrt(disc);
			float t = -b - sq;
			if (cc <= 0 || t < 0 || t > maxDistance) return false;
			Vector3 p = ray.origin + d * t;
			hit = new RaycastHit { point = p, distance = t };
			return true;
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }
		internal override bool Intersect(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			if (sharedMesh == null) return false;
			Bounds lb = sharedMesh.bounds;
			// Only the mesh's bounding box is tested, so a ray through an empty corner of the box
			// still hits. Unity's MeshCollider tests the mesh's triangles.
			return IntersectLocalBox(ray, lb.center, lb.size, maxDistance, out hit);
		}
	}

	public static class Physics
	{
		static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Engine.SceneObjectsOfType(typeof(Collider)))
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				RaycastHit h;
				if (c.Intersect(ray, distance, out h)) hits.Add(h);
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
			return hits.Length > 0;
		}
	}

	public struct LayerMask
	{
		// Unity's built-in layers plus the project's (InGameController: "LandScape").
		static readonly string[] _names = new string[32];
		static LayerMask()
		{
			_names[0] = "Default"; _names[1] = "TransparentFX"; _names[2] = "Ignore Raycast"; _names[4] = "Water"; _names[5] = "UI";
			_names[8] = "LandScape"; _names[9] = "GUI"; _names[10] = "Character";
		}
		int m_Mask;
		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }
		public static int NameToLayer(string layerName) { return Array.IndexOf(_names, layerName); }
	}
}
