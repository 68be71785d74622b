// Stand-in for the Unity engine: plain 2D physics with boxes, overlaps and messages, and no
// collision response: the scripts themselves stop or bounce what they move.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

// A body of mass 1: AddForce is one push of 0.02 s.
public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1;

    public void AddForce(Vector2 force) => velocity += force * 0.02f;
}

public class Collider2D : Component
{
    public bool isTrigger;
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = new Vector2(1, 1);

    internal Vector2 Nearest(Vector2 point)
    {
        Vector2 c = transform.position;
        return new Vector2(
            Math.Clamp(point.x, c.x - size.x / 2, c.x + size.x / 2),
            Math.Clamp(point.y, c.y - size.y / 2, c.y + size.y / 2));
    }

    internal bool Overlaps(BoxCollider2D other)
    {
        Vector3 d = transform.position - other.transform.position;
        return Math.Abs(d.x) * 2 < size.x + other.size.x && Math.Abs(d.y) * 2 < size.y + other.size.y;
    }
}

public record struct ContactPoint2D(Vector2 point);

public class Collision2D
{
    public GameObject gameObject;
    public ContactPoint2D[] contacts;
    public Transform transform => gameObject.transform;
}

public static class Physics2D
{
    public static Vector2 gravity = new Vector2(0, -9.81f);
    internal static readonly HashSet<(BoxCollider2D, BoxCollider2D)> touching = new();

    public static Collider2D OverlapPoint(Vector2 point) =>
        Engine.Live<BoxCollider2D>().FirstOrDefault(c => c.Nearest(point) == point);

    // Bodies move, then pairs with a body that overlap get Enter, Stay or Exit messages.
    internal static void Simulate()
    {
        foreach (var body in Engine.Live<Rigidbody2D>())
        {
            // Bodies move once per frame by Time.deltaTime, unlike Unity's fixed physics step of
            // 0.02 s.
            body.velocity += gravity * body.gravityScale * Time.deltaTime;
            body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
        }
        var boxes = Engine.Live<BoxCollider2D>();
        var now = boxes.SelectMany((a, i) => boxes.Skip(i + 1)
            .Where(b => (a.GetComponent<Rigidbody2D>() ?? b.GetComponent<Rigidbody2D>()) != null && a.Overlaps(b))
            .Select(b => (a, b))).ToHashSet();
        touching.Except(now).ToList().ForEach(p => Tell(p, "Exit"));
        now.ToList().ForEach(p => Tell(p, touching.Contains(p) ? "Stay" : "Enter"));
        touching.Clear();
        touching.UnionWith(now);
    }

    static void Tell((BoxCollider2D a, BoxCollider2D b) pair, string phase)
    {
        bool trigger = pair.a.isTrigger || pair.b.isTrigger;
        foreach (var (self, other) in new[] { pair, (pair.b, pair.a) })
        {
            object arg = trigger ? other : new Collision2D
            {
                gameObject = other.gameObject,
                contacts = new[] { new ContactPoint2D(other.Nearest(self.transform.position)) }
            };
            foreach (var c in self.gameObject.GetComponents<Component>())
            {
                Engine.Send(c, (trigger ? "OnTrigger" : "OnCollision") + phase + "2D", arg);
            }
        }
    }
}
