// Stand-in for Unity's Physics2D: a plain world of axis-aligned boxes (a circle is the box around it), stepped by
// the engine's fixed steps, with collision/trigger messages and Raycast.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Physics2D
	{
		static readonly Vector2 Gravity = new Vector2(0f, -9.81f);
		const float Skin = 0.01f;   // bodies this close count as touching
		const float Eps = 0.0001f;
		const float Friction = 0.4f;

		struct Box
		{
			public float minX, minY, maxX, maxY;
		}

		// Collider pairs touching (solid) or overlapping (trigger) after the last step.
		static HashSet<(Collider2D, Collider2D)> touching = NewPairSet();
		static HashSet<(Collider2D, Collider2D)> overlapping = NewPairSet();

		// Pairs are told apart by reference: a destroyed collider still names its own pair.
		class PairComparer : IEqualityComparer<(Collider2D, Collider2D)>
		{
			public bool Equals((Collider2D, Collider2D) x, (Collider2D, Collider2D) y)
			{
				return ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2);
			}

			public int GetHashCode((Collider2D, Collider2D) p)
			{
				return RuntimeHelpers.GetHashCode(p.Item1) * 31 + RuntimeHelpers.GetHashCode(p.Item2);
			}
		}

		static HashSet<(Collider2D, Collider2D)> NewPairSet()
		{
			return new HashSet<(Collider2D, Collider2D)>(new PairComparer());
		}

		// Enabled colliders and bodies on active scene objects, in hierarchy order.
		static void Gather(List<Collider2D> colliders, List<Rigidbody2D> bodies)
		{
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Collider2D c in go.GetComponents<Collider2D>())
					if (c.enabled) colliders.Add(c);
				if (bodies != null) bodies.AddRange(go.GetComponents<Rigidbody2D>());
			}
		}

		static Box BoxOf(Collider2D c)
		{
			Vector3 p = c.transform.position, s = c.transform.lossyScale;
			Vector2 size = c.LocalSize;
			float cx = p.x + c.offset.x * s.x, cy = p.y + c.offset.y * s.y;
			float hw = Math.Abs(size.x * s.x) / 2f, hh = Math.Abs(size.y * s.y) / 2f;
			return new Box { minX = cx - hw, maxX = cx + hw, minY = cy - hh, maxY = cy + hh };
		}

		internal static void Simulate(float dt)
		{
			List<Collider2D> colliders = new List<Collider2D>();
			List<Rigidbody2D> bodies = new List<Rigidbody2D>();
			Gather(colliders, bodies);
			Dictionary<Collider2D, Rigidbody2D> owner = new Dictionary<Collider2D, Rigidbody2D>(ReferenceEqualityComparer.Instance);
			foreach (Collider2D c in colliders) owner[c] = c.attachedRigidbody;

			foreach (Rigidbody2D body in bodies)
			{
				if (body.sleeping) continue;
				List<Collider2D> own = new List<Collider2D>(), others = new List<Collider2D>();
				foreach (Collider2D c in colliders)
				{
					if (c.isTrigger) continue;
					if (owner[c] == body) own.Add(c);
					else others.Add(c);
				}
				Transform t = body.transform;
				PushOut(t, own, others);
				Vector2 v = body.velocity + Gravity * (body.gravityScale * dt);
				float dx = Sweep(own, others, v.x * dt, true);
				if (dx != v.x * dt) v.x = 0f;
				t.position += new Vector3(dx, 0f, 0f);
				float dy = Sweep(own, others, v.y * dt, false);
				if (dy != v.y * dt)
				{
					// Resting on a solid below: the default material's friction (0.4) slows the sliding.
					if (v.y < 0f) v.x = Math.Sign(v.x) * Math.Max(0f, Math.Abs(v.x) - Friction * -Gravity.y * body.gravityScale * dt);
					v.y = 0f;
				}
				t.position += new Vector3(0f, dy, 0f);
				body.velocity = v;
			}
			Contacts(colliders, owner);
		}

		// Something that moved into the body (a rising floor) pushes it out along the shallower axis.
		static void PushOut(Transform t, List<Collider2D> own, List<Collider2D> others)
		{
			foreach (Collider2D mine in own)
			{
				foreach (Collider2D other in others)
				{
					Box a = BoxOf(mine), b = BoxOf(other);
					float px = Math.Min(a.maxX - b.minX, b.maxX - a.minX);
					float py = Math.Min(a.maxY - b.minY, b.maxY - a.minY);
					if (px <= Eps || py <= Eps) continue;
					if (px < py) t.position += new Vector3(a.minX + a.maxX < b.minX + b.maxX ? -px : px, 0f, 0f);
					else t.position += new Vector3(0f, a.minY + a.maxY < b.minY + b.maxY ? -py : py, 0f);
				}
			}
		}

		// How far the body's solid colliders can move d along one axis before meeting another solid collider.
		static float Sweep(List<Collider2D> own, List<Collider2D> others, float d, bool xAxis)
		{
			if (d == 0f) return 0f;
			foreach (Collider2D mine in own)
			{
				Box a = BoxOf(mine);
				foreach (Collider2D other in others)
				{
					Box b = BoxOf(other);
					float aMin = xAxis ? a.minX : a.minY, aMax = xAxis ? a.maxX : a.maxY;
					float bMin = xAxis ? b.minX : b.minY, bMax = xAxis ? b.maxX : b.maxY;
					float aLo = xAxis ? a.minY : a.minX, aHi = xAxis ? a.maxY : a.maxX;
					float bLo = xAxis ? b.minY : b.minX, bHi = xAxis ? b.maxY : b.maxX;
					if (aLo >= bHi - Eps || aHi <= bLo + Eps) continue;
					if (d > 0f && bMin >= aMax - Eps)
					{
						float room = bMin - aMax;
						if (room < Eps) room = 0f;
						if (room < d) d = room;
					}
					else if (d < 0f && bMax <= aMin + Eps)
					{
						float room = bMax - aMin;
						if (room > -Eps) room = 0f;
						if (room > d) d = room;
					}
				}
			}
			return d;
		}

		struct Contact
		{
			public Collider2D a, b;
			public ContactPoint2D[] points;
		}

		// Finds the touching and overlapping pairs (at least one side with a body), then sends the messages.
		static void Contacts(List<Collider2D> colliders, Dictionary<Collider2D, Rigidbody2D> owner)
		{
			Box[] boxes = new Box[colliders.Count];
			for (int i = 0; i < boxes.Length; i++) boxes[i] = BoxOf(colliders[i]);
			List<Contact> solid = new List<Contact>();
			List<(Collider2D, Collider2D)> triggers = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (owner[a] == owner[b]) continue;
					Box A = boxes[i], B = boxes[j];
					float gx = Math.Max(B.minX - A.maxX, A.minX - B.maxX);
					float gy = Math.Max(B.minY - A.maxY, A.minY - B.maxY);
					if (a.isTrigger || b.isTrigger)
					{
						if (gx < 0f && gy < 0f) triggers.Add(Key(overlapping, a, b));
					}
					else if (gx <= Skin && gy <= Skin && (gx < -Eps || gy < -Eps))
					{
						(Collider2D, Collider2D) k = Key(touching, a, b);
						solid.Add(new Contact { a = k.Item1, b = k.Item2, points = Points(a, A, b, B) });
					}
				}
			}

			HashSet<(Collider2D, Collider2D)> nowTouching = NewPairSet(), nowOverlapping = NewPairSet();
			foreach (Contact c in solid) nowTouching.Add((c.a, c.b));
			foreach ((Collider2D, Collider2D) p in triggers) nowOverlapping.Add(p);
			HashSet<(Collider2D, Collider2D)> wasTouching = touching, wasOverlapping = overlapping;
			touching = nowTouching;
			overlapping = nowOverlapping;

			foreach ((Collider2D a, Collider2D b) in wasTouching)
			{
				if (nowTouching.Contains((a, b))) continue;
				SendCollision(a, b, "OnCollisionExit2D", new ContactPoint2D[0]);
			}
			foreach ((Collider2D a, Collider2D b) in wasOverlapping)
			{
				if (nowOverlapping.Contains((a, b))) continue;
				SendTrigger(a, b, "OnTriggerExit2D");
			}
			foreach (Contact c in solid)
				SendCollision(c.a, c.b, wasTouching.Contains((c.a, c.b)) ? "OnCollisionStay2D" : "OnCollisionEnter2D", c.points);
			foreach ((Collider2D a, Collider2D b) in triggers)
				if (!wasOverlapping.Contains((a, b))) SendTrigger(a, b, "OnTriggerEnter2D");
		}

		// The pair in the order already recorded, so that a pair keeps one key from step to step.
		static (Collider2D, Collider2D) Key(HashSet<(Collider2D, Collider2D)> known, Collider2D a, Collider2D b)
		{
			return known.Contains((b, a)) ? (b, a) : (a, b);
		}

		// Contact points on the edge where the boxes meet: the circle's nearest point, else both ends of the edge.
		static ContactPoint2D[] Points(Collider2D a, Box A, Collider2D b, Box B)
		{
			float x0 = Math.Max(A.minX, B.minX), x1 = Math.Min(A.maxX, B.maxX);
			float y0 = Math.Max(A.minY, B.minY), y1 = Math.Min(A.maxY, B.maxY);
			bool horizontal = y1 - y0 < x1 - x0;
			Collider2D circle = a is CircleCollider2D ? a : b is CircleCollider2D ? b : null;
			Box C = circle == a ? A : B;
			Vector2 p0, p1;
			if (horizontal)
			{
				float y = (y0 + y1) / 2f;
				p0 = new Vector2(x0, y);
				p1 = new Vector2(x1, y);
				if (circle != null) p0 = p1 = new Vector2(Math.Clamp((C.minX + C.maxX) / 2f, x0, x1), y);
			}
			else
			{
				float x = (x0 + x1) / 2f;
				p0 = new Vector2(x, y0);
				p1 = new Vector2(x, y1);
				if (circle != null) p0 = p1 = new Vector2(x, Math.Clamp((C.minY + C.maxY) / 2f, y0, y1));
			}
			if ((p1 - p0).magnitude < Eps) return new[] { new ContactPoint2D { point = p0 } };
			return new[] { new ContactPoint2D { point = p0 }, new ContactPoint2D { point = p1 } };
		}

		static void SendCollision(Collider2D a, Collider2D b, string message, ContactPoint2D[] points)
		{
			Send(a, message, new Collision2D { gameObject = Side(b), collider = b, points = points });
			Send(b, message, new Collision2D { gameObject = Side(a), collider = a, points = points });
		}

		static void SendTrigger(Collider2D a, Collider2D b, string message)
		{
			Send(a, message, b);
			Send(b, message, a);
		}

		// The object a collision reports for a collider: its body's, else its own.
		static GameObject Side(Collider2D c)
		{
			Rigidbody2D body = c == null ? null : c.attachedRigidbody;
			return body != null ? body.gameObject : c == null ? null : c.gameObject;
		}

		// To the collider's object, and to its body's object when that is another one; not to a destroyed side.
		static void Send(Collider2D c, string message, object arg)
		{
			if (c == null) return;
			Engine.SendMessage(c.gameObject, message, arg);
			Rigidbody2D body = c.attachedRigidbody;
			if (body != null && body.gameObject != c.gameObject) Engine.SendMessage(body.gameObject, message, arg);
		}

		// The nearest solid, enabled collider on the mask's layers that the segment meets (one that holds the
		// origin is met at once).
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			List<Collider2D> colliders = new List<Collider2D>();
			Gather(colliders, null);
			Vector2 d = direction.normalized;
			RaycastHit2D best = new RaycastHit2D();
			float bestT = float.MaxValue;
			foreach (Collider2D c in colliders)
			{
				if (c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Box b = BoxOf(c);
				float tMin = 0f, tMax = distance;
				if (!Slab(origin.x, d.x, b.minX, b.maxX, ref tMin, ref tMax)) continue;
				if (!Slab(origin.y, d.y, b.minY, b.maxY, ref tMin, ref tMax)) continue;
				if (tMin < bestT)
				{
					bestT = tMin;
					best.collider = c;
				}
			}
			return best;
		}

		static bool Slab(float o, float d, float min, float max, ref float tMin, ref float tMax)
		{
			if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			if (t1 > t2) (t1, t2) = (t2, t1);
			tMin = Math.Max(tMin, t1);
			tMax = Math.Min(tMax, t2);
			return tMin <= tMax;
		}
	}
}
