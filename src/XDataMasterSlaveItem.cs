/*
 * Has no fields, and its Awake only registers the GameObject with CodeUpdateManager by type name.
 */
using UnityEngine;

public class XDataMasterSlaveItem : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
