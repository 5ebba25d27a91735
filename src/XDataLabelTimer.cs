/*
 * Holds one time label and, on Awake, binds the host GameObject to CodeUpdateManager under its
 * class name.
 */
using UnityEngine;

public class XDataLabelTimer : MonoBehaviour
{
    public UILabel timeLabel;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
