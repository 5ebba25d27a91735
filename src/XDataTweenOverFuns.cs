/*
 * Declares no fields. Awake only registers its GameObject with the CodeUpdateManager singleton
 * under the runtime type name, and Start is empty.
 */
using UnityEngine;

public class XDataTweenOverFuns : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }
}
