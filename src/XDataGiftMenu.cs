/*
 * Holds one inspector-assigned object reference and, in Awake, binds its GameObject to
 * CodeUpdateManager keyed by class name.
 */
using UnityEngine;

public class XDataGiftMenu : MonoBehaviour
{
    public GameObject Menu;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
