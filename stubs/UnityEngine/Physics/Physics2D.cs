// Stand-in for UnityEngine.Physics2D (Unity engine): the global 2D gravity.
namespace UnityEngine
{
    public static class Physics2D
    {
        static Vector2 s_gravity = new Vector2(0f, -9.81f);

        public static Vector2 gravity
        {
            get { return s_gravity; }
            set { s_gravity = value; }
        }
    }
}
