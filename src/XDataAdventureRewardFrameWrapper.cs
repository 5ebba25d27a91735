/*
 * Holds several Inspector-sized arrays of star labels, withdraw buttons, obtained markers, chest
 * icons, item groups, background groups and grids for a chest reward panel, plus one reward item
 * template. Awake registers with the CodeUpdateManager singleton.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class XDataAdventureRewardFrameWrapper : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    public UILabel StarCountLabel;
    public UILabel[] StarCountLevelLabels;
    public UIButton[] WithdrawButtons;
    public UnityEngine.GameObject[] GotLabelObjs;
    public UISprite[] ChestIcons;
    public UnityEngine.GameObject[] ItemGroups;
    public UnityEngine.GameObject[] BackgroundGroups;
    public XDataChestRewardItem RewardItem;
    public UIGrid[] Grid;
}
