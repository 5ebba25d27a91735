// Stand-in for UnityEngine.ParticleSystem (and the legacy ParticleEmitter): it keeps whether it
// plays, is paused or stopped, and passes Play, Stop, Pause and Clear on to the systems below it
// when asked; no particles are drawn.
namespace UnityEngine
{
    public enum ParticleSystemSimulationSpace { Local = 0, World = 1 }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public float time { get; private set; }
        public ParticleSystemSimulationSpace simulationSpace { get; set; }
        public float startSize { get; set; } = 1f;

        void Each(bool withChildren, System.Action<ParticleSystem> action)
        {
            if (withChildren) foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true)) action(ps);
            else action(this);
        }

        public void Play() { Play(true); }
        public void Play(bool withChildren) { Each(withChildren, ps => { ps.isPlaying = true; ps.isPaused = false; }); }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { Each(withChildren, ps => { ps.isPlaying = false; ps.isPaused = false; ps.time = 0f; }); }
        public void Pause(bool withChildren) { Each(withChildren, ps => { if (ps.isPlaying) { ps.isPlaying = false; ps.isPaused = true; } }); }
        public void Clear() { Clear(true); }
        public void Clear(bool withChildren) { }

        /// <summary>Runs the system t seconds from its start and leaves it paused there.</summary>
        public void Simulate(float t) { Each(true, ps => { ps.time = t; ps.isPlaying = false; ps.isPaused = true; }); }
    }

    public class ParticleEmitter : Component
    {
    }
}
