/*
 * Holds a level label and an icon sprite for an unlock upgrade cell, and registers with the
 * CodeUpdateManager singleton on Awake.
 */
using UnityEngine;

public class XDataUnLockUpgradeItem : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    public UILabel Lv;
    public UISprite Icon;
}
