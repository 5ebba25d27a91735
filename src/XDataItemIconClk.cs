/*
 * Has no fields; Awake binds this GameObject to CodeUpdateManager by type name.
 */
using UnityEngine;

public class XDataItemIconClk : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
