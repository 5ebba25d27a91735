/*
 * Exposes one icon sprite and, on Awake, binds the host GameObject to CodeUpdateManager under its
 * class name.
 */
using UnityEngine;

public class XDataHeadItem : MonoBehaviour
{
    public UISprite Icon;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
