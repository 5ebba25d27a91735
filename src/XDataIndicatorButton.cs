/*
 * Has no fields; Awake binds the host GameObject to CodeUpdateManager under its class name.
 */
using UnityEngine;

public class XDataIndicatorButton : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
