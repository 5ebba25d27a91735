/*
 * Holds an arrow sprite and name and description labels, and binds the GameObject to
 * CodeUpdateManager by class name on Awake.
 */
using UnityEngine;

public class XDataPlayerUpgradeUnlockItem : MonoBehaviour
{
    public UISprite GOArrow;
    public UILabel LabelName;
    public UILabel LabelDescription;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
