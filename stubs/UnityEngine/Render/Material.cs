// Stand-in for UnityEngine.Material (Unity engine): named shader values (colours, floats, texture
// offsets, main texture) kept as state; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps shader values in per-name dictionaries, and the copy constructor gives the copy its
    /// own dictionaries. The parameterless constructor needs no shader, unlike Unity, whose
    /// Material constructors take a Shader or a Material.
    /// </summary>
    public class Material : Object
    {
        Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        Dictionary<string, Vector2> m_TextureOffsets = new Dictionary<string, Vector2>();
        Texture m_MainTexture;

        // A blank material (white main colour).
        public Material()
        {
        }

        // A copy of source's values.
        public Material(Material source)
        {
            name = source.name;
            m_Colors = new Dictionary<string, Color>(source.m_Colors);
            m_Floats = new Dictionary<string, float>(source.m_Floats);
            m_TextureOffsets = new Dictionary<string, Vector2>(source.m_TextureOffsets);
            m_MainTexture = source.m_MainTexture;
        }

        // The "_Color" value.
        public Color color
        {
            get
            {
                Color c;
                return m_Colors.TryGetValue("_Color", out c) ? c : Color.white;
            }
            set { m_Colors["_Color"] = value; }
        }

        public Texture mainTexture
        {
            get { return m_MainTexture; }
            set { m_MainTexture = value; }
        }

        public void SetColor(string name, Color value)
        {
            m_Colors[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            m_Floats[name] = value;
        }

        public Vector2 GetTextureOffset(string name)
        {
            Vector2 offset;
            return m_TextureOffsets.TryGetValue(name, out offset) ? offset : Vector2.zero;
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            m_TextureOffsets[name] = value;
        }
    }
}
