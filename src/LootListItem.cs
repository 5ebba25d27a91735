/*
 * Drives one row of the loot opponent list: it shows an opponent's level, name, grab probability
 * and up to five heroes, and starts either a single loot battle or a sweep against that opponent.
 * Awake copies widget references from a companion XDataLootListItem, and InitItem must then be
 * called with the opponent, whose record the button handlers read later. A loot goes through
 * PerformLoot, an optional confirm dialog, then DoLoot, which opens the hero preparation frame and
 * enters the battle from its callback. A sweep checks level and power, sends a request and shows
 * the results frame from the response.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using System.Collections.Generic;
using UnityEngine;
using view;
using rpc;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.Controller;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using config;

public class LootListItem : MonoBehaviour
{
    /// <summary>
    /// Hidden in the Inspector; Awake takes its value from the companion component, and InitItem
    /// hooks the loot click onto it.
    /// </summary>
    [HideInInspector]
    public GameObject BtnLoot;
    public UILabel LabelLv;
    public UILabel LabelName;
    public UILabel LabelProbablity;
    public UISprite SpriteFrame1;
    public UISprite SpriteFrame2;
    public UISprite SpriteFrame3;
    public UISprite SpriteFrame4;
    public UISprite SpriteFrame5;
    public UISprite SpriteFrameTex1;
    public UISprite SpriteFrameTex2;
    public UISprite SpriteFrameTex3;
    public UISprite SpriteFrameTex4;
    public UISprite SpriteFrameTex5;
    public UISprite SpriteIcon1;
    public UISprite SpriteIcon2;
    public UISprite SpriteIcon3;
    public UISprite SpriteIcon4;
    public UISprite SpriteIcon5;
    public UISprite DecorationIcon1;
    public UISprite DecorationIcon2;
    public UISprite DecorationIcon3;
    public UISprite DecorationIcon4;
    public UISprite DecorationIcon5;
    public UISprite StarSpriteIcon1;
    public UISprite StarSpriteIcon2;
    public UISprite StarSpriteIcon3;
    public UISprite StarSpriteIcon4;
    public UISprite StarSpriteIcon5;

    /// <summary>
    /// Companion that holds the serialized references; InitItem also reads SweepGroup, SweepLabel
    /// and NonSweepGroup from it directly, so it must be present before InitItem runs.
    /// </summary>
    public XDataLootListItem BaseType;

    /// <summary>
    /// Pass data
    /// </summary>

    private PBViewPVPOpponent player;

    // Use this for initialization
    void Awake()
    {
        // Copies every widget reference from the companion when one exists; without it the
        // Inspector-assigned values stay and BtnLoot is left unassigned by this method.
        BaseType = this.GetComponent<XDataLootListItem>();

        if (BaseType != null)
        {
            enabled = BaseType.enabled;

            BtnLoot = BaseType.BtnLoot;
            LabelLv = BaseType.LabelLv;
            LabelName = BaseType.LabelName;
            LabelProbablity = BaseType.LabelProbablity;
            SpriteFrame1 = BaseType.SpriteFrame1;
            SpriteFrame2 = BaseType.SpriteFrame2;
            SpriteFrame3 = BaseType.SpriteFrame3;
            SpriteFrame4 = BaseType.SpriteFrame4;
            SpriteFrame5 = BaseType.SpriteFrame5;
            SpriteFrameTex1 = BaseType.SpriteFrameTex1;
            SpriteFrameTex2 = BaseType.SpriteFrameTex2;
            SpriteFrameTex3 = BaseType.SpriteFrameTex3;
            SpriteFrameTex4 = BaseType.SpriteFrameTex4;
            SpriteFrameTex5 = BaseType.SpriteFrameTex5;
            SpriteIcon1 = BaseType.SpriteIcon1;
            SpriteIcon2 = BaseType.SpriteIcon2;
            SpriteIcon3 = BaseType.SpriteIcon3;
            SpriteIcon4 = BaseType.SpriteIcon4;
            SpriteIcon5 = BaseType.SpriteIcon5;
            DecorationIcon1 = BaseType.DecorationIcon1;
            DecorationIcon2 = BaseType.DecorationIcon2;
            DecorationIcon3 = BaseType.DecorationIcon3;
            DecorationIcon4 = BaseType.DecorationIcon4;
            DecorationIcon5 = BaseType.DecorationIcon5;
            StarSpriteIcon1 = BaseType.StarSpriteIcon1;
            StarSpriteIcon2 = BaseType.StarSpriteIcon2;
            StarSpriteIcon3 = BaseType.StarSpriteIcon3;
            StarSpriteIcon4 = BaseType.StarSpriteIcon4;
            StarSpriteIcon5 = BaseType.StarSpriteIcon5;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitItem(PBViewPVPOpponent player)
    {
        this.player = player;
        // Text and colour come from the same enum value, so an enum member neither helper handles
        // shows "Unknown" in white.
        LabelProbablity.text = GetProbablityStr(player.grabProb);
        LabelProbablity.color = GetProbablityColor(player.grabProb);

        // Stored levels are shown one higher: a level of 9 is displayed as Lv.10.
        LabelLv.text = "Lv." + (player.userSimple.level + 1);
        LabelName.text = player.userSimple.name;

        // Robots show the sweep controls with the configured sweep count; real players show the
        // other group instead.
        BaseType.SweepGroup.SetActive(player.userSimple.isRobot);
        BaseType.SweepLabel.text = string.Format(MultilanguageMgr.GetMutiText("text_1999"), App.Game.ConfigureMgr.Cfg.globalConf.grabSweepCount);
        BaseType.NonSweepGroup.SetActive(!player.userSimple.isRobot);

        // Every slot's icon, background, decoration and star start hidden so calling InitItem
        // again for a smaller team leaves nothing over; SpriteFrame1 to SpriteFrame5 are never
        // hidden, only renamed for filled slots.
        SpriteIcon1.enabled = false;
        SpriteIcon2.enabled = false;
        SpriteIcon3.enabled = false;
        SpriteIcon4.enabled = false;
        SpriteIcon5.enabled = false;

        SpriteFrameTex1.enabled = false;
        SpriteFrameTex2.enabled = false;
        SpriteFrameTex3.enabled = false;
        SpriteFrameTex4.enabled = false;
        SpriteFrameTex5.enabled = false;

        DecorationIcon1.enabled = false;
        DecorationIcon2.enabled = false;
        DecorationIcon3.enabled = false;
        DecorationIcon4.enabled = false;
        DecorationIcon5.enabled = false;

        StarSpriteIcon1.enabled = false;
        StarSpriteIcon2.enabled = false;
        StarSpriteIcon3.enabled = false;
        StarSpriteIcon4.enabled = false;
        StarSpriteIcon5.enabled = false;

        // Hero i fills slot i+1: a team of three fills slots 1 to 3 and leaves 4 and 5 hidden, and
        // heroes past the fifth get a config lookup but no slot.
        for (int i = 0; i < player.heros.heros.Count; i++)
        {
            PBViewHeroSimple hero = player.heros.heros[i];
            PBWarriorItemConf heroConf = App.Game.ConfigureMgr.GetWarriorConf(hero.gid);
            if (i == 0)
            {
                SpriteIcon1.enabled = true;
                SpriteFrameTex1.enabled = true;
                SpriteIcon1.spriteName = heroConf.icon;
                // Frame and decoration follow the hero's upgrade grade, the background follows the
                // config quality and the star sprite follows the star count; each later slot
                // repeats this pattern.
                SpriteFrame1.spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(hero.upgrade);
                SpriteFrameTex1.spriteName = UIUtils.GetBackgroundNameByQuality(heroConf.quality);
                DecorationIcon1.enabled = true;
                DecorationIcon1.spriteName = UIUtils.GetFrameDecorationByHeroGrade(hero.upgrade);
                StarSpriteIcon1.enabled = true;
                StarSpriteIcon1.spriteName = UIUtils.GetStarSpriteByHeroStar(hero.star);
            }
            else if (i == 1)
            {
                SpriteIcon2.enabled = true;
                SpriteFrameTex2.enabled = true;
                SpriteIcon2.spriteName = heroConf.icon;
                SpriteFrame2.spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(hero.upgrade);
                SpriteFrameTex2.spriteName = UIUtils.GetBackgroundNameByQuality(heroConf.quality);
                DecorationIcon2.enabled = true;
                DecorationIcon2.spriteName = UIUtils.GetFrameDecorationByHeroGrade(hero.upgrade);
                StarSpriteIcon2.enabled = true;
                StarSpriteIcon2.spriteName = UIUtils.GetStarSpriteByHeroStar(hero.star);
            }
            else if (i == 2)
            {
                SpriteIcon3.enabled = true;
                SpriteFrameTex3.enabled = true;
                SpriteIcon3.spriteName = heroConf.icon;
                SpriteFrame3.spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(hero.upgrade);
                SpriteFrameTex3.spriteName = UIUtils.GetBackgroundNameByQuality(heroConf.quality);
                DecorationIcon3.enabled = true;
                DecorationIcon3.spriteName = UIUtils.GetFrameDecorationByHeroGrade(hero.upgrade);
                StarSpriteIcon3.enabled = true;
                StarSpriteIcon3.spriteName = UIUtils.GetStarSpriteByHeroStar(hero.star);
            }
            else if (i == 3)
            {
                SpriteIcon4.enabled = true;
                SpriteFrameTex4.enabled = true;
                SpriteIcon4.spriteName = heroConf.icon;
                SpriteFrame4.spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(hero.upgrade);
                SpriteFrameTex4.spriteName = UIUtils.GetBackgroundNameByQuality(heroConf.quality);
                DecorationIcon4.enabled = true;
                DecorationIcon4.spriteName = UIUtils.GetFrameDecorationByHeroGrade(hero.upgrade);
                StarSpriteIcon4.enabled = true;
                StarSpriteIcon4.spriteName = UIUtils.GetStarSpriteByHeroStar(hero.star);
            }
            else if (i == 4)
            {
                SpriteIcon5.enabled = true;
                SpriteFrameTex5.enabled = true;
                SpriteIcon5.spriteName = heroConf.icon;
                SpriteFrame5.spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(hero.upgrade);
                SpriteFrameTex5.spriteName = UIUtils.GetBackgroundNameByQuality(heroConf.quality);
                DecorationIcon5.enabled = true;
                DecorationIcon5.spriteName = UIUtils.GetFrameDecorationByHeroGrade(hero.upgrade);
                StarSpriteIcon5.enabled = true;
                StarSpriteIcon5.spriteName = UIUtils.GetStarSpriteByHeroStar(hero.star);
            }
        }
        // Assigning onClick replaces any earlier handler, so repeated InitItem calls do not stack
        // clicks.
        UIEventListener.Get(BtnLoot).onClick = OnLootClick;
    }

    private string GetProbablityStr(PBViewPVPOpponent.PBGrabProb prob)
    {
        if (prob == PBViewPVPOpponent.PBGrabProb.VERY_HIGH)
        {
            return MultilanguageMgr.GetMutiText("text_635");
        }
        else if (prob == PBViewPVPOpponent.PBGrabProb.LOW)
        {
            return MultilanguageMgr.GetMutiText("text_636");
        }
        else if (prob == PBViewPVPOpponent.PBGrabProb.AVERAGE)
        {
            return MultilanguageMgr.GetMutiText("text_637");
        }
        else if (prob == PBViewPVPOpponent.PBGrabProb.HIGH)
        {
            return MultilanguageMgr.GetMutiText("text_665");
        }
        // Enum values not matched above get this literal text rather than a localized one.
        return "Unknown";
    }

    private Color GetProbablityColor(PBViewPVPOpponent.PBGrabProb prob)
    {
        if (prob == PBViewPVPOpponent.PBGrabProb.VERY_HIGH)
        {
            return new Color(0.7372549f, 0.16862746f, 1, 1);
        }
        else if (prob == PBViewPVPOpponent.PBGrabProb.LOW)
        {
            return new Color(0.15686275f, 0.6627451f, 0.88235295f, 1);
        }
        else if (prob == PBViewPVPOpponent.PBGrabProb.AVERAGE)
        {
            return new Color(0.43529412f, 0.88235295f, 0.3647059f, 1);
        }
        else if (prob == PBViewPVPOpponent.PBGrabProb.HIGH)
        {
            // HIGH and any unmatched value both give opaque white.
            return new Color(1, 1, 1, 1);
        }
        return new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// Maps quality 1 to 4 onto panel sprite names; any other quality gives string.Empty.
    /// </summary>
    private string GetQIcon(int quality)
    {
        string qName = string.Empty;
        if (quality == 1)
        {
            qName = "panel_white";
        }
        else if (quality == 2)
        {
            qName = "panel_green";
        }
        else if (quality == 3)
        {
            qName = "panel_blue";
        }
        else if (quality == 4)
        {
            qName = "panel_purple";
        }
        return qName;
    }

    public void OnLootButton()
    {
        // Loots the opponent stored by InitItem.
        PerformLoot(player);
    }

    public void OnSweepButton()
    {
        DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        // The gate compares the stored level with grabSweepLevel, and the toast shows
        // grabSweepLevel + 1 to match the Lv. display: a grabSweepLevel of 19 is shown as 20.
        if (user.ViewUser.level < App.Game.ConfigureMgr.Cfg.globalConf.grabSweepLevel)
        {
            UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_2000"), App.Game.ConfigureMgr.Cfg.globalConf.grabSweepLevel + 1));
            return;
        }

        // A sweep needs power for every fight at once: with grabCostPower 6 and grabSweepCount 5,
        // power below 30 opens the buy-stamina dialog instead.
        if (user.ViewUser.power < (App.Game.ConfigureMgr.Cfg.globalConf.grabCostPower * App.Game.ConfigureMgr.Cfg.globalConf.grabSweepCount))
        {
            UICommon.ShowBuyStaminaDlg(UICommon.BuyPowerValueGid);
            return;
        }
        // Invoke finds the method by name, so renaming CloseLootListUI breaks this without a
        // compile error; the list frame closes half a second later, scheduled before the request
        // is sent.
        Invoke("CloseLootListUI", 0.5f);
        HttpLootListSender.SendLootSweepRequest(player.userSimple.id, DataSysPlayBackData.LootFragmentId, (req, resp) =>
        {
            var frm = (AdventureSweepResultFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.AdventureSweepResultFrame);
            // The result frame's list is replaced, not appended, and gets one inner reward list
            // per sweep fight, in response order.
            frm.rewards = new List<List<PBViewReward>>();
            foreach (var grabReward in resp.arenaGrabFight.response.grabRewards)
            {
                frm.rewards.Add(grabReward.rewards);

                //判断神器碎片 刷新背包界面
                if (grabReward.rewards.Find(e => DataSysUser.IsArtifactFragment(e.type)) != null)
                {
                    //刷新神器 标记神器合成界面需要刷新
                    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BagFrame);
                    // Reached only when this fight's rewards include an artifact fragment, once
                    // per such fight; the refreshes below call frame methods by name, so those
                    // names must match.
                    if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ArtifactSynthesisFrame))
                    {
                        ArtifactSynthesisFrame.Instance.CacheStack();
                        ArtifactSynthesisFrame.Instance.CallWapperFunction("RefreshUIData");
                    }

                    if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.LootFrame))
                        LootFrame.Instance.CallWapperFunction("InitUI");
                }
            }

            // The results frame opens only after every fight's rewards are copied in.
            App.Game.GUIFrameMgr.Active((int)GameFrameID.AdventureSweepResultFrame);
        });
    }

    private void CloseLootListUI()
    {
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.LootListFrame);
    }

    private void PerformLoot(view.PBViewPVPOpponent opponent)
    {
        // A failing battle-entry check shows the toast and returns before LootTarget is touched.
        if (!Battle3DState.CanEnterBattle(EBattle3DType.eInstance))
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1356"));
            return;
        }
        // LootTarget is set before any confirm dialog, so it already holds this opponent when
        // OnConfirmBattle later calls DoLoot.
        DataSysPlayBackData.LootTarget = opponent;
        // Attacking a real player while war-avoid time remains asks for confirmation first;
        // robots, or no remaining time, go straight to DoLoot.
        if (!opponent.userSimple.isRobot && DataSysUser.WarAvoidLeftTimeSeconds > 0)
        {
            UICommon.ShowCommonDlg(MultilanguageMgr.GetMutiText("text_873"), true, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, MultilanguageMgr.GetMutiText("text_13"), OnConfirmBattle);
        }
        else
        {
            DoLoot();
        }
    }


    public void OnLootClick(GameObject go)
    {
        // The clicked button's parent must carry the LootListItem, so BtnLoot has to be a direct
        // child of the row object.
        GameObject parentObj = go.transform.parent.gameObject;
        LootListItem item = parentObj.GetComponent<LootListItem>();
        PerformLoot(item.player);
    }

    public void OnConfirmBattle(bool confirm)
    {
        // The dialog closes on both answers; only a confirm starts the loot.
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame);
        if (confirm)
        {
            DoLoot();
        }
    }

    private void DoLoot()
    {
        // Everything below runs as the hero preparation callback, so nothing is set until
        // preparation finishes; it reads this row's player field, not the opponent passed to
        // PerformLoot.
        FightHeroPrepareFrame.Instance.OpenFightHeroPrepare(() =>
        {
            // Advances the newbie guide one step when the active guide's arrow targets this item
            // icon path.
            if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null
                && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "Region/Grid/Item(Clone)/icon")
            {
                //触发mono新手引导
                App.Game.NewbieGuideMgr.NextStep();
            }
            //标记神器合成数据刷新
            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ArtifactSynthesisFrame))
            {
                ArtifactSynthesisFrame.Instance.CacheStack();
            }
            App.Game.GUIFrameMgr.SetOneIgnorePopFrameId((int)GameFrameID.BagFrame);
            App.Game.GUIFrameMgr.PushStoreFrame();
            Battle3DState.PVPArenaMailId = -1;

            DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            // Real opponents within five levels set ForceCloseSkipThisBattle: levels 20 and 25
            // differ by 5 and set it, 20 and 26 do not.
            if (!player.userSimple.isRobot && Mathf.Abs(player.userSimple.level - user.ViewUser.level) <= 5)
            {
                Battle3DState.ForceCloseSkipThisBattle = true;
            }
            // From the building state the game flies to the arena; from any other state the battle
            // is entered directly.
            BuildingState buildingState = App.Game.GameStateMgr.ActiveState as BuildingState;
            if (buildingState != null)
                buildingState.FlyToArena(EBattle3DType.eLoot);
            else
                Battle3DState.EnterBattle(EBattle3DType.eLoot, null);
        }, FightHeroPrepareFrame.EPrepareType.eNormal);
    }
}
