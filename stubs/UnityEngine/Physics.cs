// Stand-in for the Unity engine (UnityEngine): Rigidbody2D with a plain fall under gravity, and
// colliders whose boxes raise OnTriggerEnter2D when they come to overlap.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        [SerializeField] Vector2 m_Velocity;
        public float gravityScale = 1f;
        public bool isKinematic;
        public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }

        /// <summary>A force acts over one physics step on a body of mass 1.</summary>
        public void AddForce(Vector2 force) { m_Velocity += force * Time.fixedDeltaTime; }

        internal void Step(float dt)
        {
            if (isKinematic || destroyed) return;
            m_Velocity += gravity * gravityScale * dt;
            transform.position = transform.position + (Vector3)(m_Velocity * dt);
        }
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }

    public class BoxCollider : Collider { }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        internal virtual Vector2 Size { get { return Vector2.zero; } }

        internal bool Overlaps(Collider2D o)
        {
            Vector3 pa = transform.position + (Vector3)offset, pb = o.transform.position + (Vector3)o.offset;
            Vector3 sa = Vector3.Scale(Size, transform.lossyScale), sb = Vector3.Scale(o.Size, o.transform.lossyScale);
            return Mathf.Abs(pa.x - pb.x) * 2 <= Mathf.Abs(sa.x) + Mathf.Abs(sb.x)
                && Mathf.Abs(pa.y - pb.y) * 2 <= Mathf.Abs(sa.y) + Mathf.Abs(sb.y);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Size { get { return size; } }
    }
}
