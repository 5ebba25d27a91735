/*
 * Holds a name label and a selection object set in the inspector, and binds the host GameObject to
 * CodeUpdateManager when Awake runs.
 */
using UnityEngine;

public class XDataGiftPackItem : MonoBehaviour
{
    public UILabel Name;
    public GameObject Sel;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
