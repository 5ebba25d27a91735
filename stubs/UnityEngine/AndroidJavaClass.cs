// Stand-in for UnityEngine.AndroidJavaClass: the player runs on no Android device, so there is
// no Java class to call and a static call does nothing.
using System;

namespace UnityEngine
{
    public class AndroidJavaClass : IDisposable
    {
        public AndroidJavaClass(string className) { }

        public void CallStatic(string methodName, params object[] args) { }

        public void Dispose() { }
    }
}
