// Stand-in for the engine's camera and physics (not the engine): an orthographic camera with a fixed
// pixel size, and axis-aligned sphere and box colliders for rays and triggers.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		/// <summary>
		/// This stub's pixel size is a fixed, settable field, while Unity's pixelWidth and
		/// pixelHeight are read-only and follow the screen or render target.
		/// </summary>
		public int pixelWidth = 720;
		public int pixelHeight = 1280;
		float aspect => (float)pixelWidth / pixelHeight;

		public static Camera main => Host.Live().Select(o => o.GetComponent<Camera>())
			.FirstOrDefault(c => c != null && c.enabled && c.tag == "MainCamera");

		// Viewport x runs along the camera's right, y along its up, z is the depth ahead of it.
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = transform.rotation.inverse * (p - transform.position);
			return new Vector3(l.x / (2 * orthographicSize * aspect) + 0.5f, l.y / (2 * orthographicSize) + 0.5f, l.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 l = new Vector3((v.x - 0.5f) * 2 * orthographicSize * aspect, (v.y - 0.5f) * 2 * orthographicSize, v.z);
			return transform.position + transform.rotation * l;
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}

		public Ray ScreenPointToRay(Vector3 s) => new Ray(ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, 0)), transform.forward);
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
	}

	/// <summary>
	/// These colliders stay axis-aligned and ignore the transform's rotation and scale, using
	/// center, size and radius as given, while Unity's colliders rotate and scale with their
	/// object.
	/// </summary>
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public Vector3 center;
		internal Vector3 worldCenter => transform.position + center;
		internal abstract Vector3 halfSize { get; }
		// The distance along the ray to where it enters, or -1.
		internal abstract float Cast(Ray ray);
		internal abstract bool Touches(Collider other);

		internal static float Box(Ray ray, Vector3 min, Vector3 max)
		{
			float near = 0, far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-7f) {
					if (o[i] < lo[i] || o[i] > hi[i]) return -1;
					continue;
				}
				float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near <= far ? near : -1;
		}

		// The nearest point of this collider's box to p.
		internal Vector3 Clamp(Vector3 p)
		{
			Vector3 c = worldCenter, h = halfSize;
			return new Vector3(Math.Clamp(p.x, c.x - h.x, c.x + h.x), Math.Clamp(p.y, c.y - h.y, c.y + h.y), Math.Clamp(p.z, c.z - h.z, c.z + h.z));
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override Vector3 halfSize => Vector3.one * radius;

		internal override float Cast(Ray ray)
		{
			Vector3 m = ray.origin - worldCenter;
			float b = m.x * ray.direction.x + m.y * ray.direction.y + m.z * ray.direction.z;
			float c = m.x * m.x + m.y * m.y + m.z * m.z - radius * radius;
			float disc = b * b - c;
			if (disc < 0) return -1;
			float t = -b - (float)Math.Sqrt(disc);
			return t < 0 ? (c <= 0 ? 0 : -1) : t;
		}

		internal override bool Touches(Collider other) => other is SphereCollider s
			? Vector3.Distance(worldCenter, s.worldCenter) <= radius + s.radius
			: Vector3.Distance(other.Clamp(worldCenter), worldCenter) <= radius;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 halfSize => size * 0.5f;
		internal override float Cast(Ray ray) => Box(ray, worldCenter - halfSize, worldCenter + halfSize);

		internal override bool Touches(Collider other)
		{
			if (other is SphereCollider) return other.Touches(this);
			Vector3 d = worldCenter - other.worldCenter, h = halfSize + other.halfSize;
			return Math.Abs(d.x) <= h.x && Math.Abs(d.y) <= h.y && Math.Abs(d.z) <= h.z;
		}
	}

	public static class Physics
	{
		// The nearest enabled collider of an active object on the mask's layers.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = default;
			float best = float.MaxValue;
			foreach (Collider c in Host.Colliders().Where(c => ((1 << c.gameObject.layer) & layerMask) != 0)) {
				// A ray that starts inside a collider gets distance 0 from Cast and counts as a
				// hit in this stub, while Unity's Raycast does not report colliders that contain
				// the ray's origin.
				float t = c.Cast(ray);
				if (t >= 0 && t <= maxDistance && t < best) {
					best = t;
					hit.point = ray.origin + ray.direction * t;
				}
			}
			return best != float.MaxValue;
		}
	}
}
