// Stand-in for Unity's physics, kept plain: box colliders, a CharacterController that stands on and is
// stopped by them, rigidbodies that fall and land, trigger entry and raycasts against boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual void LocalBox(out Vector3 center, out Vector3 size)
		{
			center = Vector3.zero;
			size = Vector3.one;
		}

		public Bounds bounds
		{
			get
			{
				Vector3 center, size;
				LocalBox(out center, out size);
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
				Vector3 max = -min;
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
					Vector3 world = transform.TransformPoint(corner);
					min = Vector3.Min(min, world);
					max = Vector3.Max(max, world);
				}
				return new Bounds(min, max, true);
			}
		}

		internal bool IsLive
		{
			get { return enabled && !destroyed && go.activeInHierarchy && !go.isAsset; }
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Vector3 center, size;
			LocalBox(out center, out size);
			Vector3 origin = transform.InverseTransformPoint(ray.origin);
			Vector3 direction = transform.InverseTransformPoint(ray.origin + ray.direction) - origin;
			Vector3 min = center - size * 0.5f;
			Vector3 max = center + size * 0.5f;
			float enter = float.NegativeInfinity;
			float exit = float.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(direction[i]) < 1E-09f)
				{
					if (origin[i] < min[i] || origin[i] > max[i])
					{
						return false;
					}
					continue;
				}
				float t1 = (min[i] - origin[i]) / direction[i];
				float t2 = (max[i] - origin[i]) / direction[i];
				if (t1 > t2)
				{
					float swap = t1;
					t1 = t2;
					t2 = swap;
				}
				if (t1 > enter)
				{
					enter = t1;
					axis = i;
				}
				exit = Math.Min(exit, t2);
			}
			// A ray that starts inside the collider does not hit it, as in Unity.
			if (axis < 0 || enter > exit || enter < 0 || enter > distance)
			{
				return false;
			}
			Vector3 normal = Vector3.zero;
			normal[axis] = (direction[axis] > 0 ? -1 : 1) * Math.Sign(transform.lossyScale[axis] == 0 ? 1 : transform.lossyScale[axis]);
			hitInfo.point = ray.origin + ray.direction * enter;
			hitInfo.normal = (transform.rotation * normal).normalized;
			hitInfo.distance = enter;
			hitInfo.hitCollider = this;
			return true;
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override void LocalBox(out Vector3 center, out Vector3 size)
		{
			center = this.center;
			size = this.size;
		}
	}

	public enum CollisionFlags
	{
		None = 0,
		Sides = 1,
		Above = 2,
		Below = 4
	}

	public sealed class CharacterController : Collider
	{
		public float height = 2f;
		internal float radius = 0.5f;
		public Vector3 center = Vector3.zero;
		internal float stepOffset = 0.3f;
		bool grounded;

		public bool isGrounded { get { return grounded; } }

		/// <summary>
		/// The controller's capsule is a box here, 2 × radius wide and height tall, so its corners
		/// collide where Unity's rounded capsule would not.
		/// </summary>
		internal override void LocalBox(out Vector3 center, out Vector3 size)
		{
			center = this.center;
			size = new Vector3(radius * 2, height, radius * 2);
		}

		/// <summary>
		/// Moves, then stands on any collider whose top it came down onto (or can step onto), is pushed
		/// out sideways from the rest, and tells its scripts of each collider hit.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			CollisionFlags flags = CollisionFlags.None;
			float startFeet = bounds.min.y;
			transform.position += motion;
			grounded = false;
			List<Collider> hits = new List<Collider>();
			Bounds me = bounds;
			foreach (Collider other in PhysicsWorld.Colliders())
			{
				if (other.isTrigger || other == this)
				{
					continue;
				}
				Bounds box = other.bounds;
				if (!me.Intersects(box) || other.transform.root == transform.root)
				{
					continue;
				}
				float lift = box.max.y - me.min.y;
				if (startFeet >= box.max.y - 0.01f || lift <= stepOffset)
				{
					transform.position += new Vector3(0, lift, 0);
					grounded = true;
					flags |= CollisionFlags.Below;
				}
				else
				{
					float pushX = me.center.x < box.center.x ? box.min.x - me.max.x : box.max.x - me.min.x;
					float pushZ = me.center.z < box.center.z ? box.min.z - me.max.z : box.max.z - me.min.z;
					transform.position += Math.Abs(pushX) < Math.Abs(pushZ) ? new Vector3(pushX, 0, 0) : new Vector3(0, 0, pushZ);
					flags |= CollisionFlags.Sides;
				}
				me = bounds;
				hits.Add(other);
			}
			foreach (Collider other in hits)
			{
				go.SendMessage("OnControllerColliderHit", new ControllerColliderHit() { collider = other }, SendMessageOptions.DontRequireReceiver);
			}
			return flags;
		}
	}

	public sealed class Rigidbody : Component
	{
		public bool useGravity = true;
		public bool isKinematic;
		internal float mass = 1f;
		internal Vector3 velocity;

		public void AddForce(Vector3 force)
		{
			// The force is spread over a fixed 0.02 s step, Unity's default fixedDeltaTime, and
			// any other fixed step setting is ignored.
			velocity += force * (0.02f / mass);
		}
	}

	/// <summary>
	/// This carries only the collider, whereas Unity's Collision also gives contact points,
	/// relative velocity and more.
	/// </summary>
	public class Collision
	{
		public Collider collider { get; internal set; }
	}

	public class ControllerColliderHit
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			// This overload and the next pass -1, so rays also hit layer 2, unlike Unity's default
			// mask, which skips the Ignore Raycast layer.
			return Raycast(ray.origin, ray.direction, out hitInfo, distance, -1);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return Raycast(origin, direction, out hitInfo, distance, -1);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			Ray ray = new Ray(origin, direction);
			foreach (Collider c in PhysicsWorld.Colliders())
			{
				RaycastHit hit;
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, out hit, distance) && (!found || hit.distance < hitInfo.distance))
				{
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}
	}

	static class PhysicsWorld
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.activeInHierarchy)
				{
					foreach (Component c in go.components)
					{
						Collider collider = c as Collider;
						if (collider != null && collider.IsLive)
						{
							list.Add(collider);
						}
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Rigidbodies fall and land; a moving collider (a rigidbody's or a character controller) that
		/// newly meets another, with either a trigger, sends OnTriggerEnter to both, and a rigidbody that
		/// lands sends OnCollisionEnter.
		/// </summary>
		internal static void Step(float deltaTime)
		{
			List<Collider> all = Colliders();
			Bounds[] boxes = all.ConvertAll(c => c.bounds).ToArray();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int m = 0; m < all.Count; m++)
			{
				Collider mover = all[m];
				Rigidbody body = mover.GetComponent<Rigidbody>();
				if (body == null && !(mover is CharacterController))
				{
					continue;
				}
				if (body != null && !body.isKinematic && deltaTime > 0)
				{
					if (body.useGravity)
					{
						body.velocity += new Vector3(0, -9.81f * deltaTime, 0);
					}
					mover.transform.position += body.velocity * deltaTime;
					boxes[m] = mover.bounds;
				}
				Transform root = mover.transform.root;
				for (int o = 0; o < all.Count; o++)
				{
					Collider other = all[o];
					if (o == m || !boxes[m].Intersects(boxes[o]) || !mover.IsLive || !other.IsLive || other.transform.root == root)
					{
						continue;
					}
					bool isTrigger = mover.isTrigger || other.isTrigger;
					if (!isTrigger && (body == null || other.GetComponent<Rigidbody>() != null || other is CharacterController))
					{
						continue;
					}
					// Landing snaps the body onto the other box's top and zeroes all of its
					// velocity, with no bounce, friction or sideways push of the kind Unity's
					// solver applies.
					if (!isTrigger && body.velocity.y <= 0)
					{
						mover.transform.position += new Vector3(0, boxes[o].max.y - boxes[m].min.y, 0);
						body.velocity = Vector3.zero;
						boxes[m] = mover.bounds;
					}
					now.Add((mover, other));
					if (touching.Contains((mover, other)) || touching.Contains((other, mover)) || now.Contains((other, mover)))
					{
						continue;
					}
					string message = isTrigger ? "OnTriggerEnter" : "OnCollisionEnter";
					mover.gameObject.SendMessage(message, isTrigger ? (object)other : new Collision() { collider = other }, SendMessageOptions.DontRequireReceiver);
					other.gameObject.SendMessage(message, isTrigger ? (object)mover : new Collision() { collider = mover }, SendMessageOptions.DontRequireReceiver);
				}
			}
			// Pairs that stop touching are simply dropped, so no OnTriggerExit, OnTriggerStay or
			// OnCollisionExit is ever sent, unlike in Unity.
			touching = now;
		}
	}
}
