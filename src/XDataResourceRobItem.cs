/*
 * Holds name, alliance, level and battle-power labels and a head icon sprite, and on Awake binds
 * the GameObject to CodeUpdateManager under its runtime class name.
 */
using UnityEngine;

public class XDataResourceRobItem : MonoBehaviour
{
    public UILabel Name;
    public UILabel AllianceName;
    public UILabel Lv;
    public UILabel BattlePower;
    public UISprite HeadIcon;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
