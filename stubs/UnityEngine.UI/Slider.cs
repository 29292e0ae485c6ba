// Stand-in for UnityEngine.UI.Slider (Unity engine): keeps the value the scene or code gives it.
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        float m_Value;

        public float value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
    }
}
