/*
 * Holds a zone name label, a time-offset label and a selection mask object, and binds this
 * GameObject to CodeUpdateManager by type name in Awake.
 */
using UnityEngine;

public class XDataServerIconItem : MonoBehaviour
{
    public UILabel ZoneName;
    public UILabel ZoneTimeOffset;
    public UnityEngine.GameObject SelectedMask;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
