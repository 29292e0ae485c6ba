// Stand-in for UnityEngine.AreaEffector2D (Unity engine): a zone that pushes the dynamic bodies whose
// colliders overlap the colliders on its own object.
namespace UnityEngine
{
    public class AreaEffector2D : Behaviour
    {
        // Force applied each fixed step along the effector's local x axis (negative = the other way).
        public float forceMagnitude { get; set; }

        internal override void OnCreated()
        {
            PhysicsWorld2D.EnsureRegistered();
        }
    }
}
