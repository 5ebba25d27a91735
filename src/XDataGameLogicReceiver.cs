/*
 * Has no fields, and its Awake only binds the host GameObject to CodeUpdateManager by type name.
 */
using UnityEngine;

public class XDataGameLogicReceiver : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
