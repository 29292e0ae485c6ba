// Stand-in for UnityEngine.PhysicsMaterial2D (Unity engine): bounciness of a 2D collider or body.
namespace UnityEngine
{
    public class PhysicsMaterial2D : Object
    {
        // 0 = the body stops on contact; above 0 it bounces back with that share of its speed.
        public float bounciness { get; set; }

        public PhysicsMaterial2D(string name)
        {
            this.name = name;
        }
    }
}
