// Stands in for Unity (UnityEngine), which is not available here: a small 2D physics of boxes, no gravity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
  public class Rigidbody2D : Component {
    public Vector2 velocity;
    public float mass = 1;
    public void AddForce(Vector2 force) {
      velocity.x += force.x / mass * Time.deltaTime;
      velocity.y += force.y / mass * Time.deltaTime;
    }
  }

  // A box of size around the object's position.
  public class Collider2D : Component {
    public Vector2 size = new Vector2(1, 1);
    public bool isTrigger;
    internal bool Contains(Vector2 p) {
      return Math.Abs(p.x - transform.position.x) <= size.x / 2 && Math.Abs(p.y - transform.position.y) <= size.y / 2;
    }
  }

  public class Collision2D {
    public GameObject gameObject;
  }

  public static class Physics2D {
    static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
    static HashSet<Collider2D> known = new HashSet<Collider2D>();

    static List<Collider2D> Colliders() {
      return Host.active.Select(o => o.GetComponent<Collider2D>()).Where(c => c).ToList();
    }
    public static Collider2D OverlapPoint(Vector2 point) { return OverlapPointAll(point).FirstOrDefault(); }
    public static Collider2D[] OverlapPointAll(Vector2 point) { return Colliders().Where(c => c.Contains(point)).ToArray(); }

    // Bodies move by their velocity. Two colliders that begin to overlap, one of them with a Rigidbody2D, meet:
    // a trigger sends OnTriggerEnter2D to both; otherwise the moving body is pushed out and its velocity reflected
    // on the axis of least overlap, then OnCollisionEnter2D goes to both. A collider new this step meets nothing
    // it was made on (a fire thrown from its thrower).
    internal static void Step() {
      List<Collider2D> all = Colliders();
      foreach (Rigidbody2D body in all.Select(c => c.rigidbody2D).Where(b => b)) {
        body.transform.position.x += body.velocity.x * Time.deltaTime;
        body.transform.position.y += body.velocity.y * Time.deltaTime;
      }
      HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
      for (int i = 0; i < all.Count; i++) {
        for (int j = i + 1; j < all.Count; j++) {
          Collider2D a = all[i], b = all[j];
          if ((!a.rigidbody2D && !b.rigidbody2D) || a.gameObject.dying || b.gameObject.dying) continue;
          float dx = a.transform.position.x - b.transform.position.x, dy = a.transform.position.y - b.transform.position.y;
          float over_x = (a.size.x + b.size.x) / 2 - Math.Abs(dx), over_y = (a.size.y + b.size.y) / 2 - Math.Abs(dy);
          if (over_x <= 0 || over_y <= 0) continue;
          now.Add((a, b));
          if (touching.Contains((a, b)) || !known.Contains(a) || !known.Contains(b)) continue;
          if (a.isTrigger || b.isTrigger) {
            Host.SendAll(a.gameObject, "OnTriggerEnter2D", b);
            Host.SendAll(b.gameObject, "OnTriggerEnter2D", a);
            continue;
          }
          Rigidbody2D mover = Moving(a) ? a.rigidbody2D : Moving(b) ? b.rigidbody2D : null;
          if (mover) {
            float away = mover.gameObject == a.gameObject ? 1 : -1;
            if (over_x < over_y) {
              float side = (dx >= 0 ? 1 : -1) * away;
              mover.transform.position.x += side * over_x;
              mover.velocity.x = Math.Abs(mover.velocity.x) * side;
            }
            else {
              float side = (dy >= 0 ? 1 : -1) * away;
              mover.transform.position.y += side * over_y;
              mover.velocity.y = Math.Abs(mover.velocity.y) * side;
            }
          }
          Host.SendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
          Host.SendAll(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
        }
      }
      touching = now;
      known = new HashSet<Collider2D>(all);
    }

    static bool Moving(Collider2D c) {
      Rigidbody2D body = c.rigidbody2D;
      return body && (body.velocity.x != 0 || body.velocity.y != 0);
    }
  }
}
