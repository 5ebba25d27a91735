/*
 * Holds a name label plus selection-mask and indicator objects, and on Awake registers the host
 * GameObject with CodeUpdateManager under its class name.
 */
using UnityEngine;

public class XDataServerPartyDayItem : MonoBehaviour
{
    public UILabel Name;
    public UnityEngine.GameObject SelectMask;
    public UnityEngine.GameObject Indicator;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
