/*
 * Shows one battle-report mail. SetReportItem stores a ReportItem, and RefreshUI fills the names,
 * avatars, levels, power ranks, hero slots, rewards, win/loss markers and the favorite and revenge
 * buttons from it. Awake copies every widget reference from a sibling
 * XDataBattleReportFrameWrapper. Start subscribes to the revenge data system, so the revenge
 * button is re-checked whenever that data changes. The button handlers all read the stored report:
 * removal and favoriting go through HttpMailSender and then signal MailController, while playback
 * fills static fields on BattleResultFrame, BattleMainFrame and Battle3DState before flying to the
 * replay.
 */
using UnityEngine;

using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.Controller;
using LittleEmpire2.GameLogic.HttpMsgSender;

using config;
using view;
using rpc;
using LittleEmpire2;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Storage.Data;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
using LittleEmpire2.UnityEx;
using System.Collections.Generic;

public class BattleReportFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// Item that GoFight offers to buy or use when the player's stamina is below the PvP cost; the
    /// same ID is used for the config, shop price, inventory count, purchase and use calls.
    /// </summary>
    private const int ArenaTicketItemID = 50000004;

    /// <summary>
    /// Hero slots on each side, filled by RefreshHeroList; Awake rebuilds both arrays from the
    /// sibling XData component, adding a LotteryItem where a slot object lacks one.
    /// </summary>
    public LotteryItem[] HeroesOnLeft;
    public LotteryItem[] HeroesOnRight;
    
    public UILabel NameLeft;
    public UILabel NameRight;
    public UILabel LevelLeft;
    public UILabel LevelRight;
    public UILabel PowerRankLeft;
    public UILabel PowerRankRight;
    public UILabel GoldLabel;
    public UILabel XPLabel;
    public UILabel ScoreLabel;
    public UILabel MessageLabel;

    public UISprite ResultIconLeft;
    public UISprite ResultIconRight;
    public UISprite AvatarIconLeft;
    public UISprite AvatarIconRight;

    public GameObject ScorePairObj;     // 竞技场积分的
    public Transform ResultLeftTrans;
    public Transform ResultRightTrans;

    public UISprite FavoriteIcon;
    public UISprite RevengeIcon;
    
    public XDataBattleReportFrameWrapper baseType;


    /// <summary>
    /// The report being shown. SetReportItem must set it before RefreshUI, RefreshRevegeBtn or any
    /// button handler runs, since they all dereference it.
    /// </summary>
    private ReportItem item;


    /// <summary>
    /// Kept only so OnDestroy can unsubscribe from the same instance Start subscribed to;
    /// RefreshRevegeBtn looks the data system up again on its own.
    /// </summary>
    private DataSysRevenge revengeDataForNotification;


    /// <summary>
    /// Runs after Awake, so the widgets are already wired when the first revenge Change can arrive.
    /// </summary>
    void Start()
    {
        revengeDataForNotification = (DataSysRevenge)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_REVENGE);        
        revengeDataForNotification.Change += OnDataChange;
    }


    void OnDestroy()
    {
        // Guards the case where the component is destroyed without Start having run, leaving the
        // field unset.
        if (revengeDataForNotification != null)
        {
            revengeDataForNotification.Change -= OnDataChange;  
        }
    }


    /// <summary>
    /// Only the revenge button depends on revenge data, so a change re-evaluates just that button
    /// rather than the whole panel.
    /// </summary>
    private void OnDataChange(DataSysRevenge revengeData)
    {
        RefreshRevegeBtn();
    }


    /// <summary>
    /// Single entry point for showing a report; every call redraws the full panel from the new
    /// item.
    /// </summary>
    public void SetReportItem(ReportItem item)
    {
        this.item = item;
        RefreshUI();
    }
    
    
    // 获取英雄使用头像所需 icon 图集 sprite 名
    private string GetAvatarSpriteName(int avatarID)
    {
        // A hero ID takes its icon from the warrior config; any other ID resolves through the
        // avatar icon table, so both kinds can be used as profile pictures.
        string spriteName;
        if (((GlobalType)avatarID).IsHero())
        {
            PBWarriorItemConf wic = App.Game.ConfigureMgr.GetWarriorConf(avatarID);
            spriteName = wic.icon;
        }
        else
        {
            spriteName = App.Game.ConfigureMgr.GetAvatarIconName(avatarID);
        }
        return spriteName;
    }


    private void RefreshUI()
    {
        #region 红方 蓝方信息

        // For these defence-side and chicken-run or cage-loss mails, the stored LeftArmyData is
        // drawn in the right slots and RightArmyData in the left slots, and the power ranks swap
        // the same way. The name labels below are not swapped.
        if (item.Type == MailType.DefenceReport
            || item.Type == MailType.GrabLostReport
            || item.Type == MailType.ChickenRunWin
            || item.Type == MailType.ChickenRunWinWithFriend
            || item.Type == MailType.ChickenRunLose
            || item.Type == MailType.CageReleaseLose
            || item.Type == MailType.CageLoseReport)
        {
            // When the replay defender index is 1 and a second right army exists, the second
            // fight's army and ranks replace the first ones on the left side. DefenceReport and
            // GrabLostReport are excluded and always use the first set.
            bool otherRevengeFragment =
                (item.Type == MailType.ChickenRunWin
                || item.Type == MailType.ChickenRunWinWithFriend
                || item.Type == MailType.ChickenRunLose
                || item.Type == MailType.CageReleaseLose
                || item.Type == MailType.CageLoseReport) && item.PlaybackDefencerIndex == 1 && item.RightArmyData2 != null;

            RefreshHeroList(item.LeftArmyData, HeroesOnRight);
            RefreshHeroList(otherRevengeFragment ? item.RightArmyData2 : item.RightArmyData, HeroesOnLeft);


            PowerRankLeft.text = (otherRevengeFragment ? item.OppoPowerRank2 : item.OppoPowerRank).ToString();
            PowerRankRight.text = (otherRevengeFragment ? item.SelfPowerRank2 : item.SelfPowerRank).ToString();
        }
        else
        {
            // The same second-fight rule for the player's side. Here only CageWinReport applies,
            // because the outer if already catches CageLoseReport.
            bool selfRevengeFragment = (item.Type == MailType.CageWinReport) && item.PlaybackDefencerIndex == 1 && item.LeftArmyData2 != null;

            RefreshHeroList(selfRevengeFragment ? item.LeftArmyData2 : item.LeftArmyData, HeroesOnLeft);
            RefreshHeroList(item.RightArmyData, HeroesOnRight);
            PowerRankLeft.text = (selfRevengeFragment ? item.SelfPowerRank2 : item.SelfPowerRank).ToString();
            PowerRankRight.text = item.OppoPowerRank.ToString();
        }


        // The score pair is hidden only for grab win and grab lost mails; every other type shows
        // it.
        ScorePairObj.SetActive(item.Type != MailType.GrabWinReport
                               && item.Type != MailType.GrabLostReport);


        NameLeft.text = item.SelfUserName;
        NameRight.text = item.OppoUserName;

        // refresh头像
        AvatarIconLeft.spriteName = GetAvatarSpriteName(item.SelfIconID);
        AvatarIconRight.spriteName = GetAvatarSpriteName(item.OppoIconID);



        // The stored level is shown plus one. For example, a stored SelfUserLevel of 9 appears as
        // the localized level prefix followed by 10.
        LevelLeft.text = MultilanguageMgr.GetMutiText("extra_level") + (item.SelfUserLevel + 1);
        LevelRight.text = MultilanguageMgr.GetMutiText("extra_level") + (item.OppoUserLevel + 1);
        #endregion


        #region 底部 获得的奖费
        // A chicken-run loss swaps the reward group for a loss group. That group shows mojo and
        // bound mojo summed into one figure, and the EXItem count in the score slot.
        if (item.Type == MailType.ChickenRunLose)
        {
            baseType.LostItemGroup.SetActive(true);
            baseType.GainRewardGroup.SetActive(false);
            
            baseType.MojoLabel.text = ((TryGetRewardCount(GlobalType.Mojo) + TryGetRewardCount(GlobalType.BindMojo))).ToString();
            baseType.ScoreLabel.text = TryGetRewardCount(GlobalType.EXItem).ToString();
        }
        else
        {
            baseType.LostItemGroup.SetActive(false);
            baseType.GainRewardGroup.SetActive(true);
            
            XPLabel.text = TryGetRewardCount(GlobalType.PlayerXP).ToString();
            // Shows the current arena score with the gain in brackets; ArenaScore 1200 and a
            // 15-point reward render as 1200(+15).
            ScoreLabel.text = item.ArenaScore + "(+" + TryGetRewardCount(GlobalType.ArenaScore) + ")";
        }

        // Gold is filled in both branches, so it shows for the loss view as well.
        GoldLabel.text = TryGetRewardCount(GlobalType.Gold).ToString();
        #endregion


        MessageLabel.text = item.Content;    // 底部消息


        // The two result icons are moved between fixed anchors rather than having their sprites
        // changed; ResetLocalTRS snaps each one onto its new parent's origin.
        if (item.IsWin)
        {
            // 左赢右输
            ResultIconLeft.transform.parent = ResultLeftTrans;
            ResultIconLeft.transform.ResetLocalTRS();
            ResultIconRight.transform.parent = ResultRightTrans;
            ResultIconRight.transform.ResetLocalTRS();
        }
        else
        {
            // 左输右赢
            ResultIconLeft.transform.parent = ResultRightTrans;
            ResultIconLeft.transform.ResetLocalTRS();
            ResultIconRight.transform.parent = ResultLeftTrans;
            ResultIconRight.transform.ResetLocalTRS();
        }


        // 右上角 收藏 & 复仇
        FavoriteIcon.alpha = item.IsFavorite ? 0.5f : 1f;
        FavoriteIcon.GetComponent<UIButton>().isEnabled = !item.IsFavorite;
        FavoriteIcon.GetComponent<UIButton>().pressed = FavoriteIcon.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f, item.IsFavorite ? 0.5f : 1f);


        RefreshRevegeBtn();
    }


    /// <summary>
    /// Called from RefreshUI and from every revenge data Change. The data system decides if this
    /// report can still be revenged, and the button is shown at full or half opacity to match.
    /// </summary>
    private void RefreshRevegeBtn()
    {
        DataSysRevenge datasysRevenge = (DataSysRevenge)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_REVENGE);
        bool enableRevenge = datasysRevenge.IsReportRevengable(item);
        RevengeIcon.alpha = enableRevenge ? 1f : 0.5f;
        RevengeIcon.GetComponent<UIButton>().isEnabled = enableRevenge;
        RevengeIcon.GetComponent<UIButton>().pressed = RevengeIcon.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f, enableRevenge ? 1f : 0.5f);
    }




    /// <summary>
    /// Returns the count of the first entry in item.Rewards whose type matches; the values shown in
    /// the reward labels all come through here.
    /// </summary>
    private int TryGetRewardCount(GlobalType type)
    {
        int count = 0;
        
        ReportItem.ReportReward rw = item.Rewards.Find(e => e.type == (int)type);
        count = rw.count;
        
        return count;
    }


    /// <summary>
    /// Decodes the packed army ints with the report's versionId, keeps only units flagged as
    /// heroes, and collects their type, upgrade level and star in parallel lists indexed alike.
    /// </summary>
    private void RefreshHeroList(List<int> data, LotteryItem[] lotteries)
    {
        List<int> types = new List<int>();
        List<int> levels = new List<int>();
        List<int> stars = new List<int>();

        LBE.Data.ArmyInfo armyInfo = new LBE.Data.ArmyInfo();
        armyInfo.Initiate(LBE.Data.PlaybackElem.ToIntsInts(data.ToArray()), item.versionId);

        for (var i = 0; i < armyInfo.GetHeroCount(); ++i)
        {
            var heroInfo = armyInfo.GetHero(i);
            if (!heroInfo.IsHero)
                continue;

            types.Add(heroInfo.Type);
            levels.Add(heroInfo.config.upgrade);
            stars.Add(heroInfo.star);
        }


        // Fills at most as many slots as exist. For example, 3 heroes and 5 slots fill slots 0 to
        // 2, and 7 heroes and 5 slots fill all 5 and drop the last two heroes.
        for (int i = 0; i < Mathf.Min(types.Count, lotteries.Length); ++i)// 只填充前 lotteries.Length 个单位显示
        {
            lotteries[i].gameObject.SetActive(true);
            PBViewReward item = new PBViewReward();
            item.type = types[i];
            lotteries[i].RefreshRewardItem(item, levels[i], stars[i]);
        }

        // Hides the slots beyond the hero count, so slots left over from an earlier report do not
        // stay visible; when heroes equal or exceed the slots, nothing is hidden.
        for (int i = types.Count; i < lotteries.Length; ++i)
        {
            lotteries[i].gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Asks for confirmation, then either unfavorites or deletes this single mail. The frame closes
    /// only after a non-null server response; a null response leaves everything as it was.
    /// </summary>
    public void OnRemoveBtn()
    {
        UICommon.ShowCommonDlg(MultilanguageMgr.GetMutiText("text_621"), true, string.Empty, string.Empty, string.Empty, string.Empty,
                                string.Empty, string.Empty, MultilanguageMgr.GetMutiText("text_13"),
                                delegate(bool confirm)
                                {
                                    if (confirm)
                                    {
                                        List<long> removeIDs = new List<long>();
                                        removeIDs.Add(item.ID);

                                        // 如果该条记录是从收藏列表来的或是属于收藏列表，则在点击移除后CANCEL FAVORITE
                                        BattleReportFrame frame = (BattleReportFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.BattleReportFrame);                                        
                                        // A report that came from the favorite list, or is marked
                                        // as removed from its source folder, is only unfavorited
                                        // here, not deleted.
                                        if (item.IsRemovedFromSourceFolder || frame.IsFromFavoriteList)
                                        {
                                            HttpMailSender.SendSetFavoriteRequest(removeIDs, false, (PBBaseMessage msg) =>
                                            {
                                                if (msg != null)
                                                {
                                                    Logger.Log("Mail #" + item.ID + " unset favorite response callback invoked.");

                                                    // Signals MailController so mail lists refresh, then
                                                    // closes the report frame.
                                                    MailController.Instance.TriggerChangeEvent();
                                                    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BattleReportFrame);
                                                }
                                            });
                                        }
                                        else  // remove
                                        {
                                            HttpMailSender.SendMailDeleteRequest(removeIDs, (PBBaseMessage msg) =>
                                            {
                                                if (msg != null)
                                                {
                                                    Logger.Log("Mail #" + item.ID + " removal response callback invoked.");

                                                    MailController.Instance.TriggerChangeEvent();
                                                    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BattleReportFrame);
                                                }
                                            });
                                        }
                                    }
                                },
                                null,
                                null);
    }


    /// <summary>
    /// Does nothing when the report is already a favorite. On a non-null response it shows a toast,
    /// notifies the mail controller and redraws this panel.
    /// </summary>
    public void OnFavoriteBtn()
    {
        if (!item.IsFavorite)
        {
            List<long> itemIDs = new List<long>();
            itemIDs.Add(item.ID);

            HttpMailSender.SendSetFavoriteRequest(itemIDs, true, (PBBaseMessage msg) =>
            {
                if (msg != null)
                {
                    Logger.Log("Mail #" + item.ID + " set favorite response callback invoked.");

                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_870"), 0f);

                    MailController.Instance.TriggerChangeEvent();

                    RefreshUI();
                }
            });
        }
    }



    /// <summary>
    /// Builds view lists of heroes, equipment, artifact skills, runes and glyphs for one army.
    /// Defence and grab-lost mails read LeftArmyData, all others RightArmyData, matching the side
    /// swap in RefreshUI.
    /// </summary>
    public void OnViewBattleBtn()
    {
        var leftHeroList    = new List<PBViewHero>();
        var leftEquipList   = new List<PBViewEquip>();
        var leftSkillList   = new List<PBViewUserArtifactSkill>();
        var leftRuneList    = new List<PBViewUserRune>();
        var leftGlyphList = new List<PBViewGlyph>();

        if (item.Type == MailType.DefenceReport || item.Type == MailType.GrabLostReport)
            DataSysBattleList.GetViewHeroListByArmyData(item.LeftArmyData, item.versionId, item.HeroNotInBattle, out leftHeroList, out leftEquipList, out leftSkillList, out leftRuneList, out leftGlyphList);
        else
            DataSysBattleList.GetViewHeroListByArmyData(item.RightArmyData, item.versionId, item.HeroNotInBattle, out leftHeroList, out leftEquipList, out leftSkillList, out leftRuneList, out leftGlyphList);
    }


    public void OnPlaybackBtn()
    {
        PBBattleSummaryMessage summary = new PBBattleSummaryMessage();
        // For these types the replay is shown reversed: the stored leftWin is inverted and
        // Battle3DState is told to mirror the view. Cage mails are not in this list and keep the
        // stored orientation.
        if (item.Type == MailType.DefenceReport
            || item.Type == MailType.GrabLostReport
            || item.Type == MailType.ChickenRunWin
            || item.Type == MailType.ChickenRunWinWithFriend
            || item.Type == MailType.ChickenRunLose)
        {
            summary.leftWin = !item.leftWin;
            Battle3DState.isRevertShow = true;
        }
        else
        {
            summary.leftWin = item.leftWin;
            Battle3DState.isRevertShow = false;
        }
        summary.leftWarriorDead.AddRange(LittleEmpire2.Base.Util.SysUtil.StringToIntList(item.leftWarriorDead));
        summary.rightWarriorDead.AddRange(LittleEmpire2.Base.Util.SysUtil.StringToIntList(item.rightWarriorDead));
        BattleResultFrame.Summary = summary;

        // Rewards are flattened into one int list as type, count, level triples, battle rewards
        // first and loot after; two battle rewards and one loot reward give 9 ints.
        BattleResultFrame.rewards.Clear();
        foreach (ReportItem.ReportReward r in item.BattleRewards)
        {
            BattleResultFrame.rewards.Add(r.type);
            BattleResultFrame.rewards.Add(r.count);
            BattleResultFrame.rewards.Add(r.level);
        }
        foreach (ReportItem.ReportReward r in item.LootRewards)
        {
            BattleResultFrame.rewards.Add(r.type);
            BattleResultFrame.rewards.Add(r.count);
            BattleResultFrame.rewards.Add(r.level);
        }

        // Cleared so the result screen does not show level-ups or carried heroes left over from a
        // previous battle.
        BattleResultFrame.heroLevelUps.Clear();
        BattleResultFrame.carriedHeros.Clear();

        // A second playback is built only when the second left-army string is non-empty, giving an
        // array of one or two fights that FlyToReport plays.
        int n = (string.IsNullOrEmpty(item.leftArmyData2) ? 1 : 2);
        
        LBE.Data.PlaybackData[] data = new LBE.Data.PlaybackData[n];
        
        LBE.Data.PlaybackData pb = new LBE.Data.PlaybackData();
        pb.configVersionId = item.configVersionId;
        pb.leftArmyData.AddRange(LittleEmpire2.Base.Util.SysUtil.StringToIntList(item.leftArmyData));
        pb.manipulationsData.AddRange(LittleEmpire2.Base.Util.SysUtil.StringToIntList(item.manipulationsData));
        pb.mode = item.mode;
        pb.randomSeed = item.randomSeed;
        pb.rightArmyData.AddRange(LittleEmpire2.Base.Util.SysUtil.StringToIntList(item.rightArmyData));
        pb.versionId = item.versionId;
        data[0] = pb;
        
        if(n == 2)
        {
            LBE.Data.PlaybackData pb2 = new LBE.Data.PlaybackData();
            pb2.configVersionId = item.configVersionId2;
            pb2.leftArmyData.AddRange(LittleEmpire2.Base.Util.SysUtil.StringToIntList(item.leftArmyData2));
            pb2.manipulationsData.AddRange(LittleEmpire2.Base.Util.SysUtil.StringToIntList(item.manipulationsData2));
            pb2.mode = item.mode2;
            pb2.randomSeed = item.randomSeed2;
            pb2.rightArmyData.AddRange(LittleEmpire2.Base.Util.SysUtil.StringToIntList(item.rightArmyData2));
            pb2.versionId = item.versionId2;
            data[1] = pb2;

        }

        Logger.LogCyan("item.Type:" + item.Type);

        Logger.LogCyan("item.SelfUserName:" + item.SelfUserName);
        Logger.LogCyan("item.OppoUserName:" + item.OppoUserName);
        Logger.LogCyan("item.PlayBackOppoUserName:" + item.PlayBackOppoUserName);
        Logger.LogCyan("item.PlayBackOppoUserName2:" + item.PlayBackOppoUserName2);

        // For chicken-run and cage win or loss mails, the player is shown as self only if the
        // report's opponent name matches one of the two replay opponents. Otherwise the report's
        // opponent takes the self slot. Both replay opponents are passed as a two-entry array.
        if (item.Type == MailType.ChickenRunWin
            || item.Type == MailType.ChickenRunWinWithFriend
            || item.Type == MailType.ChickenRunLose
            || item.Type == MailType.CageLoseReport
            || item.Type == MailType.CageWinReport)
        {
            if (item.OppoUserName.Equals(item.PlayBackOppoUserName)
                || item.OppoUserName.Equals(item.PlayBackOppoUserName2))
            {
                BattleMainFrame.SelfUserName = item.SelfUserName;
                BattleMainFrame.SelfIconID = item.SelfIconID;
                BattleMainFrame.SelfLevel = item.SelfUserLevel;
            }
            else
            {
                BattleMainFrame.SelfUserName = item.OppoUserName;
                BattleMainFrame.SelfIconID = item.OppoIconID;
                BattleMainFrame.SelfLevel = item.OppoUserLevel;
            }
            BattleMainFrame.OppoUserName = new string[] { item.PlayBackOppoUserName, item.PlayBackOppoUserName2 };
            BattleMainFrame.OppoIconID = new int[] { item.PlayBackOppoIconID, item.PlayBackOppoIconID2 };
            BattleMainFrame.OppoLevel = new int[] { item.PlayBackOppoUserLevel, item.PlayBackOppoUserLevel2 };
        }
        else if (item.Type == MailType.CageReleaseLose)
        {
            BattleMainFrame.SelfUserName = item.OppoUserName;
            BattleMainFrame.SelfIconID = item.OppoIconID;
            BattleMainFrame.SelfLevel = item.OppoUserLevel;
            BattleMainFrame.OppoUserName = new string[] { item.SelfUserName };
            BattleMainFrame.OppoIconID = new int[] { item.SelfIconID };
            BattleMainFrame.OppoLevel = new int[] { item.SelfUserLevel };
        }
        else
        {
            BattleMainFrame.SelfUserName = item.SelfUserName;
            BattleMainFrame.SelfIconID = item.SelfIconID;
            BattleMainFrame.SelfLevel = item.SelfUserLevel;
            BattleMainFrame.OppoUserName = new string[] { item.OppoUserName };
            BattleMainFrame.OppoIconID = new int[] { item.OppoIconID };
            BattleMainFrame.OppoLevel = new int[] { item.OppoUserLevel };

        }
        
        // All BattleMainFrame, BattleResultFrame and Battle3DState statics are set before this
        // point, so the replay reads this report's values when the flight starts.
        App.Game.GUIFrameMgr.PushStoreFrame();
        Battle3DState.FlyToReport(data);
    }


    public void OnRevengeBtn()
    {
        GoFight();
    }


    /// <summary>
    /// Revenge starts only when ViewUser.power reaches the global pvpStamina cost. Below it, a
    /// dialog shows the ticket item's price and owned count with two choices: buy one ticket or use
    /// one.
    /// </summary>
    public void GoFight()
    {
        DataSysUser datasysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

        if (datasysUser.ViewUser.power < App.Game.ConfigureMgr.Cfg.globalConf.pvpStamina)
        {
            ///< 提示竞技场道具不足

            PBItemConf itemConf = App.Game.ConfigureMgr.GetItemConf(ArenaTicketItemID);
            string promt = MultilanguageMgr.GetMutiText("text_516");
            // The localized prompt's {0} placeholder is replaced with the ticket item's configured
            // power value.
            promt = promt.Replace("{0}", itemConf.power.ToString());

            DataSysItem dataItem = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
            DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            DataSysShop shopData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop;
            int havenMojio = shopData.CalSingleShopItemMojo(ArenaTicketItemID);
            string confirmText = MultilanguageMgr.GetMutiText("text_452");
            string cancelText = MultilanguageMgr.GetMutiText("text_453");

            UICommon.ShowCommonDlg(promt, false, "icon_mojo", itemConf.icon, havenMojio.ToString(), dataItem.GetItemCount(ArenaTicketItemID).ToString(), confirmText, cancelText, string.Empty,
                            null,
                            delegate()
                            {
                                int maxMojio = shopData.CalSingleShopItemMojo(ArenaTicketItemID);
                                // A balance equal to the price also counts as too little; mojo 50
                                // against a price of 50 goes to the insufficient-mojo path.
                                if (dataUser.ViewUser.mojo <= maxMojio)
                                {
                                    ShopFrame.Instance.DealInsufficientMojo();
                                }
                                else
                                {
                                    // Even with enough mojo, a purchase is sent only if the shop
                                    // still allows buying at least one more ticket; otherwise a
                                    // toast is shown.
                                    if (ShopFrame.Instance.GetMaxBuyNumber(ArenaTicketItemID) <= 0)
                                    {
                                        UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1474"), 0f);
                                    }
									else
									{
									  	// Buys exactly one ticket; whether stamina then updates is
									  	// left to the item and user data systems.
									  	HttpItemSender.SendBuyItemRequset(ArenaTicketItemID, 0, 1, 0);
									}
                                }
                            },
                            delegate()
                            {
                                ///< 使用镜子
                                PBViewItem item = dataUser.GetItem(ArenaTicketItemID);

                                if (item == null || item.count <= 0)
                                {
                                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_655"), 0f);
                                    return;
                                }

                                HttpItemSender.SendPBItemUseMessage(item.id, 1, 0);
                                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.MessageBoxFrame);
                            });
        }
        else
        {
            // The callback runs once the player confirms heroes in the prepare frame. It builds an
            // opponent summary from the report's opponent fields and records this mail ID on
            // Battle3DState.
            FightHeroPrepareFrame.Instance.OpenFightHeroPrepare(() =>
                {
                    PBViewPVPOpponent opponent = new PBViewPVPOpponent();
                    PBViewUserSimple opponentUser = new PBViewUserSimple();
                    opponentUser.id = item.OppoUserID;
                    opponentUser.level = item.OppoUserLevel;
                    opponentUser.icon = item.OppoIconID;
                    opponentUser.name = item.OppoUserName;
                    opponent.userSimple = opponentUser;

                    Battle3DState.PVPArenaMailId = item.ID;                    

                    // Only defence reports go to an arena fight and grab-lost reports to a loot
                    // fight with the grabbed fragment. Both fly only when the active game state is
                    // a BuildingState; other mail types just record the mail ID.
                    if (item.Type == MailType.DefenceReport)
                    {
                        DataSysBattleList.CurrentOpponentInfo = opponent;
                        BuildingState buildingState = App.Game.GameStateMgr.ActiveState as BuildingState;
                        if (buildingState != null)
                        {
                            buildingState.FlyToArena(EBattle3DType.eArena);
                        }
                    }
                    else if(item.Type == MailType.GrabLostReport)
                    {
                        DataSysPlayBackData.LootTarget = opponent;
                        DataSysPlayBackData.LootFragmentId = item.GrabFragment;
                        BuildingState buildingState = App.Game.GameStateMgr.ActiveState as BuildingState;
                        if (buildingState != null)
                        {
                            buildingState.FlyToArena(EBattle3DType.eLoot);
                        }
                    }
                }, FightHeroPrepareFrame.EPrepareType.eNormal);
        }
    }



    /// <summary>
    /// Runs before Start and before any SetReportItem call. When a sibling
    /// XDataBattleReportFrameWrapper exists, it takes its enabled state and all widget references,
    /// overwriting the serialized public fields. Null slot entries stay null in the rebuilt hero
    /// arrays.
    /// </summary>
    void Awake()
    {
        baseType = GetComponent<XDataBattleReportFrameWrapper>();
        if (baseType != null)
        {
            enabled = baseType.enabled;

            HeroesOnLeft = new LotteryItem[baseType.HeroesOnLeft.Length];
            for (int i = 0; i < baseType.HeroesOnLeft.Length; i++)
            {
                if (baseType.HeroesOnLeft[i] != null)
                {
                    HeroesOnLeft[i] = baseType.HeroesOnLeft[i].gameObject.GetComponent<LotteryItem>();
                    if (HeroesOnLeft[i] == null)
                    {
                        HeroesOnLeft[i] = baseType.HeroesOnLeft[i].gameObject.AddComponent<LotteryItem>();
                    }
                }
            }
            HeroesOnRight = new LotteryItem[baseType.HeroesOnRight.Length];
            for (int i = 0; i < baseType.HeroesOnRight.Length; i++)
            {
                if (baseType.HeroesOnRight[i] != null)
                {
                    HeroesOnRight[i] = baseType.HeroesOnRight[i].gameObject.GetComponent<LotteryItem>();
                    if (HeroesOnRight[i] == null)
                    {
                        HeroesOnRight[i] = baseType.HeroesOnRight[i].gameObject.AddComponent<LotteryItem>();
                    }
                }
            }
            NameLeft = baseType.NameLeft;
            NameRight = baseType.NameRight;
            LevelLeft = baseType.LevelLeft;
            LevelRight = baseType.LevelRight;
            PowerRankLeft = baseType.PowerRankLeft;
            PowerRankRight = baseType.PowerRankRight;
            GoldLabel = baseType.GoldLabel;
            XPLabel = baseType.XPLabel;
            ScoreLabel = baseType.ScoreLabel;
            MessageLabel = baseType.MessageLabel;
            ResultIconLeft = baseType.ResultIconLeft;
            ResultIconRight = baseType.ResultIconRight;
            AvatarIconLeft = baseType.AvatarIconLeft;
            AvatarIconRight = baseType.AvatarIconRight;
            ScorePairObj = baseType.ScorePairObj;
            ResultLeftTrans = baseType.ResultLeftTrans;
            ResultRightTrans = baseType.ResultRightTrans;
            FavoriteIcon = baseType.FavoriteIcon;
            RevengeIcon = baseType.RevengeIcon;
        }
    }
}
