/*
 * Fills a skill upgrade panel from SkillLevelUpFrame's static skill id, level, hero and position.
 * It shows the current and next level's descriptions, the required hero level, and the fragment
 * and gold costs for the next step. InitUI also settles on a single tipType. The upgrade button
 * then either sends the enhance request or shows why the upgrade is blocked.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.Conf.Extension;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using config;
using view;

public class SkillLevelUpFrameWrapper : MonoBehaviour
{
    public UISprite Icon1;
    public UILabel Lv1;
    public UILabel Name1;
    public UILabel Desc1;
    public UILabel Lv2;
    public UILabel Name2;
    public UILabel Desc2;

    public UISprite SkillStone;
    public UILabel SkillStoneNum;
    public UILabel SkillStoneName;
    public GameObject StoneBar;
    public GameObject Button;
    public UILabel NeedHeroLevel;

    private int tipType = 0; // 0:level 1:hero level 2:max level 3:stone 4:gold
    
    void Start()
    {
        
    }        

    void Update()
    {
       
    }

    private void InitUI()
    {
        // skillLevel is used as a zero-based index. It is shown as Lv skillLevel+1 and the next
        // level as skillLevel+2, and it indexes the heroLevel, costItemCount and costGold arrays
        // of the cost config.
        PBSkillConf pbSkillConf = App.Game.ConfigureMgr.GetSkillConf(SkillLevelUpFrame.skillID);
        PBItemConf pbItemConf = App.Game.ConfigureMgr.GetItemConf(DataSysShop.ItemID.SkillItem);

        SkillStone.spriteName = pbItemConf.icon;
        SkillStoneName.text = MultilanguageMgr.GetMutiText(pbItemConf.nameId);

        Icon1.spriteName = pbSkillConf.icon;
        Lv1.text = "Lv" + (SkillLevelUpFrame.skillLevel + 1).ToString();
        Name1.text = MultilanguageMgr.GetMutiText(pbSkillConf.nameId);
        Desc1.text = pbSkillConf.GetDescription(SkillLevelUpFrame.skillLevel);

        Lv2.text = "Lv" + (SkillLevelUpFrame.skillLevel + 2).ToString();
        Name2.text = MultilanguageMgr.GetMutiText(pbSkillConf.nameId);

        PBSkillLevelCost cost = App.Game.ConfigureMgr.GetSkillLevelCostConf(pbSkillConf.costId);

        // A next level exists while skillLevel+1 is below the number of level configs. With 5
        // configs, skillLevel 3 still has a next level, and skillLevel 4 is shown as max.
        if (SkillLevelUpFrame.skillLevel + 1 < pbSkillConf.levelConfs.Count)
        {
            Desc2.text = pbSkillConf.GetDescription(SkillLevelUpFrame.skillLevel + 1);
            if (SkillLevelUpFrame.Hero.level >= cost.heroLevel[SkillLevelUpFrame.skillLevel])
            {
                tipType = 0;
                NeedHeroLevel.text = "Lv" + (cost.heroLevel[SkillLevelUpFrame.skillLevel] + 1).ToString();
            }
            else
            {
                tipType = 1;
                // The [ff0000] prefix is an NGUI colour tag that turns the requirement red.
                NeedHeroLevel.text = "[ff0000]Lv" + (cost.heroLevel[SkillLevelUpFrame.skillLevel] + 1).ToString();
            }
        }
        else
        {
            Desc2.text = "max level";
            tipType = 2;
        }

        DataSysItem sItem = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
        PBViewItem item = sItem.GetCurSkillFragment();
        float heldCount = 0;
        if (item != null)
        {
            heldCount = item.count;
        }
        // The counts are floats so the ratio below is fractional: 3 held of 5 needed fills 0.6,
        // and 8 of 5 clamps to 1.
        float neededCount = cost.costItemCount[SkillLevelUpFrame.skillLevel];
        SkillStoneNum.text = heldCount.ToString() + "/" + neededCount.ToString();
        StoneBar.GetComponent<ProgressBarView>().SetProgress((heldCount/neededCount) > 1.0f ? 1.0f : heldCount/neededCount);
        // The checks run in order and each failure overwrites tipType, so the last failing check
        // wins. A gold shortage beats missing fragments, which beats the hero-level or max-level
        // result.
        if (heldCount < neededCount)
        {
            tipType = 3;
        }

        float gold = cost.costGold[SkillLevelUpFrame.skillLevel];
        DataSysUser data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        if (data.ViewUser.gold < gold)
        {
            tipType = 4;
        }
    }

    public void CloseUI()
    {
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.SkillLevelUpFrame);
    }

    /// <summary>
    /// Only tipType 0 sends the enhance request with the hero id and skill position. The other
    /// values show a message or, for gold, hand off to the shop's insufficient-gold handling.
    /// </summary>
    public void LevelUpSkill()
    {
        if (tipType == 0)
        {
            Http_HeroManagemnet_Sender.SendPBEnhanceHeroSkillMessage(SkillLevelUpFrame.Hero.id, SkillLevelUpFrame.pos);
        }
        else if (tipType == 1)
        {
            UICommon.ShowMessageBox(MultilanguageMgr.GetMutiText("text_420"));
        }
        else if (tipType == 2)
        {
            UICommon.ShowMessageBox(MultilanguageMgr.GetMutiText("text_418"));
        }
        else if (tipType == 3)
        {
            UICommon.ShowMessageBox(MultilanguageMgr.GetMutiText("text_419"));
        }
        else if (tipType == 4)
        {
            ShopFrame.Instance.DealInsufficientGold();
        }
    }

    private void Awake()
    {
        XDataSkillLevelUpFrameWrapper data = GetComponent<XDataSkillLevelUpFrameWrapper>();
        if (data != null)
        {
            enabled = data.enabled;

            Icon1 = data.Icon1;
            Lv1 = data.Lv1;
            Name1 = data.Name1;
            Desc1 = data.Desc1;
            Lv2 = data.Lv2;
            Name2 = data.Name2;
            Desc2 = data.Desc2;
            SkillStone = data.SkillStone;
            SkillStoneNum = data.SkillStoneNum;
            SkillStoneName = data.SkillStoneName;
            StoneBar = data.StoneBar;
            Button = data.Button;
            NeedHeroLevel = data.NeedHeroLevel;
        }
    }
}
