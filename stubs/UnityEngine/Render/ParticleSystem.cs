// Stand-in for UnityEngine.ParticleSystem (Unity engine): an effect that is playing or not; no
// particles exist here. It starts stopped.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool m_Playing;

        public bool isPlaying
        {
            get { return m_Playing; }
        }

        public void Play()
        {
            m_Playing = true;
        }

        public void Stop()
        {
            m_Playing = false;
        }

        // Removes the live particles; there are none here.
        public void Clear()
        {
        }
    }
}
