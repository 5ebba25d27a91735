// Stand-in for UnityEngine.MonoBehaviour: the base of scripts, with the life cycle that the
// player loop runs (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy), Invoke
// and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enabledCalled;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<PlayerLoop.Timer> invokes = new List<PlayerLoop.Timer>();

        public bool useGUILayout { get; set; } = true;

        internal override void Attach()
        {
            PlayerLoop.Register(this);
            if (gameObject.activeInHierarchy) Activate();
        }

        void Activate()
        {
            if (!awoken) { awoken = true; PlayerLoop.Call(this, "Awake", null); }
            if (destroyed || !gameObject.activeInHierarchy) return;
            if (enabledValue && !enabledCalled) { enabledCalled = true; PlayerLoop.Call(this, "OnEnable", null); }
        }

        void Deactivate()
        {
            if (!enabledCalled) return;
            enabledCalled = false;
            PlayerLoop.Call(this, "OnDisable", null);
        }

        internal override void ActiveChanged(bool active)
        {
            if (active) Activate();
            else { StopAllCoroutines(); Deactivate(); }
        }

        internal override void EnabledChanged()
        {
            if (gameObject == null || !gameObject.activeInHierarchy) return;
            if (enabledValue) Activate(); else Deactivate();
        }

        internal override void OnDestroyObject()
        {
            if (destroyed) return;
            Deactivate();
            if (awoken) PlayerLoop.Call(this, "OnDestroy", null);
            StopAllCoroutines();
            CancelInvoke();
            base.OnDestroyObject();
        }

        public void Invoke(string methodName, float time) { invokes.Add(PlayerLoop.AddTimer(this, methodName, time, -1f)); }

        /// <summary>
        /// Unity throws a UnityException for a repeat rate that is not 0 but is at most 0.00001,
        /// negative rates included. This stub passes any rate on to the timer unchecked.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add(PlayerLoop.AddTimer(this, methodName, time, repeatRate)); }

        public void CancelInvoke()
        {
            foreach (PlayerLoop.Timer t in invokes) t.cancelled = true;
            invokes.Clear();
        }

        public void CancelInvoke(string methodName)
        {
            foreach (PlayerLoop.Timer t in invokes) if (t.method == methodName) t.cancelled = true;
            invokes.RemoveAll(t => t.cancelled);
        }

        public bool IsInvoking() { return invokes.Exists(t => !t.cancelled); }

        public bool IsInvoking(string methodName) { return invokes.Exists(t => !t.cancelled && t.method == methodName); }

        /// <summary>Runs the routine at once up to its first yield, then steps it on the frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            Coroutine c = new Coroutine(this, routine, null);
            // Unity logs this same error but makes StartCoroutine return null. This stub returns a
            // Coroutine already marked done, so a caller testing the result for null sees an
            // object.
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = PlayerLoop.Invoke(this, methodName, value) as IEnumerator;
            if (routine == null) return null;
            Coroutine c = StartCoroutine(routine);
            c.methodName = methodName;
            return c;
        }

        [Obsolete] public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in coroutines.ToArray()) if (c.routine == routine) c.Stop(); }

        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }

        public void StopCoroutine(string methodName) { foreach (Coroutine c in coroutines.ToArray()) if (c.methodName == methodName) c.Stop(); }

        public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToArray()) c.Stop(); }

        public static void print(object message) { Debug.Log(message); }
    }
}
