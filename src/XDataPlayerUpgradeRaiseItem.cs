/*
 * Holds a name label and old and new value labels, and binds the host GameObject to
 * CodeUpdateManager in Awake.
 */
using UnityEngine;

public class XDataPlayerUpgradeRaiseItem : MonoBehaviour
{
    public UILabel LabelName;
    public UILabel LabelOldValue;
    public UILabel LabelNewValue;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
