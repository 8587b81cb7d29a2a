// Stand-in for Unity's Collider, SphereCollider, Collision and Physics' layer collision matrix (engine not available here):
// no physics solver; after each fixed step a plain contact pass finds sphere colliders that start to overlap, on layers
// that meet, and raises OnTriggerEnter (either one a trigger) or OnCollisionEnter with an elastic push between the two
// rigidbodies. Other colliders hold state only.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        static readonly List<Collider> all = new List<Collider>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public bool enabled = true;
        public bool isTrigger;

        public Collider() { all.Add(this); }

        // The rigidbody this collider moves with: its own or its nearest parent's.
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        // Called by the player loop after each fixed step's move: pairs that overlap now and did not before get their enter
        // messages. Two colliders with no rigidbody, or on the same one, or on layers that ignore each other, never meet.
        internal static void ContactAll()
        {
            all.RemoveAll(c => c == null);
            List<SphereCollider> live = all.OfType<SphereCollider>().Where(c => c.Live).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    SphereCollider a = live[i], b = live[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (!a.Live || !b.Live || ra == rb || Physics.ignored[a.gameObject.layer, b.gameObject.layer]
                        || (a.transform.position - b.transform.position).magnitude > a.radius + b.radius)
                        continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                        Enter(a, b, ra, rb);
                }
            touching = now;
        }

        bool Live => this != null && enabled && gameObject.activeInHierarchy;

        static void Enter(Collider a, Collider b, Rigidbody ra, Rigidbody rb)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Send(a, "OnTriggerEnter", b);
                Send(b, "OnTriggerEnter", a);
                return;
            }
            if (ra != null && rb != null)
            {
                // an elastic bounce along the line between the centres, only while they close in
                Vector3 n = (rb.transform.position - ra.transform.position).normalized;
                float closing = Vector3.Dot(ra.velocity - rb.velocity, n);
                if (closing > 0f)
                {
                    float impulse = 2f * closing / (1f / ra.mass + 1f / rb.mass);
                    ra.velocity -= n * (impulse / ra.mass);
                    rb.velocity += n * (impulse / rb.mass);
                }
            }
            Send(a, "OnCollisionEnter", new Collision(b.gameObject));
            Send(b, "OnCollisionEnter", new Collision(a.gameObject));
        }

        // To the collider's object and, when it is another, to its rigidbody's object, as Unity sends them.
        static void Send(Collider c, string message, object value)
        {
            if (!c.Live) return;
            c.gameObject.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
            Rigidbody r = c.attachedRigidbody;
            if (r != null && r.gameObject != c.gameObject)
                r.gameObject.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
        }
    }

    public static class Physics
    {
        internal static readonly bool[,] ignored = new bool[32, 32];

        // The project's layer collision matrix: every pair of layers meets unless set to ignore each other.
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public Collision(GameObject other)
        {
            gameObject = other;
            rigidbody = other.GetComponentInParent<Rigidbody>();
        }

        // The object hit and the rigidbody it moves with (null when it has none).
        public GameObject gameObject { get; }
        public Rigidbody rigidbody { get; }
    }
}
