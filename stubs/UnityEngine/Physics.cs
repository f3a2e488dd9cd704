// Stand-in for the Unity engine's 2D physics (not rebuilt): trigger contacts only. Each frame, two
// enabled colliders on active objects that overlap, one of them with an awake Rigidbody2D, send
// OnTriggerEnter2D when the touch begins and OnTriggerStay2D on each frame after, to both objects.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Shapes answer point and overlap tests in world space, and Physics2D.Step checks each pair of
	/// live colliders once, keeping begun contacts in a set that Forget and Reset prune.
	/// </summary>
	public abstract class Collider2D : Behaviour
	{
		public Vector2 offset;
		/// <summary>
		/// Starts true here and Step never reads it; in Unity it starts false and only pairs with a
		/// trigger collider get trigger messages.
		/// </summary>
		public bool isTrigger = true;

		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

		internal abstract bool Overlaps(Collider2D other);
		internal abstract bool Contains(Vector2 point);

		internal Vector2 Center { get { return transform.TransformPoint(offset); } }

		/// <summary>The world box: the corners of the local shape, turned and scaled with the object.</summary>
		internal Rect Bounds(Vector2 size)
		{
			float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
			for (int i = 0; i < 4; i++)
			{
				Vector2 corner = offset + new Vector2((i % 2 == 0 ? -0.5f : 0.5f) * size.x, (i < 2 ? -0.5f : 0.5f) * size.y);
				Vector2 world = transform.TransformPoint(corner);
				minX = Mathf.Min(minX, world.x); maxX = Mathf.Max(maxX, world.x);
				minY = Mathf.Min(minY, world.y); maxY = Mathf.Max(maxY, world.y);
			}
			return new Rect(minX, minY, maxX - minX, maxY - minY);
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		/// <summary>
		/// A box is tested as the axis-aligned box around its turned corners, so a rotated box
		/// covers more than in Unity, whose box stays rotated.
		/// </summary>
		internal Rect WorldRect { get { return Bounds(size); } }

		internal override bool Contains(Vector2 point)
		{
			Rect r = WorldRect;
			return point.x >= r.xMin && point.x <= r.xMax && point.y >= r.yMin && point.y <= r.yMax;
		}

		internal override bool Overlaps(Collider2D other)
		{
			if (other is CircleCollider2D circle) return circle.Overlaps(this);
			Rect a = WorldRect, b = ((BoxCollider2D)other).WorldRect;
			return a.xMin <= b.xMax && b.xMin <= a.xMax && a.yMin <= b.yMax && b.yMin <= a.yMax;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal float WorldRadius
		{
			get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); }
		}

		internal override bool Contains(Vector2 point) { return Vector2.Distance(point, Center) <= WorldRadius; }

		internal override bool Overlaps(Collider2D other)
		{
			if (other is CircleCollider2D circle) return Vector2.Distance(Center, circle.Center) <= WorldRadius + circle.WorldRadius;
			Rect r = ((BoxCollider2D)other).WorldRect;
			Vector2 c = Center;
			Vector2 nearest = new Vector2(Mathf.Clamp(c.x, r.xMin, r.xMax), Mathf.Clamp(c.y, r.yMin, r.yMax));
			return Vector2.Distance(c, nearest) <= WorldRadius;
		}
	}

	public class Rigidbody2D : Component
	{
		bool awake = true;

		public bool IsAwake() { return awake; }
		public void Sleep() { awake = false; }
		public void WakeUp() { awake = true; }
	}

	public static class LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		/// <summary>Unity's built-in layers, then each project layer by the order it is first asked for.</summary>
		public static int NameToLayer(string layerName)
		{
			// An unknown name is added and given the next index; Unity returns -1 for an undefined
			// layer.
			int index = names.IndexOf(layerName);
			if (index >= 0) return index;
			names.Add(layerName);
			return names.Count - 1;
		}
	}

	public static class Physics2D
	{
		static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
		static readonly bool[,] ignored = new bool[32, 32];

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			ignored[layer1, layer2] = ignore;
			ignored[layer2, layer1] = ignore;
		}

		public static Collider2D OverlapPoint(Vector2 point)
		{
			foreach (Collider2D c in Live()) if (c.Contains(point)) return c;
			return null;
		}

		static List<Collider2D> Live()
		{
			List<Collider2D> live = new List<Collider2D>();
			foreach (GameObject go in Host.AllActive())
				foreach (Component c in go.components)
					if (c is Collider2D collider && collider.enabled) live.Add(collider);
			return live;
		}

		internal static void Forget(GameObject go)
		{
			contacts.RemoveWhere(pair => pair.Item1.gameObject == go || pair.Item2.gameObject == go);
		}

		internal static void Reset()
		{
			contacts.Clear();
			System.Array.Clear(ignored, 0, ignored.Length);
		}

		internal static void Step()
		{
			List<Collider2D> live = Live();
			HashSet<Collider2D> alive = new HashSet<Collider2D>(live);
			contacts.RemoveWhere(pair => !alive.Contains(pair.Item1) || !alive.Contains(pair.Item2));
			Rigidbody2D[] bodies = new Rigidbody2D[live.Count];
			for (int i = 0; i < live.Count; i++) bodies[i] = live[i].attachedRigidbody;
			List<(Collider2D, Collider2D, bool)> events = new List<(Collider2D, Collider2D, bool)>();
			for (int i = 0; i < live.Count; i++)
			{
				for (int j = i + 1; j < live.Count; j++)
				{
					Rigidbody2D a = bodies[i], b = bodies[j];
					if ((a == null && b == null) || a == b) continue;
					if (ignored[live[i].gameObject.layer, live[j].gameObject.layer]) continue;
					(Collider2D, Collider2D) pair = (live[i], live[j]);
					if (!live[i].Overlaps(live[j])) { contacts.Remove(pair); continue; }
					if (!(a != null && a.IsAwake()) && !(b != null && b.IsAwake())) continue;
					events.Add((live[i], live[j], contacts.Add(pair)));
				}
			}
			foreach ((Collider2D first, Collider2D second, bool entered) in events)
			{
				string message = entered ? "OnTriggerEnter2D" : "OnTriggerStay2D";
				Send(first, second, message);
				Send(second, first, message);
			}
		}

		static void Send(Collider2D self, Collider2D other, string message)
		{
			if (!self.gameObject.activeInHierarchy || !other.gameObject.activeInHierarchy) return;
			foreach (Component c in self.gameObject.components.ToArray())
				if (c is MonoBehaviour mb && !mb.isDestroyed) Messages.Send(mb, message, other);
		}
	}
}
