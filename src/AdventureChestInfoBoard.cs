/*
 * Shows the star chests of one adventure instance. SetInstanceID selects the instance, and
 * RefreshUI sets each chest's open or closed sprite, glow and star label, plus the star progress
 * bar, from the adventure data and instance configs. Awake registers the board as ActiveInstance
 * and copies serialized references once from an XDataAdventureChestInfoBoard; Start subscribes to
 * user data changes so the board refreshes while it is active. A chest is claimable when the
 * earned stars reach its threshold from GetInstanceStarChestOpenCounts and it has not been
 * withdrawn. For a claimable chest, OnChestButton and PopChestPanelIfFull show the auto-pop reward
 * frame; otherwise the reward frame is activated through GUIFrameMgr.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using System.Collections.Generic;
using System.Linq;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;

/// <summary>
/// Adventure chest info board.
/// </summary>
public class AdventureChestInfoBoard : MonoBehaviour
{
    /// <summary>
    /// Active chest info board.
    /// </summary>
    public static AdventureChestInfoBoard ActiveInstance { get; private set; }

    /// <summary>
    /// Frame ID passed to GUIFrameMgr.GetFrame and Active to open the reward frame.
    /// </summary>
    private const int AdventureChestFrameID = 55;

    public UILabel EarnedStarLabel;
    public UILabel TotalStarLabel;

    public GameObject[] GlowObjs;

    // Three chest sprites
    public static readonly string[] ClosedChestSpriteNames = {"icon_box_glod",  "icon_box_silver",  "icon_box_normal"};
    /// <summary>
    /// Indexed by chest position, so names at the same index belong to the same chest. RefreshUI
    /// indexes these arrays by reward index, so an instance's reward count must not exceed their
    /// length.
    /// </summary>
    public static readonly string[] OpenChestSpriteNames   = {"icon_box_glod2", "icon_box_silver2", "icon_box_normal2"};

    private DataSysUser userData;
    private int instanceID;

    // Cache related
    private XDataAdventureChestInfoBoard baseType;
    /// <summary>
    /// Authored width of the star progress bar, captured in CopyField. RefreshUI scales it by
    /// earned over total stars.
    /// </summary>
    private int progressBarFullWidth;
    private bool hasAssignField; // We don't want to re-copy the field value
  
    private void Start()
    {
        Logger.LogCyan("Adventure chest info board starts.");
        userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        // Only user data changes trigger a refresh here; OnDestroy removes the handler.
        userData.Change += OnDataChange;
    }
    
    private void OnDestroy()
    {
        if (userData != null)
        {
            userData.Change -= OnDataChange;
        }
        // Clears the static only when it still points to this board, so a board registered later
        // in Awake is kept.
        if (ActiveInstance == this)
        {
            ActiveInstance = null;
        }
    }
    
    private void OnDataChange(DataSysUser userData)
    {
        // Inactive boards skip the refresh; SetInstanceID refreshes again on the next selection.
        if (gameObject.activeInHierarchy)
        {
            RefreshUI();
        }
    }

    /// <summary>
    /// Sets the instance shown by this board and refreshes it.
    /// </summary>
    /// <param name="instanceID">Instance I.</param>
    public void SetInstanceID(int instanceID)
    {
        this.instanceID = instanceID;
        RefreshUI();
    }

    /// <summary>
    /// Checks chests in order up to the shorter of the reward list and the threshold list. The
    /// first claimable chest opens the auto-pop panel once, with chest index -1, and the loop
    /// stops.
    /// </summary>
    public void PopChestPanelIfFull()
    {
        DataSysAdventure adventureData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE) as DataSysAdventure;
        if (adventureData != null)
        {
            int earnedStarCount = adventureData == null ? 0 : adventureData.GetTotalLevelRank(instanceID);

            InstanceChestConfig instanceChestConf;
            if (App.Game.ConfigureMgr.InstanceChestConfMgr.ChestConfigDict.TryGetValue(instanceID, out instanceChestConf))
            {
                List<int> counts = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceStarChestOpenCounts(instanceID);
                
                for (int i = 0; i < Mathf.Min(instanceChestConf.Rewards.Count, counts.Count); i++)
                {
                    if (earnedStarCount >= counts[i] && !adventureData.IsStarChestWithdrawn(instanceID, i))
                    {
                        PopChestPanel(true);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Refresh the chest display
    /// </summary>
    private void RefreshUI()
    {
        Logger.LogYellow("Refresh chest state for instance ID: " + instanceID);
        
        DataSysAdventure adventureData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE) as DataSysAdventure;

        int earnedStarCount = adventureData == null ? 0 : adventureData.GetTotalLevelRank(instanceID);
        int totalStarCount  = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceTotalStarCount(instanceID);
        
        List<int> counts    = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceStarChestOpenCounts(instanceID);
        
        // Makes sure references are copied if RefreshUI runs before Awake.
        if(baseType == null)
        {
            CopyField();
        }
        // The instance must have a chest config: this dictionary indexer throws when the key is
        // missing, unlike the TryGetValue in PopChestPanelIfFull.
        InstanceChestConfig instanceChestConf = App.Game.ConfigureMgr.InstanceChestConfMgr.ChestConfigDict[instanceID];
        for (int i = 0; i < instanceChestConf.Rewards.Count; i++)
        {
            bool isWithdrawn = adventureData.IsStarChestWithdrawn(instanceID, i);
            // Withdrawn chests use the open sprite array. The glow marks chests that have reached
            // their threshold but have not been withdrawn.
            SetButtonSpriteName(baseType.ChestIcons[i], (isWithdrawn? OpenChestSpriteNames : ClosedChestSpriteNames)[i]);
            baseType.GlowObjs[i].SetActive(earnedStarCount >= counts[i] && !isWithdrawn);
            
            // The label is derived from the total using integer division, separately from the
            // counts list that drives the glow. For example, a total of 30 gives 10, 20 and 30,
            // and a total of 32 gives the same labels.
            baseType.StarCountLabels[i].text = (totalStarCount / 3 * (i + 1)).ToString();

            Logger.LogCyan("Chest #" + i + ": " + baseType.ChestIcons[i].spriteName);
        }

        // At zero stars the bar is hidden rather than drawn at width 0.
        if (earnedStarCount == 0)
        {
            baseType.StarProgressBar.gameObject.SetActive(false);
        }
        else
        {
            baseType.StarProgressBar.gameObject.SetActive(true);
            // Integer arithmetic, with the multiplication first. For example, a full width of 300
            // and 7 of 30 stars gives 300 * 7 / 30 = 70.
            baseType.StarProgressBar.width = progressBarFullWidth * earnedStarCount / totalStarCount;
        }

        EarnedStarLabel.text = earnedStarCount.ToString();
        TotalStarLabel.text = "/" + App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceTotalStarCount(instanceID);
    }

    /// <summary>
    /// Sets the sprite and every UIButton state sprite to the same name, so hovering or pressing
    /// does not switch back to the previous chest image.
    /// </summary>
    private void SetButtonSpriteName(UISprite sprite, string name)
    {
        UIButton button = sprite.GetComponent<UIButton>();

        sprite.spriteName = name;

        // Ugly code for the disgusting UIButton
        if (button != null)
        {
            button.pressedSprite = button.normalSprite = button.hoverSprite = button.disabledSprite = name;
        }
    }

    /// <summary>
    /// Raises the chest button event.
    /// </summary>
    public void OnChestButton()
    {
        // Finds the pressed chest by matching UIButton.current against the chest icons. If none
        // matches, it falls back to chest 0.
        int chestIndex = 0;
        for (int i = 0; i < baseType.ChestIcons.Length; i++)
        {
            if (baseType.ChestIcons[i].gameObject == UIButton.current.gameObject)
            {
                chestIndex = i;
                break;
            }
        }

        DataSysAdventure adventureData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE) as DataSysAdventure;
        int earnedStarCount = adventureData == null ? 0 : adventureData.GetTotalLevelRank(instanceID);
        List<int> counts = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceStarChestOpenCounts(instanceID);
        // A claimable chest switches to its open sprite at once and shows the auto-pop panel for
        // that chest. Any other chest opens the general reward frame.
        if (earnedStarCount >= counts[chestIndex] && !adventureData.IsStarChestWithdrawn(instanceID, chestIndex))
        {
            SetButtonSpriteName(baseType.ChestIcons[chestIndex], OpenChestSpriteNames[chestIndex]);
            AdventureAutoPopRewardFrame.Instance.ShowPanel(instanceID, chestIndex);
        }
        else
        { 
            AdventureRewardFrame chestFrame = App.Game.GUIFrameMgr.GetFrame(AdventureChestFrameID) as AdventureRewardFrame;
            chestFrame.InstanceID = instanceID;
            App.Game.GUIFrameMgr.Active(AdventureChestFrameID);
        }

        Logger.LogCyan("Chest button #" + chestIndex + " clicked.");
    }

    /// <summary>
    /// Raises the get chest panel event.
    /// </summary>
    private void OnClick()
    {
        PopChestPanel();
    }

    private void PopChestPanel(bool autoPop = false)
    {
        if(autoPop)
        {
            // Index -1 is passed in place of a specific chest index.
            AdventureAutoPopRewardFrame.Instance.ShowPanel(instanceID, -1);
        }
        else
        {
            AdventureRewardFrame chestFrame = App.Game.GUIFrameMgr.GetFrame(AdventureChestFrameID) as AdventureRewardFrame;
            // The instance ID is assigned before the frame is activated.
            chestFrame.InstanceID = instanceID;
            App.Game.GUIFrameMgr.Active(AdventureChestFrameID);
        }
    }

    private void Awake()
    {
        // The most recently awakened board becomes ActiveInstance.
        ActiveInstance = this;
        
        CopyField();
    }
    
    private void CopyField()
    {
        if(hasAssignField)
        {
            return;
        }
        
        baseType = GetComponent<XDataAdventureChestInfoBoard>();
        
        if(baseType != null)
        {
            enabled = baseType.enabled;
            EarnedStarLabel = baseType.EarnedStarLabel;
            TotalStarLabel = baseType.TotalStarLabel;
            GlowObjs = baseType.GlowObjs;
            // Read here, before any RefreshUI has resized the bar.
            progressBarFullWidth = baseType.StarProgressBar.width;
        }
        hasAssignField = true;
    }

    private enum ChestState
    {
        Inactive = 0,
        Active = 1,
        Empty = 2,
    }
}
