// Stand-in for UnityEngine.Renderer, MeshRenderer, SpriteRenderer, LineRenderer and TrailRenderer
// (Unity engine): what a renderer shows, kept as state; nothing is drawn.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Renderer : Component
    {
        bool m_Enabled = true;
        Material m_SharedMaterial;
        Material m_OwnMaterial;
        int m_OwnMaterialOwner;
        ShadowCastingMode m_ShadowCastingMode = ShadowCastingMode.On;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        // The getter gives this renderer its own copy of the material on first use (a copy of the
        // assigned material, or a blank one), so recolouring one renderer leaves the others alone.
        // A copied renderer makes its own copy again on its first get.
        public Material material
        {
            get
            {
                if (m_OwnMaterial != null && m_OwnMaterialOwner == GetInstanceID())
                {
                    return m_OwnMaterial;
                }
                Material source = m_OwnMaterial != null ? m_OwnMaterial : m_SharedMaterial;
                m_OwnMaterial = source != null ? new Material(source) : new Material();
                m_OwnMaterialOwner = GetInstanceID();
                return m_OwnMaterial;
            }
            set
            {
                m_SharedMaterial = value;
                m_OwnMaterial = null;
            }
        }

        public ShadowCastingMode shadowCastingMode
        {
            get { return m_ShadowCastingMode; }
            set { m_ShadowCastingMode = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        Sprite m_Sprite;
        Color m_Color = Color.white;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] m_Positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            m_Positions[index] = position;
        }
    }

    public class TrailRenderer : Renderer
    {
        // Removes the trail drawn so far; there is none here.
        public void Clear()
        {
        }
    }
}
