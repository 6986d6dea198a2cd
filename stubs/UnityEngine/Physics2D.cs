// Stand-in for Unity's 2D physics (Rigidbody2D, Collider2D, BoxCollider2D, Collision2D, Physics2D):
// bodies fall under gravity and stop against solid colliders; colliders overlap as boxes; overlaps
// start and end OnTriggerEnter2D/Exit2D (a trigger involved) or start OnCollisionEnter2D.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        [SerializeField]
        internal bool isSimulated = true;
        public bool isKinematic;
        public float gravityScale = 1;
        public RigidbodyConstraints2D constraints;
        public Vector2 velocity;

        public bool simulated
        {
            get { return isSimulated; }
            set { isSimulated = value; }
        }

        public void AddForce(Vector2 force)
        {
            // Mass plays no part: the force is applied as if the mass were 1, while Unity divides
            // the force by the body's mass.
            velocity = velocity + force * Time.fixedDeltaTime;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Any collider type that does not override this counts as a 1 by 1 box, whatever its real
        /// shape.
        /// </summary>
        internal virtual Vector2 Size { get { return new Vector2(1, 1); } }

        public Bounds bounds
        {
            get
            {
                // The box is centred on the transform position and rotation is ignored, while
                // Unity's bounds take the collider offset and the rotation into account.
                Vector3 s = transform.lossyScale;
                Vector3 size = new Vector3(System.Math.Abs(Size.x * s.x), System.Math.Abs(Size.y * s.y), 0);
                return new Bounds(transform.position, size);
            }
        }

    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Size { get { return size; } }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            return All().Where(c => c.bounds.Contains(point)).ToArray();
        }

        // A body that is not simulated takes its colliders out of the world, as in Unity.
        static List<Collider2D> All()
        {
            List<Collider2D> all = new List<Collider2D>();
            foreach (GameObject go in Player.objects)
            {
                if (go.activeInHierarchy)
                {
                    all.AddRange(go.components.OfType<Collider2D>().Where(c => c.enabled && (c.attachedRigidbody == null || c.attachedRigidbody.simulated)));
                }
            }
            return all;
        }

        internal static void Simulate(float dt)
        {
            List<Collider2D> all = All();
            HashSet<(Collider2D, Collider2D)> blocked = new HashSet<(Collider2D, Collider2D)>();
            foreach (GameObject go in Player.objects.ToList())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body == null || !body.simulated || !go.activeInHierarchy)
                {
                    continue;
                }
                // The body is held only when both position axes are frozen, so FreezePositionX or
                // FreezePositionY alone has no effect here, unlike Unity.
                if ((body.constraints & RigidbodyConstraints2D.FreezePosition) == RigidbodyConstraints2D.FreezePosition)
                {
                    body.velocity = Vector2.zero;
                    continue;
                }
                if (!body.isKinematic)
                {
                    body.velocity = body.velocity + gravity * body.gravityScale * dt;
                }
                List<Collider2D> own = all.Where(c => !c.isTrigger && c.attachedRigidbody == body).ToList();
                List<Collider2D> solid = all.Where(c => !c.isTrigger && c.attachedRigidbody != body).ToList();
                MoveAxis(body, own, solid, new Vector3(body.velocity.x * dt, 0, 0), blocked, true);
                MoveAxis(body, own, solid, new Vector3(0, body.velocity.y * dt, 0), blocked, false);
            }
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>(blocked);
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if ((a.isTrigger || b.isTrigger) && a.attachedRigidbody != b.attachedRigidbody)
                    {
                        if (a.bounds.Intersects(b.bounds))
                        {
                            now.Add((a, b));
                        }
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in now.ToList())
            {
                if (!touching.Contains((a, b)) && !touching.Contains((b, a)))
                {
                    Begin(a, b);
                }
            }
            foreach ((Collider2D a, Collider2D b) in touching.ToList())
            {
                // Only pairs with a trigger get an exit message. A solid contact that ends sends
                // no OnCollisionExit2D, and no Stay messages are sent for either kind, while Unity
                // sends both.
                if (!now.Contains((a, b)) && !now.Contains((b, a)) && (a.isTrigger || b.isTrigger))
                {
                    Player.SendToScripts(a.gameObject, "OnTriggerExit2D", b);
                    Player.SendToScripts(b.gameObject, "OnTriggerExit2D", a);
                }
            }
            touching = now;
        }

        static void Begin(Collider2D a, Collider2D b)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Player.SendToScripts(a.gameObject, "OnTriggerEnter2D", b);
                Player.SendToScripts(b.gameObject, "OnTriggerEnter2D", a);
            }
            else
            {
                Player.SendToScripts(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
                Player.SendToScripts(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
            }
        }

        // Moves the body along one axis; a solid collider in the way stops it there.
        static void MoveAxis(Rigidbody2D body, List<Collider2D> own, List<Collider2D> solid, Vector3 step, HashSet<(Collider2D, Collider2D)> blocked, bool horizontal)
        {
            if (step.sqrMagnitude == 0)
            {
                return;
            }
            body.transform.position = body.transform.position + step;
            if (body.isKinematic)
            {
                return;
            }
            foreach (Collider2D mine in own)
            {
                foreach (Collider2D other in solid)
                {
                    if (mine.bounds.Intersects(other.bounds))
                    {
                        Bounds m = mine.bounds, o = other.bounds;
                        Vector3 back;
                        if (horizontal)
                        {
                            back = new Vector3(step.x > 0 ? o.min.x - m.max.x : o.max.x - m.min.x, 0, 0);
                            body.velocity = new Vector2(0, body.velocity.y);
                        }
                        else
                        {
                            back = new Vector3(0, step.y > 0 ? o.min.y - m.max.y : o.max.y - m.min.y, 0);
                            body.velocity = new Vector2(body.velocity.x, 0);
                        }
                        body.transform.position = body.transform.position + back;
                        blocked.Add((mine, other));
                    }
                }
            }
        }
    }
}
