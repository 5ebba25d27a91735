/*
 * Drives one difficulty button of an event adventure. SetConfig sets the title and icon from
 * arrays indexed by Difficulty, then shows the lock or unlock group by comparing the user's level
 * with MinUserLevel. A click repeats the level check, then checks the remaining plays and stamina.
 * Only when all three pass does it hand the config to EventAdventureLevelInfoFrame and open that
 * frame.
 */
using System;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using UnityEngine;

public class EventAdventureLevelBtn : MonoBehaviour
{
    public GameObject LockGroupObj;
    public GameObject UnlockGroupObj;
    public UISprite IconSprite;
    public UILabel TitleLabel;

    /// <summary>
    /// Set by SetConfig and read by both IsLockedByLevel and OnClick, so SetConfig must run before
    /// any click.
    /// </summary>
    private EventInstanceLevelConfig config;

    // 【难度1:简单】,【难度2:普通】,【难度3:困难】,【难度4:噩梦】,【难度5:地狱】, 【地狱深渊】
    private readonly string[] DiffTextIDs = new[]
    {
        "text_1059", "text_1060", 
        "text_1061", "text_1062", 
        "text_1063", "text_1064"
    };

    private readonly string[] SceneNames = new[]{"zc01", "zc02", "zc03", "zc04", "zc05", "zc06"};

    private readonly string[] IconSpriteNames = new[]
    {
        "icon_item_53","icon_item_52","icon_item_54","icon_item_51",
        "icon_item_55","icon_item_56"
    };

    //简单 普通 困难   噩梦 地狱 地狱深渊			
	private readonly string[] IconSpriteNamesByDifficulties = new[]{
		"icon_item_53",
	    "icon_item_55",
		"icon_item_52",
		"icon_item_54",
	    "icon_item_56",
	    "icon_item_51"
	};

    public void SetConfig(EventInstanceLevelConfig config)
    {
        this.config = config;

        // Difficulty is a zero-based index into six-entry arrays, so only 0 to 5 are valid.
        // Difficulty 2 picks text_1061 and icon_item_52.
        TitleLabel.text = MultilanguageMgr.GetMutiText(DiffTextIDs[config.Difficulty]);

        IconSprite.spriteName = IconSpriteNamesByDifficulties[config.Difficulty];

        SetLocked(IsLockedByLevel());
    }

    private bool IsLockedByLevel()
    {
        var dSUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        // Locked only while the user's level is strictly below MinUserLevel. An equal level
        // unlocks.
        return dSUser.ViewUser.level < config.MinUserLevel;
    }

    private void SetLocked(bool locked)
    {
        LockGroupObj.SetActive(locked);
        UnlockGroupObj.SetActive(!locked);
    }

    private void OnClick()
    {
        // 【英雄达到{0}级可挑战本关卡】
        if (IsLockedByLevel())
        {
            // The toast shows one above MinUserLevel, so MinUserLevel 9 appears as 10.
            UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_915"), config.MinUserLevel + 1), 0f);
            return;
        }

        var eventDS = (DataSysEventAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_EVENT_ADVENTURE);
        // Play counts are looked up by adventure type, not by difficulty, so buttons of one type
        // share them.
        DataSysEventAdventure.Data data = eventDS.GetData(config.EventInstanceConfig.Type);
        var dSUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);

        if (data.PlayCount >= data.MaxCount)
        {
            // (今日挑战次数已经用光)
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_208"), 0f);
            return;
        }
        // Stamina equal to the cost is enough.
        if (config.EventInstanceConfig.StaminaCost > dSUser.ViewUser.stamina)
        {
            GameResourceUtil.OnInsufficientStanima();
            return;
        }

        Logger.LogCyan("On Event Adventure #" + config.InstanceID + " Difficult #" + config.Difficulty + " Button Click.");

        var frame = (EventAdventureLevelInfoFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.EventAdventureLevelInfoFrame);
        // Config is set before Active, so the frame already holds it when it opens.
        frame.Config = config;
        App.Game.GUIFrameMgr.Active((int)GameFrameID.EventAdventureLevelInfoFrame);
    }

    private void ShowInsufficientMojo()
    {
        ShopFrame.Instance.DealInsufficientMojo();
    }

    private void Awake()
    {
        XDataEventAdventureLevelBtn xData = GetComponent<XDataEventAdventureLevelBtn>();
        if (xData != null)
        {
            enabled = xData.enabled;
            LockGroupObj = xData.LockGroupObj;
            UnlockGroupObj = xData.UnlockGroupObj;
            IconSprite = xData.IconSprite;
            TitleLabel = xData.TitleLabel;
        }
    }
}
