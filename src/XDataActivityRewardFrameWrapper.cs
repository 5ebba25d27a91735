/*
 * Holds references for an activity reward panel, including four selection objects, four indicator
 * objects, reward and sign-in grids with their item templates, and a long-keyed GameObject
 * dictionary. Awake registers the GameObject with the CodeUpdateManager singleton.
 */
using System.Collections.Generic;
using UnityEngine;

public class XDataActivityRewardFrameWrapper : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    public UnityEngine.GameObject Grid;
    public UnityEngine.GameObject RewardItem;
    public UILabel Title;
    public UnityEngine.GameObject Sel1;
    public UnityEngine.GameObject Sel2;
    public UnityEngine.GameObject Sel3;
    public UnityEngine.GameObject Sel4;
    public UnityEngine.GameObject IndicatorLogin;
    public UnityEngine.GameObject IndicatorNewLv;
    public UnityEngine.GameObject IndicatorSignIn;
    public UnityEngine.GameObject IndicatorVipSignIn;
    public UnityEngine.GameObject SignGrid;
    public UnityEngine.GameObject SignItem;
    public UnityEngine.GameObject RewardPanel;
    public UnityEngine.GameObject SignPanel;
    public UnityEngine.GameObject SignGroup;
    public UnityEngine.GameObject ActivityGroup;
    public UILabel SignCount;
    public UnityEngine.GameObject VipSignTab;
    /// <summary>
    /// Keys are long here, unlike the int keys in the activity frame's dictionaries. Unity does not
    /// serialize this dictionary, so each instance starts empty, and nothing in this class fills
    /// it.
    /// </summary>
    public Dictionary<long, UnityEngine.GameObject> Objs = new Dictionary<long, UnityEngine.GameObject>();
}
