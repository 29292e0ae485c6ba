// Stand-in for UnityEngine.Effector2D and UnityEngine.AreaEffector2D (Unity engine): a zone that
// pushes the dynamic bodies whose colliders overlap the colliders on its own object.
namespace UnityEngine
{
    public class Effector2D : Behaviour
    {
        internal override void OnCreated()
        {
            PhysicsWorld2D.EnsureRegistered();
        }
    }

    public class AreaEffector2D : Effector2D
    {
        // Force applied each fixed step along the effector's local x axis (negative = the other way).
        public float forceMagnitude { get; set; }
    }
}
