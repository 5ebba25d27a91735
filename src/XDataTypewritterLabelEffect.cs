/*
 * Stores CharDelay, default 0.05, and binds with CodeUpdateManager on Awake.
 */
using UnityEngine;

/// <summary>
/// Unity adds a required UILabel alongside this component.
/// </summary>
[RequireComponent(typeof(UILabel))]
public class XDataTypewritterLabelEffect : MonoBehaviour
{
    public float CharDelay = 0.05f;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
    void Start()
    {

    }
}
