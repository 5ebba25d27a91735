/*
 * Holds level, name and value labels and an icon sprite, and binds this GameObject to
 * CodeUpdateManager by class name on Awake.
 */
using UnityEngine;

public class XDataMasterAttrItem : MonoBehaviour
{
    public UILabel LvName;
    public UILabel Lv;
    public UILabel Name;
    public UILabel Val;
    public UISprite Icon;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
