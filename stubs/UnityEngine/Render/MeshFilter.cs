// Stand-in for UnityEngine.MeshFilter (Unity engine): holds the mesh a renderer would show.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        Mesh m_Mesh;

        public Mesh mesh
        {
            get { return m_Mesh; }
            set { m_Mesh = value; }
        }
    }
}
