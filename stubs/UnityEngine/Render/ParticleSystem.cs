// Stand-in for UnityEngine.ParticleSystem (Unity engine): an effect that nothing draws here, so
// playing, stopping and clearing it change nothing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public void Play()
        {
        }

        public void Stop()
        {
        }

        public void Clear()
        {
        }
    }
}
