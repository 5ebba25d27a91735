using System.Collections.Generic;
using UnityEngine;

namespace LittleEmpire2.Base.Util
{
    /// <summary>
    /// The game's frame clock: the length of the current frame, and one-shot timers that fire in
    /// the frame their time runs out.
    /// </summary>
    public class Clock
    {
        private class Timer
        {
            public float remain;
            public TimeOverHandle handle;
        }

        private float deltaTimeSec;
        private List<Timer> timers = new List<Timer>();

        /// <summary>
        /// Seconds since the last frame, scaled as Time.deltaTime is.
        /// </summary>
        public float DeltaTimeSec
        {
            get { return deltaTimeSec; }
        }

        public void Start()
        {
            deltaTimeSec = 0;
            timers.Clear();
        }

        public void Update()
        {
            deltaTimeSec = Time.deltaTime;
            if (timers.Count == 0)
            {
                return;
            }
            // Handles may set new timers; those are counted from the next frame on.
            foreach (Timer timer in timers.ToArray())
            {
                timer.remain -= deltaTimeSec;
                if (timer.remain <= 0)
                {
                    timers.Remove(timer);
                    timer.handle();
                }
            }
        }

        public void Shutdown()
        {
            timers.Clear();
        }

        /// <summary>
        /// Calls handle once, seconds from now.
        /// </summary>
        public void SetTimer(float seconds, TimeOverHandle handle)
        {
            timers.Add(new Timer { remain = seconds, handle = handle });
        }
    }
}
