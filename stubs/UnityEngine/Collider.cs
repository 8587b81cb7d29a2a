// Stand-in for Unity's Collider and Collision (engine not available here): colliders hold state only; nothing raises trigger or collision messages, so tests build a Collision and call the handlers.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;

        // The rigidbody this collider moves with: its own or its nearest parent's.
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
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
