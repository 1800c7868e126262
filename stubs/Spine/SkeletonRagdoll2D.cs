// Stand-in for the Spine runtime's ragdoll module (Spine.Unity.Modules): the body falls as one 2D rigid body.
using UnityEngine;

namespace Spine.Unity.Modules
{
    public class SkeletonRagdoll2D : MonoBehaviour
    {
        [SerializeField] float m_GravityScale = 1f;

        /// <summary>The root bone's body, made on Apply. The placeholder skeleton has no bones, so it is the whole object.</summary>
        public Rigidbody2D RootRigidbody { get; private set; }

        public float gravityScale
        {
            get { return m_GravityScale; }
            set
            {
                m_GravityScale = value;
                if (RootRigidbody != null) RootRigidbody.gravityScale = value;
            }
        }

        /// <summary>Hands the skeleton to physics: from here on it falls under gravity and takes forces.</summary>
        public void Apply()
        {
            if (RootRigidbody != null) return;
            RootRigidbody = gameObject.AddComponent<Rigidbody2D>();
            RootRigidbody.gravityScale = m_GravityScale;
        }
    }
}
