// Stand-in for Unity's physics: colliders are axis-aligned boxes in world space (a CharacterController
// is the box around its capsule), raycasts hit the nearest box, a CharacterController moves axis by
// axis against solid boxes, and trigger contacts are found once per fixed step. No dynamics are simulated:
// a Rigidbody only marks its object as a moving body, which (like a CharacterController) Unity needs
// on one side of a pair before it reports trigger contacts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public abstract class Collider : Component
	{
		[SerializeField] private bool m_Enabled = true;
		public bool isTrigger;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public abstract Bounds bounds { get; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		public override Bounds bounds { get { return Physics.WorldBox(transform, center, size); } }
	}

	public class CharacterController : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		private CollisionFlags flags;

		public bool isGrounded { get { return (flags & CollisionFlags.Below) != 0; } }
		public CollisionFlags collisionFlags { get { return flags; } }

		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
				float h = Math.Max(height * Math.Abs(s.y), 2f * r);
				return new Bounds(transform.TransformPoint(center), new Vector3(2f * r, h, 2f * r));
			}
		}

		public CollisionFlags Move(Vector3 motion)
		{
			List<Collider> solids = new List<Collider>();
			// Only BoxColliders block the move, so other CharacterControllers are walked through;
			// in Unity, character controllers collide with one another.
			foreach (Collider c in Physics.Live())
				if (c is BoxCollider && !c.isTrigger && c.gameObject != gameObject && !Physics.Ignored(this, c))
					solids.Add(c);
			flags = CollisionFlags.None;
			List<ControllerColliderHit> hits = new List<ControllerColliderHit>();
			for (int axis = 0; axis < 3; axis++) {
				float d = motion[axis];
				if (d == 0f)
					continue;
				Bounds b = bounds;
				float allowed = d;
				Collider blocker = null;
				foreach (Collider c in solids) {
					Bounds cb = c.bounds;
					if (!Physics.Overlap(b, cb, (axis + 1) % 3) || !Physics.Overlap(b, cb, (axis + 2) % 3))
						continue;
					float gap = d > 0 ? cb.min[axis] - b.max[axis] : b.min[axis] - cb.max[axis];
					if (gap < -Physics.Eps || gap - Physics.Skin >= Math.Abs(allowed))
						continue;
					allowed = Math.Max(0f, gap - Physics.Skin) * Math.Sign(d);
					blocker = c;
				}
				Vector3 p = transform.position;
				p[axis] += allowed;
				transform.position = p;
				if (blocker == null)
					continue;
				flags |= axis != 1 ? CollisionFlags.Sides : d < 0 ? CollisionFlags.Below : CollisionFlags.Above;
				Vector3 normal = Vector3.zero;
				normal[axis] = -Math.Sign(d);
				Bounds nb = bounds;
				Vector3 point = nb.center;
				point[axis] = d > 0 ? nb.max[axis] : nb.min[axis];
				hits.Add(new ControllerColliderHit { collider = blocker, point = point, normal = normal, moveDirection = motion.normalized });
			}
			foreach (ControllerColliderHit hit in hits)
				if (this != null && hit.collider != null)
					gameObject.SendMessage("OnControllerColliderHit", hit, SendMessageOptions.DontRequireReceiver);
			return flags;
		}
	}

	public class ControllerColliderHit
	{
		public Collider collider;
		public Vector3 point;
		public Vector3 normal;
		public Vector3 moveDirection;

		public GameObject gameObject { get { return collider.gameObject; } }
	}

	// Sent only for contacts of simulated bodies, which this stand-in has none of.
	public class Collision
	{
		public Collider collider;
	}

	public class Rigidbody : Component
	{
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		internal const float Eps = 0.0005f;
		internal const float Skin = 0.001f;

		private static readonly List<Collider[]> ignoredPairs = new List<Collider[]>();
		private static readonly List<Collider[]> contacts = new List<Collider[]>();
		private static readonly int[] layerIgnores = new int[32];

		static Physics()
		{
			Host.Resetting += delegate {
				ignoredPairs.Clear();
				contacts.Clear();
				Array.Clear(layerIgnores, 0, 32);
			};
		}

		// the nearest collider the ray enters (triggers too, as Unity 4 does by default)
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			float best = distance;
			foreach (Collider c in Live()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Bounds b = c.bounds;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				int axis = -1;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++) {
					if (dir[i] == 0f) {
						miss = origin[i] <= b.min[i] || origin[i] >= b.max[i];
						continue;
					}
					float t1 = (b.min[i] - origin[i]) / dir[i], t2 = (b.max[i] - origin[i]) / dir[i];
					if (Math.Min(t1, t2) > enter) {
						enter = Math.Min(t1, t2);
						axis = i;
					}
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				// a ray starting inside a collider does not hit it
				if (miss || enter > exit || enter <= 0f || enter > best)
					continue;
				best = enter;
				Vector3 normal = Vector3.zero;
				normal[axis] = -Math.Sign(dir[axis]);
				hitInfo = new RaycastHit { collider = c, distance = enter, point = origin + dir * enter, normal = normal };
			}
			return hitInfo.collider != null;
		}

		/// <summary>
		/// An ignored pair stays ignored while either collider is deactivated and reactivated, and
		/// is dropped only after one of them is destroyed; Unity resets the ignore state when a
		/// collider is deactivated.
		/// </summary>
		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
		{
			int i = ignoredPairs.FindIndex(p => Same(p, collider1, collider2));
			if (ignore && i < 0)
				ignoredPairs.Add(new Collider[] { collider1, collider2 });
			else if (!ignore && i >= 0)
				ignoredPairs.RemoveAt(i);
		}

		// The project's layer collision matrix, which the host sets up as the project settings would.
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			if (ignore) {
				layerIgnores[layer1] |= 1 << layer2;
				layerIgnores[layer2] |= 1 << layer1;
			} else {
				layerIgnores[layer1] &= ~(1 << layer2);
				layerIgnores[layer2] &= ~(1 << layer1);
			}
		}

		internal static bool Ignored(Collider a, Collider b)
		{
			return (layerIgnores[a.gameObject.layer] & (1 << b.gameObject.layer)) != 0 || ignoredPairs.Exists(p => Same(p, a, b));
		}

		// Called by the frame loop after each FixedUpdate step: trigger contacts that began or ended.
		internal static void SimulateStep()
		{
			ignoredPairs.RemoveAll(p => p[0] == null || p[1] == null);
			List<Collider> live = Live();
			List<Bounds> box = live.ConvertAll(c => c.bounds);
			List<bool> body = live.ConvertAll(IsBody);
			List<Collider[]> now = new List<Collider[]>();
			for (int i = 0; i < live.Count; i++) {
				for (int j = i + 1; j < live.Count; j++) {
					Collider a = live[i], b = live[j];
					if ((a.isTrigger || b.isTrigger) && (body[i] || body[j]) && a.gameObject != b.gameObject
						&& Intersects(box[i], box[j]) && !Ignored(a, b))
						now.Add(new Collider[] { a, b });
				}
			}
			foreach (Collider[] p in contacts)
				if (!now.Exists(q => Same(q, p[0], p[1])))
					Tell(p, "OnTriggerExit");
			// No OnTriggerStay is sent for a contact that lasts from one step to the next, whereas
			// Unity sends it every fixed step while the pair still touches.
			foreach (Collider[] p in now)
				if (!contacts.Exists(q => Same(q, p[0], p[1])))
					Tell(p, "OnTriggerEnter");
			contacts.Clear();
			contacts.AddRange(now);
		}

		// an ended contact is told to the side still alive, with the other side's collider even if destroyed
		private static void Tell(Collider[] pair, string message)
		{
			if (pair[0] != null)
				pair[0].gameObject.SendMessage(message, pair[1], SendMessageOptions.DontRequireReceiver);
			if (pair[1] != null)
				pair[1].gameObject.SendMessage(message, pair[0], SendMessageOptions.DontRequireReceiver);
		}

		private static bool IsBody(Collider c)
		{
			if (c is CharacterController)
				return true;
			for (Transform t = c.transform; t != null; t = t.parent)
				if (t.GetComponent<Rigidbody>() != null)
					return true;
			return false;
		}

		private static bool Same(Collider[] p, Collider a, Collider b)
		{
			return ReferenceEquals(p[0], a) && ReferenceEquals(p[1], b) || ReferenceEquals(p[0], b) && ReferenceEquals(p[1], a);
		}

		// enabled colliders of active scene objects
		internal static List<Collider> Live()
		{
			List<Collider> result = new List<Collider>();
			foreach (GameObject go in GameObject.AllInScene)
				if (go != null && go.activeInHierarchy)
					foreach (Collider c in go.GetComponents<Collider>())
						if (c.enabled)
							result.Add(c);
			return result;
		}

		internal static bool Overlap(Bounds a, Bounds b, int axis)
		{
			return a.max[axis] - b.min[axis] > Eps && b.max[axis] - a.min[axis] > Eps;
		}

		private static bool Intersects(Bounds a, Bounds b)
		{
			return Overlap(a, b, 0) && Overlap(a, b, 1) && Overlap(a, b, 2);
		}

		// the world-space box around a local box of the transform
		internal static Bounds WorldBox(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 min = Vector3.one * float.PositiveInfinity, max = Vector3.one * float.NegativeInfinity;
			for (int i = 0; i < 8; i++) {
				Vector3 local = center + new Vector3((i & 1) == 0 ? -size.x : size.x, (i & 2) == 0 ? -size.y : size.y, (i & 4) == 0 ? -size.z : size.z) * 0.5f;
				Vector3 w = t.TransformPoint(local);
				min = Vector3.Min(min, w);
				max = Vector3.Max(max, w);
			}
			return new Bounds((min + max) * 0.5f, max - min);
		}
	}
}
