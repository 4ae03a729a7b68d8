// Stand-in for the Unity engine: navigation. An agent walks straight toward its destination at
// its speed; a path is searched on a grid of half-metre cells where carving obstacles block the
// way, so a spot walled in by obstacles is unreachable.
using System.Collections.Generic;

namespace UnityEngine.AI
{
	public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }
	public enum ObstacleAvoidanceType { NoObstacleAvoidance, LowQualityObstacleAvoidance, MedQualityObstacleAvoidance, GoodQualityObstacleAvoidance, HighQualityObstacleAvoidance }

	public class NavMeshPath
	{
		public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;
		public Vector3[] corners { get; internal set; } = new Vector3[0];
		public void ClearCorners() { corners = new Vector3[0]; status = NavMeshPathStatus.PathInvalid; }
	}

	public struct NavMeshHit
	{
		public Vector3 position { get; set; }
		public bool hit { get; set; }
	}

	public static class NavMesh
	{
		public const int AllAreas = -1;
		const float Cell = 0.5f;

		public static bool SamplePosition(Vector3 source, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			// The point found here is always the source itself and the call always returns true,
			// whatever maxDistance and areaMask are, unlike Unity, which returns false when no
			// NavMesh point lies within maxDistance.
			hit = new NavMeshHit { position = source, hit = true };
			return true;
		}

		static bool Blocked(List<Bounds> obstacles, float x, float z, float y)
		{
			foreach (Bounds b in obstacles)
				if (x >= b.min.x && x <= b.max.x && z >= b.min.z && z <= b.max.z && y >= b.min.y - 1f && y <= b.max.y + 1f) return true;
			return false;
		}

		public static bool CalculatePath(Vector3 from, Vector3 to, int areaMask, NavMeshPath path)
		{
			List<Bounds> obstacles = new List<Bounds>();
			foreach (NavMeshObstacle o in (NavMeshObstacle[])Object.FindObjectsOfType(typeof(NavMeshObstacle)))
				if (o.carving) obstacles.Add(o.WorldBounds);
			int sx = Mathf.RoundToInt(from.x / Cell), sz = Mathf.RoundToInt(from.z / Cell);
			int tx = Mathf.RoundToInt(to.x / Cell), tz = Mathf.RoundToInt(to.z / Cell);
			int minX = Mathf.Min(sx, tx) - 20, maxX = Mathf.Max(sx, tx) + 20, minZ = Mathf.Min(sz, tz) - 20, maxZ = Mathf.Max(sz, tz) + 20;
			Queue<(int, int)> open = new Queue<(int, int)>();
			HashSet<(int, int)> seen = new HashSet<(int, int)> { (sx, sz) };
			open.Enqueue((sx, sz));
			while (open.Count > 0)
			{
				(int x, int z) = open.Dequeue();
				// The goal counts as reached from any cell beside it, since the target's own obstacle covers it.
				if (Mathf.Abs(x - tx) <= 1 && Mathf.Abs(z - tz) <= 1)
				{
					path.status = NavMeshPathStatus.PathComplete;
					// The corners are only the start and the target, unlike Unity, which lists
					// every turning point of the path around obstacles.
					path.corners = new[] { from, to };
					return true;
				}
				foreach ((int dx, int dz) in new[] { (1, 0), (-1, 0), (0, 1), (0, -1) })
				{
					(int, int) next = (x + dx, z + dz);
					if (next.Item1 < minX || next.Item1 > maxX || next.Item2 < minZ || next.Item2 > maxZ || seen.Contains(next)) continue;
					if (Blocked(obstacles, next.Item1 * Cell, next.Item2 * Cell, to.y)) continue;
					seen.Add(next);
					open.Enqueue(next);
				}
			}
			path.status = NavMeshPathStatus.PathPartial;
			path.corners = new[] { from };
			return false;
		}
	}

	public class NavMeshObstacle : Behaviour
	{
		public bool carving { get; set; }
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal Bounds WorldBounds
		{
			get
			{
				Vector3 s = Vector3.Scale(size, transform.lossyScale);
				Vector3 r = transform.rotation * s;
				return new Bounds(transform.TransformPoint(center), new Vector3(Mathf.Abs(r.x), Mathf.Abs(r.y), Mathf.Abs(r.z)));
			}
		}
	}

	public class NavMeshAgent : Behaviour
	{
		static readonly List<NavMeshAgent> s_agents = new List<NavMeshAgent>();
		Vector3 m_destination;
		bool m_hasPath;

		public NavMeshAgent() { s_agents.Add(this); }

		public float speed { get; set; } = 3.5f;
		public float angularSpeed { get; set; } = 120f;
		public float acceleration { get; set; } = 8f;
		public float stoppingDistance { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public float baseOffset { get; set; }
		public bool autoBraking { get; set; } = true;
		public bool updateRotation { get; set; } = true;
		public bool updatePosition { get; set; } = true;
		public bool isStopped { get; set; }
		public int avoidancePriority { get; set; } = 50;
		public ObstacleAvoidanceType obstacleAvoidanceType { get; set; }
		public Vector3 velocity { get; set; }
		public Vector3 destination
		{
			get { return m_hasPath ? m_destination : transform.position; }
			set { SetDestination(value); }
		}
		static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0f, v.z); }

		public bool SetDestination(Vector3 target)
		{
			if (!isActiveAndEnabled) throw new UnityException("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
			m_destination = target;
			m_hasPath = true;
			return true;
		}
		public void ResetPath() { m_hasPath = false; velocity = Vector3.zero; }
		public void Stop() { isStopped = true; }
		public void Resume() { isStopped = false; }
		public bool Warp(Vector3 position) { transform.position = position; m_hasPath = false; return true; }
		public bool CalculatePath(Vector3 target, NavMeshPath path) { return NavMesh.CalculatePath(transform.position, target, NavMesh.AllAreas, path); }

		internal static void StepAll(float dt)
		{
			s_agents.RemoveAll(a => a.m_destroyed);
			foreach (NavMeshAgent a in s_agents.ToArray())
				if (a.isActiveAndEnabled && !a.m_destroyed && a.m_gameObject != null && !a.gameObject.transform.root.gameObject.m_isAsset) a.Step(dt);
		}
		void Step(float dt)
		{
			if (!m_hasPath || isStopped || !updatePosition) { velocity = Vector3.zero; return; }
			Vector3 pos = transform.position, to = m_destination - pos;
			float dist = to.magnitude;
			if (dist <= Mathf.Max(stoppingDistance, 1e-3f)) { velocity = Vector3.zero; return; }
			// The agent moves straight at full speed toward its destination, ignoring
			// acceleration, obstacles and the NavMesh, and snaps its rotation instead of turning
			// at angularSpeed, unlike a Unity agent, which follows its calculated path.
			float step = Mathf.Min(speed * dt, dist);
			velocity = to / dist * speed;
			transform.position = pos + to / dist * step;
			Vector3 flat = Flat(to);
			if (updateRotation && flat.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(flat);
		}
	}
}
