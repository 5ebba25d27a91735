/*
 * Displays one adventure level entry and opens its map when the fight button is pressed. SetData
 * stores the level config, a difficulty bit flag and a background style, then RefreshUI fills the
 * title and labels, picks the boss sprites by instance type, and shows the fight button or the
 * "unopened" label. That choice depends on the user's level and on the adventure data system's
 * lock state. Awake runs before SetData and copies the widget references from an
 * XDataAdventureListItem on the same object when one is present.
 */
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using InstanceType = config.PBInstanceItemConf.PBInstanceType;

/// <summary>
/// View class of AdventureListItem
/// </summary>
public class AdventureListItem : MonoBehaviour
{
    private const int AllDifficultFlag = 7;
    public UILabel TitleLabel;
    public UILabel OpenLevelLabel;
    public UILabel DifficultLabel;
    public UISprite BossIcon;
    public UISprite BossFrame;
    public UISprite BossBg;
    public UIButton GoFightButton;
    public GameObject LockGroupObj;
    public GameObject UnopenLabelObj;
    public GameObject[] BackgroundObjs;
    private InstanceLevelConfig config;
    private int difficultFlag;
    /// <summary>
    /// Stores the background type: 0 or 1
    /// </summary>
    private int backgroundStyle;

    /// <summary>
    /// Backing field for DifficultStrings, shared by every instance of the class.
    /// </summary>
    private static string[] difficultStrings;

    private static string[] DifficultStrings
    {
        get
        {
            // The table is built on the first read and then kept, so the localized texts are
            // fetched only once and later reads return the same array.
            if (difficultStrings == null)
            {
                difficultStrings = new string[]
                    {
                        string.Empty,
                        MultilanguageMgr.GetMutiText("text_470"),
                        MultilanguageMgr.GetMutiText("text_471"),
                        MultilanguageMgr.GetMutiText("text_472"),
                        MultilanguageMgr.GetMutiText("text_898"),
                        string.Empty,
                        MultilanguageMgr.GetMutiText("text_899"),
                        MultilanguageMgr.GetMutiText("text_900"),
                    };
            }

            return difficultStrings;
        }
    }

    private static List<int> GenerateDifficultList(int difficultFlag)
    {
        var list = new List<int>();
        int i = 0;
        // Turns a bit flag into the positions of its set bits, lowest first; for example 5 (binary
        // 101) gives [0, 2], and 0 or a negative flag gives an empty list.
        while (difficultFlag > 0)
        {
            if ((difficultFlag & 1) != 0)
                list.Add(i);
            difficultFlag >>= 1;
            ++i;
        }

        return list;
    }

    /// <summary>
    /// Refreshs the UI
    /// </summary>
    private void RefreshUI()
    {
        var index = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceIndex (config.InstanceID);

        TitleLabel.text = config.IsNormalLevel ?
            App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceName(config.InstanceID) :
                App.Game.ConfigureMgr.InstanceConfMgr.GetEliteInstanceName(config.InstanceID);
        OpenLevelLabel.text = (config.MinUserLevel+1).ToString();

        DifficultLabel.text = string.Format (MultilanguageMgr.GetMutiText("text_973"), config.Index);

        // backgroundStyle must be 0 or 1: style 1 activates BackgroundObjs[1] and hides
        // BackgroundObjs[0], and any other value indexes outside the two-element pairing.
        BackgroundObjs[backgroundStyle].SetActive(true);
        BackgroundObjs[1 - backgroundStyle].SetActive(false);

        var user = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        var adventure = (DataSysAdventure)App.Game.DataSysMgr.GetDataSys (DataSysID.DS_ADVENTURE);

        // The lock state is only checked once the user meets MinUserLevel. The fight button
        // appears only when the user meets the level and the level is unlocked. In every other
        // case the unopened label shows instead, and the lock group stays hidden either way.
        var notLvEnough = user.ViewUser.level < config.MinUserLevel;
        var locked = (!notLvEnough) && adventure.IsLevelLocked(config.LevelID);
        GoFightButton.gameObject.SetActive (!notLvEnough && !locked);
        LockGroupObj.SetActive (false);
        UnopenLabelObj.SetActive (locked || notLvEnough);

        BossIcon.spriteName = config.MonsterIcon;
        // Normal levels get the green frame and heroic levels the blue one, while any other
        // instance type falls through to purple; the background sprite below follows the same
        // three-way choice.
        BossFrame.spriteName = config.Type == InstanceType.NormalLevel ? "panel_green" :
            config.Type == InstanceType.HeroicLevel ? "panel_blue" : "panel_purple";

        BossBg.spriteName = config.Type == InstanceType.NormalLevel ? "icon_lvdi" :
            config.Type == InstanceType.HeroicLevel ? "icon_landi" : "icon_zidi";
    }

    /// <summary>
    /// Must be called after Awake has wired the widget references, since RefreshUI writes to them
    /// straight away and reads from the config passed here.
    /// </summary>
    public void SetData(InstanceLevelConfig config, int difficultFlag, int backgroundStyle)
    {
        this.config = config;
        this.difficultFlag = difficultFlag;
        this.backgroundStyle = backgroundStyle;

        RefreshUI();
    }

    #region Component Events
    public void OnGoButton()
    {
        // Relies on SetData having stored a config, since it reads config.LevelID.
        AdventureMapFrame.Show (config.LevelID, true);
    }
    #endregion

    /// <summary>
    /// When no XDataAdventureListItem is attached, the fields keep whatever the inspector assigned.
    /// </summary>
    private void Awake()
    {
        var baseType = GetComponent<XDataAdventureListItem>();
        if (baseType != null)
        {
            enabled = baseType.enabled;
            TitleLabel = baseType.TitleLabel;
            OpenLevelLabel = baseType.OpenLevelLabel;
            DifficultLabel = baseType.DifficultLabel;
            BossIcon = baseType.BossIcon;
            BossFrame = baseType.BossFrame;
            BossBg = baseType.BossBg;
            GoFightButton = baseType.GoFightButton;
            LockGroupObj = baseType.LockGroupObj;
            UnopenLabelObj = baseType.UnopenLabelObj;
            BackgroundObjs = baseType.BackgroundObjs;
        }
    }
}
