// Stand-in for UnityEngine.UI.Graphic (Unity engine): the colour and material of a
// UI element, as state; nothing is drawn.
namespace UnityEngine.UI
{
    public abstract class Graphic : UnityEngine.EventSystems.UIBehaviour
    {
        static Material s_DefaultMaterial;

        Color m_Color = Color.white;
        Material m_Material;

        static Graphic()
        {
            Host.SceneUnloading.Add(() => { s_DefaultMaterial = null; });
        }

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        // The assigned material, else the one default UI material.
        public virtual Material material
        {
            get
            {
                if (m_Material != null)
                {
                    return m_Material;
                }
                if (s_DefaultMaterial == null)
                {
                    s_DefaultMaterial = new Material();
                    s_DefaultMaterial.name = "Default UI Material";
                }
                return s_DefaultMaterial;
            }
            set { m_Material = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }
}
