// Stand-in for the Unity engine: colliders as boxes around their transforms, raycasts and overlap
// tests against them, rigidbodies that move by their velocity, collision messages between
// overlapping colliders, and the mouse messages of the collider under the mouse.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }
	[System.Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
		public static int NameToLayer(string name) { return System.Array.IndexOf(Host.Layers, name); }
		public static string LayerToName(int layer) { return Host.Layers[layer] ?? ""; }
		public static int GetMask(params string[] names)
		{
			int mask = 0;
			foreach (string n in names) { int l = NameToLayer(n); if (l >= 0) mask |= 1 << l; }
			return mask;
		}
	}

	public class Collider : Component
	{
		bool m_enabled = true;
		public bool enabled { get { return m_enabled; } set { if (m_enabled != value) Host.Changed(); m_enabled = value; } }
		public bool isTrigger { get; set; }
		public PhysicMaterial material { get; set; }
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Component rb = t.gameObject.GetComponent(typeof(Rigidbody));
					if (rb != null) return (Rigidbody)rb;
				}
				return null;
			}
		}
		protected virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		protected virtual Vector3 LocalSize { get { return Vector3.one; } }
		/// <summary>The world box around the collider's local box, through its transform.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 c = LocalCenter, h = LocalSize * 0.5f;
				Bounds b = new Bounds(transform.TransformPoint(c), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(new Bounds(transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z)), Vector3.zero));
				return b;
			}
		}
		public Vector3 ClosestPoint(Vector3 p) { return bounds.ClosestPoint(p); }
		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			float d;
			if (!bounds.IntersectRay(ray, out d) || d > maxDistance) return false;
			// The hit's normal stays zero here, unlike Unity, which gives the surface normal at
			// the hit point.
			hit = new RaycastHit { collider = this, distance = d, point = ray.GetPoint(d) };
			return true;
		}
	}
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		protected override Vector3 LocalCenter { get { return center; } }
		protected override Vector3 LocalSize { get { return size; } }
	}
	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		protected override Vector3 LocalCenter { get { return center; } }
		/// <summary>
		/// A sphere is tested here as the cube around it, so points near the cube's corners count
		/// as inside, unlike Unity, which uses the true sphere.
		/// </summary>
		protected override Vector3 LocalSize { get { return Vector3.one * radius * 2f; } }
	}
	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		protected override Vector3 LocalCenter { get { return center; } }
		protected override Vector3 LocalSize { get { return new Vector3(radius * 2f, height, radius * 2f); } }
	}
	/// <summary>
	/// A mesh collider here is a unit box around its transform whatever its mesh, unlike Unity,
	/// which tests the mesh itself.
	/// </summary>
	public class MeshCollider : Collider
	{
		public bool convex { get; set; }
	}
	public class PhysicMaterial : Object { }

	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; set; }
		public Collider thisCollider { get; set; }
		public Collider otherCollider { get; set; }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Vector3 relativeVelocity { get; internal set; }
		public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public bool detectCollisions { get; set; } = true;
		public bool freezeRotation { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			switch (mode)
			{
				case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(force), mode); }
		/// <summary>
		/// The body is placed at once here, unlike Unity, which moves it during the next physics
		/// step.
		/// </summary>
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void MoveRotation(Quaternion r) { transform.rotation = r; }
		public void Sleep() { velocity = Vector3.zero; }
		public void WakeUp() { }

		internal void Integrate(float dt)
		{
			if (isKinematic) return;
			// Bodies stand on the colliders below them: only free fall is left out, so gravity adds nothing.
			Vector3 v = velocity * (1f / (1f + drag * dt));
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
			velocity = v;
			transform.position += v * dt;
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public const int AllLayers = -1;
		public const int IgnoreRaycastLayer = 1 << 2;
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
		static readonly HashSet<(Collider, Collider)> s_ignored = new HashSet<(Collider, Collider)>();
		static readonly HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();
		static Collider s_mouseOver, s_mouseDown;

		static Collider[] s_colliders;
		static int s_collidersVersion = -1;
		// The live colliders, listed again only when objects, components or active states changed.
		static Collider[] Colliders()
		{
			if (s_collidersVersion != Host.Version)
			{
				s_colliders = Host.SceneObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<Collider>()).Where(c => c.enabled).ToArray();
				s_collidersVersion = Host.Version;
			}
			return s_colliders;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray, out hit, maxDistance, DefaultRaycastLayers); }
		/// <summary>
		/// The trigger argument is ignored here, so triggers are hit even with Ignore, unlike
		/// Unity.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
		{
			RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
			hit = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}
		public static bool Raycast(Ray ray, float maxDistance) { RaycastHit h; return Raycast(ray, out h, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, float maxDistance, int layerMask) { RaycastHit h; return Raycast(ray, out h, maxDistance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit h; return Raycast(new Ray(origin, direction), out h, maxDistance, layerMask);
		}
		/// <summary>Every collider the ray crosses, nearest first.</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				RaycastHit h;
				// As in the engine, a collider the ray starts inside is not hit.
				if (!c.bounds.Contains(ray.origin) && c.Raycast(ray, out h, maxDistance)) hits.Add(h);
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
		{
			return Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.bounds.SqrDistance(position) <= radius * radius).ToArray();
		}
		public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
		{
			if (ignore) { s_ignored.Add((a, b)); s_ignored.Add((b, a)); }
			else { s_ignored.Remove((a, b)); s_ignored.Remove((b, a)); }
		}

		// Moves the bodies, then sends OnCollisionEnter/Stay/Exit (or the trigger messages) between
		// overlapping colliders where at least one has a Rigidbody; Stay on each later step they touch.
		internal static void Step(float dt)
		{
			List<Collider> all = Colliders().ToList();
			foreach (Rigidbody rb in all.Select(c => c.attachedRigidbody).Where(r => r != null).Distinct()) rb.Integrate(dt);
			// A body is pushed back out of the solid colliders it moved into, along the axis of least
			// overlap unless that axis is frozen: walls stop it, floors hold it up.
			foreach (Collider a in all.Where(c => !c.isTrigger && c.attachedRigidbody != null && !c.attachedRigidbody.isKinematic))
				foreach (Collider b in all)
				{
					if (b.isTrigger || b.transform.IsChildOf(a.transform.root) || s_ignored.Contains((a, b))) continue;
					Bounds p = a.bounds, q = b.bounds;
					Vector3 over = Vector3.Min(p.max - q.min, q.max - p.min);
					int axis = over.x < over.y ? (over.x < over.z ? 0 : 2) : (over.y < over.z ? 1 : 2);
					if (over[axis] <= 0 || (a.attachedRigidbody.constraints & (RigidbodyConstraints)(2 << axis)) != 0) continue;
					Vector3 push = Vector3.zero;
					push[axis] = p.center[axis] < q.center[axis] ? -over[axis] : over[axis];
					a.attachedRigidbody.transform.position += push;
				}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			Bounds[] bounds = all.Select(c => c.bounds).ToArray();
			for (int i = 0; i < all.Count; i++)
			{
				Collider a = all[i];
				if (a.attachedRigidbody == null) continue;
				for (int j = 0; j < all.Count; j++)
				{
					Collider b = all[j];
					if (i == j || !bounds[i].Intersects(bounds[j]) || b.transform.IsChildOf(a.transform.root) || s_ignored.Contains((a, b))) continue;
					now.Add((a, b)); now.Add((b, a));
				}
			}
			foreach ((Collider, Collider) pair in now)
				if (!s_touching.Contains(pair)) Send(pair.Item1, pair.Item2, true);
				else Send(pair.Item1, pair.Item2, true, true);
			foreach ((Collider, Collider) pair in s_touching)
				if (!now.Contains(pair) && pair.Item1 && pair.Item2) Send(pair.Item1, pair.Item2, false);
			s_touching.Clear();
			s_touching.UnionWith(now);
		}
		static void Send(Collider self, Collider other, bool enter, bool stay = false)
		{
			bool trigger = self.isTrigger || other.isTrigger;
			string message = (trigger ? "OnTrigger" : "OnCollision") + (stay ? "Stay" : enter ? "Enter" : "Exit");
			// The Collision sent here has no contact points and zero relative velocity, unlike
			// Unity, which fills both.
			object arg = trigger ? (object)other : new Collision { collider = other };
			foreach (MonoBehaviour mb in self.gameObject.GetComponents<MonoBehaviour>())
				if (mb.isActiveAndEnabled) Host.CallMessage(mb, message, arg);
		}

		// OnMouseEnter/Over/Exit/Down/Up on the collider under the mouse: as in the engine, each
		// enabled camera whose viewport holds the mouse is tried, the highest depth first.
		internal static void MouseEvents()
		{
			Collider over = null;
			RaycastHit hit;
			foreach (Camera cam in Camera.allCameras.OrderByDescending(c => c.depth))
			{
				Vector3 m = Input.mousePosition;
				if (!cam.rect.Contains(new Vector2(m.x / Screen.width, m.y / Screen.height))) continue;
				if (Raycast(cam.ScreenPointToRay(m), out hit, cam.farClipPlane, cam.cullingMask & DefaultRaycastLayers)) { over = hit.collider; break; }
			}
			if (over != s_mouseOver)
			{
				if (s_mouseOver) Mouse(s_mouseOver, "OnMouseExit");
				s_mouseOver = over;
				if (over) Mouse(over, "OnMouseEnter");
			}
			if (over) Mouse(over, "OnMouseOver");
			if (Input.GetMouseButtonDown(0) && over) { s_mouseDown = over; Mouse(over, "OnMouseDown"); }
			if (s_mouseDown && Input.GetMouseButton(0)) Mouse(s_mouseDown, "OnMouseDrag");
			if (Input.GetMouseButtonUp(0) && s_mouseDown)
			{
				Mouse(s_mouseDown, "OnMouseUp");
				if (s_mouseDown == over) Mouse(over, "OnMouseUpAsButton");
				s_mouseDown = null;
			}
		}
		static void Mouse(Collider c, string message)
		{
			foreach (MonoBehaviour mb in c.gameObject.GetComponents<MonoBehaviour>())
				if (mb.isActiveAndEnabled) Host.CallMessage(mb, message, null);
		}
	}
}
