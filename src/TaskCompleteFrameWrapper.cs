/*
 * Fills a task-completion panel with the finished task's name and up to seven reward slots. Each
 * slot is an icon sprite plus a count label, and slots 3 to 7 also have a backing sprite, a soul
 * overlay, an ItemFrame and an ItemBackground. Awake first pulls every widget and atlas reference
 * from a sibling XDataTaskCompleteFrameWrapper when one is present. SetTaskCompleteDesc hides
 * every slot, reads the rewards for the current TaskListFrame category and fills slots in list
 * order, calling SetIconType to pick each icon's atlas and sprite from the reward's GlobalType.
 * The GetReward helpers scan a task's rewards for the count of one reward type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using view;
using LittleEmpire2;
public class TaskCompleteFrameWrapper : MonoBehaviour {

/// <summary>
/// Must carry a UILabel, because SetTaskCompleteDesc fetches one from it and writes the task's
/// localized name into it.
/// </summary>
public GameObject Desc;

/// <summary>
/// Slots 1 and 2 have only an icon and a count label; slots 3 to 7 also have a backing sprite and a
/// soul overlay that SetIconType toggles.
/// </summary>
public UISprite RewardIcon1;
public UILabel Reward1;
public UISprite RewardIcon2;
public UILabel Reward2;
public UISprite RewardIcon3;
public UILabel Reward3;
public UISprite Back3;
/// <summary>
/// Shared by the SetIconType calls for slots 1, 2 and 3, so the last of those calls in a refresh
/// decides whether it is shown.
/// </summary>
public UISprite IconSoul3;
public UISprite RewardIcon4;
public UILabel Reward4;
public UISprite Back4;
public UISprite IconSoul4;
public UISprite RewardIcon5;
public UILabel Reward5;
public UISprite Back5;
public UISprite IconSoul5;
public UISprite RewardIcon6;
public UILabel Reward6;
public UISprite Back6;
public UISprite IconSoul6;
public UISprite RewardIcon7;
public UILabel Reward7;
public UISprite Back7;
public UISprite IconSoul7;

//奖励道具atlas
public UIAtlas ArtifactAtlas;
/// <summary>
/// Serves equips, equip fragments, gems and gem fragments, while ArtifactAtlas serves artifacts,
/// artifact fragments and scrolls.
/// </summary>
public UIAtlas EquipAtlas;
public UIAtlas CommonAtlas;
/// <summary>
/// May be null: hero rewards then fall past the hero branch in SetIconType, while hero souls still
/// assign it.
/// </summary>
public UIAtlas HeadAtlas;

//奖励道具
public ItemFrame[] ItemFrames;
/// <summary>
/// Entries 0 to 4 of ItemFrames and ItemBackgrounds belong to reward slots 3 to 7. Each array needs
/// an entry for every reward past the second, up to five.
/// </summary>
public ItemBackground[] ItemBackgrounds;

void Start() {
}
/// <summary>
/// Category 1 looks the task up with GetTaskConf and converts its reward config. Category 2 takes
/// the name from GetDailyTaskConf, but its rewards come from
/// TaskCompleteFrame.Instance.DailyTaskRewards, so TaskId plays no part in them. Any other category
/// changes nothing.
/// </summary>
private void SetTaskCompleteDesc(int TaskId){
    if(TaskListFrame.Instance.Category == 1){
        config.PBTaskConf TaskCnf = App.Game.ConfigureMgr.GetTaskConf(TaskId);
        UILabel DescLabel = Desc.GetComponent<UILabel>();
        DescLabel.text = MultilanguageMgr.GetMutiText(TaskCnf.nameId);
        // Hides every slot first, so rewards left from a previously shown task do not stay visible
        // when this task has fewer.
        RewardIcon1.gameObject.SetActive(false);
        Reward1.gameObject.SetActive(false);
        RewardIcon2.gameObject.SetActive(false);
        Reward2.gameObject.SetActive(false);
        Back3.gameObject.SetActive(false);
        RewardIcon3.gameObject.SetActive(false);
        Reward3.gameObject.SetActive(false);
        Back4.gameObject.SetActive(false);
        RewardIcon4.gameObject.SetActive(false);
        Reward4.gameObject.SetActive(false);
        Back5.gameObject.SetActive(false);
        RewardIcon5.gameObject.SetActive(false);
        Reward5.gameObject.SetActive(false);
        Back6.gameObject.SetActive(false);
        RewardIcon6.gameObject.SetActive(false);
        Reward6.gameObject.SetActive(false);
        Back7.gameObject.SetActive(false);
        RewardIcon7.gameObject.SetActive(false);
        Reward7.gameObject.SetActive(false);
        // Index is the 1-based slot of the current reward and advances once per reward, whether or
        // not its slot is shown. Rewards past the seventh fill no slot. Example: rewards [Gold 0,
        // Mojo 50] leave slot 1 hidden and put 50 into slot 2, because the zero count is skipped
        // but still uses up slot 1.
        int Index = 1;
        List<PBViewReward> viewRewardList = App.Game.ConfigureMgr.ConvertToViewReward(TaskCnf.rewards);
        foreach(PBViewReward viewReward in viewRewardList){
            // Slots 1 and 2 stay hidden for a count of 0. Slots 3 to 7 below have no such check
            // and show even a zero count.
            if(Index == 1 &&  viewReward.count!=0){
                RewardIcon1.gameObject.SetActive(true);
                Reward1.gameObject.SetActive(true);
                SetIconType(ref RewardIcon1,ref IconSoul3,(GlobalType)viewReward.type,viewReward.level);
                Reward1.text = viewReward.count.ToString();
            }
            // Slot 2 passes IconSoul3 too, as slot 1 does.
            if(Index == 2 &&  viewReward.count!=0){
                RewardIcon2.gameObject.SetActive(true);
                Reward2.gameObject.SetActive(true);
                SetIconType(ref RewardIcon2,ref IconSoul3,(GlobalType)viewReward.type,viewReward.level);
                Reward2.text = viewReward.count.ToString();
            }
            
            // Slot N, from 3 to 7, restyles ItemFrames and ItemBackgrounds at index N minus 3 from
            // the reward's GlobalType. For example, the fifth reward sets ItemFrames[2] and
            // ItemBackgrounds[2].
            if(Index == 3){
                RewardIcon3.gameObject.SetActive(true);
                Reward3.gameObject.SetActive(true);
				Back3.gameObject.SetActive(true);
				SetIconType(ref RewardIcon3,ref IconSoul3,(GlobalType)viewReward.type,viewReward.level);
                ItemFrames[0].SetItemType((GlobalType)viewReward.type, false);
                ItemBackgrounds[0].SetItemType((GlobalType)viewReward.type, false);
                Reward3.text = viewReward.count.ToString();
            }else if(Index == 4){
                RewardIcon4.gameObject.SetActive(true);   
                Reward4.gameObject.SetActive(true);  
				Back4.gameObject.SetActive(true);;
				SetIconType(ref RewardIcon4,ref IconSoul4,(GlobalType)viewReward.type,viewReward.level);
                ItemFrames[1].SetItemType((GlobalType)viewReward.type, false);
                ItemBackgrounds[1].SetItemType((GlobalType)viewReward.type, false);
                Reward4.text = viewReward.count.ToString();
            }else if(Index == 5){
                RewardIcon5.gameObject.SetActive(true);      
                Reward5.gameObject.SetActive(true);      
				Back5.gameObject.SetActive(true);
				SetIconType(ref RewardIcon5,ref IconSoul5,(GlobalType)viewReward.type,viewReward.level);
                ItemFrames[2].SetItemType((GlobalType)viewReward.type, false);        
                ItemBackgrounds[2].SetItemType((GlobalType)viewReward.type, false);   
                Reward5.text = viewReward.count.ToString();
            }else if(Index == 6){
                RewardIcon6.gameObject.SetActive(true);      
                Reward6.gameObject.SetActive(true); 
				Back6.gameObject.SetActive(true);
				SetIconType(ref RewardIcon6,ref IconSoul6,(GlobalType)viewReward.type,viewReward.level);
                ItemFrames[3].SetItemType((GlobalType)viewReward.type, false);
                ItemBackgrounds[3].SetItemType((GlobalType)viewReward.type, false);                           
                Reward6.text = viewReward.count.ToString();
            }else if(Index == 7){
                RewardIcon7.gameObject.SetActive(true);      
                Reward7.gameObject.SetActive(true);  
				Back7.gameObject.SetActive(true);
				SetIconType(ref RewardIcon7,ref IconSoul7,(GlobalType)viewReward.type,viewReward.level);
                ItemFrames[4].SetItemType((GlobalType)viewReward.type, false);
                ItemBackgrounds[4].SetItemType((GlobalType)viewReward.type, false);                         
                Reward7.text =  viewReward.count.ToString();
            }
            Index+=1;
        }
    }
    // Tested independently of the block above; only one of the two can match a given Category
    // value.
    if(TaskListFrame.Instance.Category == 2){
        config.PBDailyTaskConf TaskCnf = App.Game.ConfigureMgr.GetDailyTaskConf(TaskId);
        UILabel DescLabel = Desc.GetComponent<UILabel>();
        DescLabel.text = MultilanguageMgr.GetMutiText(TaskCnf.nameId);
        RewardIcon1.gameObject.SetActive(false);
        Reward1.gameObject.SetActive(false);
        RewardIcon2.gameObject.SetActive(false);
        Reward2.gameObject.SetActive(false);
        Back3.gameObject.SetActive(false);
        RewardIcon3.gameObject.SetActive(false);
        Reward3.gameObject.SetActive(false);
        Back4.gameObject.SetActive(false);
        RewardIcon4.gameObject.SetActive(false);
        Reward4.gameObject.SetActive(false);
        Back5.gameObject.SetActive(false);
        RewardIcon5.gameObject.SetActive(false);
        Reward5.gameObject.SetActive(false);
        Back6.gameObject.SetActive(false);
        RewardIcon6.gameObject.SetActive(false);
        Reward6.gameObject.SetActive(false);
        Back7.gameObject.SetActive(false);
        RewardIcon7.gameObject.SetActive(false);
        Reward7.gameObject.SetActive(false);
        int Index = 1;
        // Rewards come from TaskCompleteFrame's stored list rather than from TaskCnf, so that list
        // must be filled before this runs. The slot logic below matches category 1 line for line.
        List<PBViewReward> viewRewardList = TaskCompleteFrame.Instance.DailyTaskRewards;
        foreach(PBViewReward viewReward in viewRewardList){
            if(Index == 1 &&  viewReward.count!=0){
                RewardIcon1.gameObject.SetActive(true);
                Reward1.gameObject.SetActive(true);
                SetIconType(ref RewardIcon1,ref IconSoul3,(GlobalType)viewReward.type,viewReward.level);
                Reward1.text = viewReward.count.ToString();
            }
            if(Index == 2 &&  viewReward.count!=0){
                RewardIcon2.gameObject.SetActive(true);
                Reward2.gameObject.SetActive(true);
                SetIconType(ref RewardIcon2,ref IconSoul3,(GlobalType)viewReward.type,viewReward.level);
                Reward2.text = viewReward.count.ToString();
            }
            
            if(Index == 3){
                RewardIcon3.gameObject.SetActive(true);
                Reward3.gameObject.SetActive(true);
				Back3.gameObject.SetActive(true);
				SetIconType(ref RewardIcon3,ref IconSoul3,(GlobalType)viewReward.type,viewReward.level);
                ItemFrames[0].SetItemType((GlobalType)viewReward.type, false);
                ItemBackgrounds[0].SetItemType((GlobalType)viewReward.type, false);
                Reward3.text = viewReward.count.ToString();
            }else if(Index == 4){
                RewardIcon4.gameObject.SetActive(true);   
                Reward4.gameObject.SetActive(true);  
				Back4.gameObject.SetActive(true);;
				SetIconType(ref RewardIcon4,ref IconSoul4,(GlobalType)viewReward.type,viewReward.level);
                ItemFrames[1].SetItemType((GlobalType)viewReward.type, false);
                ItemBackgrounds[1].SetItemType((GlobalType)viewReward.type, false);
                Reward4.text = viewReward.count.ToString();
            }else if(Index == 5){
                RewardIcon5.gameObject.SetActive(true);      
                Reward5.gameObject.SetActive(true);      
				Back5.gameObject.SetActive(true);
				SetIconType(ref RewardIcon5,ref IconSoul5,(GlobalType)viewReward.type,viewReward.level);
                ItemFrames[2].SetItemType((GlobalType)viewReward.type, false);        
                ItemBackgrounds[2].SetItemType((GlobalType)viewReward.type, false);   
                Reward5.text = viewReward.count.ToString();
            }else if(Index == 6){
                RewardIcon6.gameObject.SetActive(true);      
                Reward6.gameObject.SetActive(true); 
				Back6.gameObject.SetActive(true);
				SetIconType(ref RewardIcon6,ref IconSoul6,(GlobalType)viewReward.type,viewReward.level);
                ItemFrames[3].SetItemType((GlobalType)viewReward.type, false);
                ItemBackgrounds[3].SetItemType((GlobalType)viewReward.type, false);                           
                Reward6.text = viewReward.count.ToString();
            }else if(Index == 7){
                RewardIcon7.gameObject.SetActive(true);      
                Reward7.gameObject.SetActive(true);  
				Back7.gameObject.SetActive(true);
				SetIconType(ref RewardIcon7,ref IconSoul7,(GlobalType)viewReward.type,viewReward.level);
                ItemFrames[4].SetItemType((GlobalType)viewReward.type, false);
                ItemBackgrounds[4].SetItemType((GlobalType)viewReward.type, false);                         
                Reward7.text =  viewReward.count.ToString();
            }
            Index+=1;
        }
    }
}
/// <summary>
/// Tests the type families in the order written and uses the first that matches. A missing config
/// only logs, leaving the sprite's current atlas and name in place, so the slot keeps its previous
/// icon. SoulIcon is hidden first and shown again only for a hero soul whose hero config resolves.
/// </summary>
public void SetIconType(ref UISprite iconSprite, ref UISprite SoulIcon, GlobalType type, int level = 0)
{
    // Both sprites are passed by ref, so a null iconSprite can be swapped for this object's own
    // UISprite and the caller's field receives it. SoulIcon has no such fallback and must not be
    // null.
    if (iconSprite == null)
    {
        iconSprite = GetComponent<UISprite>();
    }
    SoulIcon.gameObject.SetActive(false);

    if (type.IsArtifact())
    {
        var conf = LittleEmpire2.App.Game.ConfigureMgr.GetArtifactConf((int)type);
        if (conf != null)
        {
            iconSprite.atlas = ArtifactAtlas;
            iconSprite.spriteName = conf.icon;
        }
        else
        {
            Logger.LogWarning("[ItemIcon] Failed to load config of artifact type: " + (int)type);
        }
    }
    else if (type.IsEquip())
    {
        var conf = App.Game.ConfigureMgr.GetEquipConf((int)type);
        if (conf != null)
        {
            iconSprite.atlas = EquipAtlas;
            iconSprite.spriteName = conf.icon;
        }
        else
        {
            Logger.LogWarning("[ItemIcon] Failed to load config of equip type: " + (int)type);
        }
    }
    else if (type.IsEquipFragment())
    {
        var conf = App.Game.ConfigureMgr.GetEquipFragmentConf((int)type);
        // An equip fragment shows the icon of the equip it belongs to: the fragment config's
        // equipGid is looked up as an equip config and that icon is used.
        var equipConf = conf != null ? App.Game.ConfigureMgr.GetEquipConf(conf.equipGid) : null;
        if (conf != null)
        {
            iconSprite.atlas = EquipAtlas;
            iconSprite.spriteName = equipConf.icon;
        }
        else
        {
            Logger.LogWarning("[ItemIcon] Failed to load config of equip type: " + (int)type);
        }
    }
    else if (type.IsItem())
    {
        var conf = App.Game.ConfigureMgr.GetItemConf((int)type);
        if (conf != null)
        {
            iconSprite.atlas = CommonAtlas;
            iconSprite.spriteName = conf.icon;
        }
        else
        {
            Logger.LogWarning("[ItemIcon] Failed to load config of item type: " + (int)type);
        }
    }
    else if (type.IsGem())
    {
        var conf = App.Game.ConfigureMgr.GetGemConf((int)type);
        if (conf != null)
        {
            iconSprite.atlas = EquipAtlas;
            iconSprite.spriteName = conf.icon;
        }
        else
        {
            Logger.LogWarning("[ItemIcon] Failed to load config of gem type: " + (int)type);
        }
    }
    else if (type.IsGemFragment())
    {
        var conf = App.Game.ConfigureMgr.GetGemFragmentConf((int)type);
        // Gem fragments resolve through gemGid in the same way. This branch tests the resolved gem
        // config, so a failure in either lookup logs the warning.
        var GemConf = conf != null ? App.Game.ConfigureMgr.GetGemConf(conf.gemGid) : null;
        if (GemConf != null)
        {
            iconSprite.atlas = EquipAtlas;
            iconSprite.spriteName = GemConf.icon;
        }
        else
        {
            Logger.LogWarning("[ItemIcon] Failed to load config of gem type: " + (int)type);
        }
    }
    else if (type.IsArtifactFragment())
    {
        var conf = App.Game.ConfigureMgr.GetArtifactFragmentConf((int)type);
        if (conf != null)
        {
            iconSprite.atlas = ArtifactAtlas;
            iconSprite.spriteName = conf.icon;
        }
        else
        {
            Logger.LogWarning("[ItemIcon] Failed to load config of artifact fragment type: " + (int)type);
        }
    }
    else if (type.IsScroll())
    {
        var conf = App.Game.ConfigureMgr.GetScrollConf((int)type);
        if (conf != null)
        {
            iconSprite.atlas = ArtifactAtlas;
            iconSprite.spriteName = conf.icon;
        }
        else
        {
            Logger.LogWarning("[ItemIcon] Failed to load config of artifact fragment type: " + (int)type);
        }
    }
    else if (type.IsHero() && HeadAtlas != null)
    {
        // The atlas is set before the config lookup, so an unknown hero still switches to
        // HeadAtlas but keeps the old sprite name.
        iconSprite.atlas = HeadAtlas;

        var conf = App.Game.ConfigureMgr.GetWarriorConf((int)type);
        if (conf != null)
        {
            iconSprite.spriteName = conf.icon;
        }
        else
        {
            Logger.Log("Unknown hero type GID: " + (int)type);
        }
    }
    else if (type.IsHeroSoul())
    {
        var SoulConf = App.Game.ConfigureMgr.GetSoulConf((int)type);
        if (SoulConf != null)
        {
            // A soul shows the head icon of the hero named by recruitHeroId, plus the soul
            // overlay.
            var HeroConf = App.Game.ConfigureMgr.GetWarriorConf(SoulConf.recruitHeroId);
            if (HeroConf != null)
            {
                iconSprite.atlas = HeadAtlas;
                iconSprite.spriteName = HeroConf.icon;
                SoulIcon.gameObject.SetActive(true);
            }
            else
            {
                Logger.Log("Hero of soul config not found: " + (SoulConf.recruitHeroId));
            }
        }
        else
        {
            Logger.Log("Soul conf not found: " + (int)type);
        }
    }
    else if (type.IsPlayerProp())
    {
        // Player properties map to fixed sprite names in CommonAtlas, and Mojo and BindMojo share
        // one icon. An unmatched property is still switched to CommonAtlas but keeps its old
        // sprite name.
        iconSprite.atlas = CommonAtlas;
        if (type == GlobalType.Gold)
        {
            iconSprite.spriteName = "icon_gold";
        }
        else if (type == GlobalType.Mojo || type == GlobalType.BindMojo)
        {
            iconSprite.spriteName = "icon_mojo";
        }
        else if (type == GlobalType.Stamina)
        {
            iconSprite.spriteName = "icon_tili";
        }
        else
        {
            Logger.Log("Unknown player-prop type GID: " + (int)type);
        }
    }
    else
    {
        Logger.Log("Unknown type GID: " + (int)type);
    }

}
    //设置领取图标问题
    private string GetRewardIcon(int Type){
        // Every path returns string.Empty, whatever Type is.
        string IconName = string.Empty;
        if(Type == (int)GlobalType.Mojo){
            IconName = String.Empty;
        }else if(Type == (int)GlobalType.HeroXP){
            IconName = String.Empty;
        }
        return IconName;
    }
    /// <summary>
    /// Returns the count of the first Gold entry in task Id's converted rewards, or 0 when none is
    /// present. For rewards [Mojo 20, Gold 100, Gold 30] it returns 100.
    /// </summary>
    private int GetRewardGold(int Id){
        config.PBTaskConf TaskCnf = App.Game.ConfigureMgr.GetTaskConf(Id);
        int Count = 0;
        List<PBViewReward> viewRewardList = App.Game.ConfigureMgr.ConvertToViewReward(TaskCnf.rewards);
        foreach(PBViewReward viewReward in viewRewardList){
            if(viewReward.type == (int)GlobalType.Gold){
                Count = viewReward.count;
                break;
            }
        }
        return Count;
    }
    /// <summary>
    /// Same scan for Mojo; BindMojo entries are not counted.
    /// </summary>
    private int GetRewardMojo(int Id){
        config.PBTaskConf TaskCnf = App.Game.ConfigureMgr.GetTaskConf(Id);
        int Count = 0;
        List<PBViewReward> viewRewardList = App.Game.ConfigureMgr.ConvertToViewReward(TaskCnf.rewards);
        foreach(PBViewReward viewReward in viewRewardList){
            if(viewReward.type == (int)GlobalType.Mojo){
                Count = viewReward.count;
                break;
            }
        }
        return Count;
    }
    /// <summary>
    /// Same scan for PlayerXP.
    /// </summary>
    private int GetRewardXp(int Id){        
        config.PBTaskConf TaskCnf = App.Game.ConfigureMgr.GetTaskConf(Id);
        int Count = 0;
        List<PBViewReward> viewRewardList = App.Game.ConfigureMgr.ConvertToViewReward(TaskCnf.rewards);
        foreach(PBViewReward viewReward in viewRewardList){
            if(viewReward.type == (int)GlobalType.PlayerXP){
                Count = viewReward.count;
                break;
            }
        }
        return Count;
    }
    
void Update () {
    
}
/// <summary>
/// When a sibling XDataTaskCompleteFrameWrapper exists, its references replace every serialized
/// field here and its enabled flag becomes this component's own. Without one, the fields keep their
/// inspector values.
/// </summary>
void Awake() {
    XDataTaskCompleteFrameWrapper Data = GetComponent<XDataTaskCompleteFrameWrapper>();
    if (Data != null)
    {
        enabled = Data.enabled;
        Desc = Data.Desc;
        RewardIcon1 = Data.RewardIcon1;
        Reward1 = Data.Reward1;
        RewardIcon2 = Data.RewardIcon2;
        Reward2 = Data.Reward2;
        RewardIcon3 = Data.RewardIcon3;
        Reward3 = Data.Reward3;
        Back3 = Data.Back3;
        IconSoul3 = Data.IconSoul3;
        RewardIcon4 = Data.RewardIcon4;
        Reward4 = Data.Reward4;
        Back4 = Data.Back4;
        IconSoul4 = Data.IconSoul4;
        RewardIcon5 = Data.RewardIcon5;
        Reward5 = Data.Reward5;
        Back5 = Data.Back5;
        IconSoul5 = Data.IconSoul5;
        RewardIcon6 = Data.RewardIcon6;
        Reward6 = Data.Reward6;
        Back6 = Data.Back6;
        IconSoul6 = Data.IconSoul6;
        RewardIcon7 = Data.RewardIcon7;
        Reward7 = Data.Reward7;
        Back7 = Data.Back7;
        IconSoul7 = Data.IconSoul7;
        ArtifactAtlas = Data.ArtifactAtlas;
        EquipAtlas = Data.EquipAtlas;
        CommonAtlas = Data.CommonAtlas;
        HeadAtlas = Data.HeadAtlas;
        // Rebuilds ItemFrames at the length of the data's array. For each entry it reuses an
        // ItemFrame already on that entry's GameObject or adds a new one; null entries stay null.
        ItemFrames = new ItemFrame[Data.ItemFrames.Length];
        for (int i = 0; i < Data.ItemFrames.Length; i++)
        {
            if (Data.ItemFrames[i] != null)
            {
                ItemFrames[i] = Data.ItemFrames[i].gameObject.GetComponent<ItemFrame>();
                if (ItemFrames[i] == null)
                {
                    ItemFrames[i] = Data.ItemFrames[i].gameObject.AddComponent<ItemFrame>();
                }
            }
        }
        // Same rule for ItemBackgrounds.
        ItemBackgrounds = new ItemBackground[Data.ItemBackgrounds.Length];
        for (int i = 0; i < Data.ItemBackgrounds.Length; i++)
        {
            if (Data.ItemBackgrounds[i] != null)
            {
                ItemBackgrounds[i] = Data.ItemBackgrounds[i].gameObject.GetComponent<ItemBackground>();
                if (ItemBackgrounds[i] == null)
                {
                    ItemBackgrounds[i] = Data.ItemBackgrounds[i].gameObject.AddComponent<ItemBackground>();
                }
            }
        }

    }
}
}
