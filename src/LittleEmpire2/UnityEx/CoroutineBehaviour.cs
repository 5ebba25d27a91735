/*
 * Runs one coroutine on this component. When the wrapped enumerator completes, it destroys the
 * component itself, not its GameObject.
 */
using System.Collections;
using UnityEngine;

namespace LittleEmpire2.UnityEx
{
    class CoroutineBehaviour : MonoBehaviour
    {
        public void Run(IEnumerator enumerator)
        {
            StartCoroutine(RunInternal(enumerator));
        }

        IEnumerator RunInternal(IEnumerator enumerator)
        {
            yield return StartCoroutine(enumerator);
            Destroy(this);
        }
    }
}
