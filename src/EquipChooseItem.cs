/*
 * Shows one selectable equipment entry built on GameItem. RefreshItem first lets the base class
 * take the UIGameItem, then sets the recommendation highlight and the level label. Through
 * RefreshEquipAtt it also builds the hero-type icons and attribute lines from the equipment
 * config. RefreshSlot sets gem sockets by index separately. ClickButton either opens an info frame
 * or sends the entry upward as a ChooseEquip message, depending on SpParam. Awake can copy every
 * widget reference from an XDataEquipChooseItem.
 */
using System;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI.Utils;
using LogicFrame = LittleEmpire2.GameLogic.UI.LogicFrame;
using config;

/// <summary>
/// 装备格子选择
/// </summary>
public class EquipChooseItem : GameItem
{
    /// <summary>
    /// 强化等级
    /// </summary>
    public UILabel level;
    /// <summary>
    /// 星星
    /// </summary>
    public GameObject Star;
    /// <summary>
    /// 星星生成点
    /// </summary>
    public GameObject StarParent;
    /// <summary>
    /// 穿戴英雄名字
    /// </summary>
    public UILabel User;
    /// <summary>
    /// 超阶次数
    /// </summary>
    public UILabel SuperLevel;
    /// <summary>
    /// 确认按钮
    /// </summary>
    public GameObject confirmButton;
    public GameObject HaveHeroWearMark;
    public GameObject[] GemSlots;
    /// <summary>
    /// 属性
    /// </summary>
    public UILabel[] Atts;

    /// <summary>
    /// 兵种
    /// </summary>
    public UIGrid HeroTypeGrid;
    /// <summary>
    /// 兵种对象 模板
    /// </summary>
    public GameObject HeroTypeItem;

    /// <summary>
    /// 推荐装备对象
    /// </summary>
    public GameObject RecommendObject;

    /// <summary>
    /// 推荐装备选中高亮对象
    /// </summary>
    public GameObject RecommendHighlight;

    /// <summary>
    /// 更新本Item
    /// </summary>
    /// <param name="item"></param>
    public void UpdateItem(UIGameItem item)
    {
        // Refreshes only when the incoming item has the same Id as the one this entry holds.
        // Callers can therefore pass an update to every entry and only the matching one redraws.
        if (item.Id == gameItem.Id)
        {
            RefreshItem(item);
        }
    }

    /// <summary>
    /// 隐藏Item上的确认按钮
    /// </summary>
    public void HideConfirmButton()
    {
        confirmButton.SetActive(false);
    }

    public override void RefreshItem(UIGameItem item)
    {
        base.RefreshItem(item);

        if (null != RecommendHighlight)
        {
            // SpParam 1 turns the highlight on; 2 and every other value turn it off.
            if (item.SpParam == 1)
            {
                RecommendHighlight.SetActive(true);
            }
            else if (item.SpParam == 2)
            {
                RecommendHighlight.SetActive(false);
            }
            else
            {
                RecommendHighlight.SetActive(false);
            }
        }

        if (null != level)
        {
            // The stored level is zero-based, so level 0 shows Lv.1.
            level.text = "Lv." + (item.ViewEquip.level + 1).ToString();
        }

        if (null != HeroTypeGrid)
        {
            // Hero types and attributes are refreshed only when HeroTypeGrid is assigned. An entry
            // without a grid also leaves its attribute labels untouched.
            RefreshEquipAtt(item.Gid, item.ViewEquip.level);
        }

        if (null != User)
        {
        }

        if (null != HaveHeroWearMark)
        {
        }
    }
    /// <summary>
    /// 刷新等级和属性
    /// </summary>
    private void RefreshEquipAtt(int gid, int level)
    {
        var equipConfig = App.Game.ConfigureMgr.GetEquipConf(gid);
        if (equipConfig == null)
        {
            return;
        }
        // DestroyImmediate removes the child at once, which is what lets childCount drop and this
        // loop end. A deferred Destroy would leave childCount unchanged within the frame.
        while (HeroTypeGrid.transform.childCount > 0)
        {
            var child = HeroTypeGrid.transform.GetChild(0);
            DestroyImmediate(child.gameObject);
        }
        //添加兵种图标!
        foreach (var heroType in equipConfig.heroTypeList)
        {
            // Each hero type in the config gets a copy of the HeroTypeItem template parented under
            // the grid. Its scale and position are reset after reparenting.
            GameObject typeItem = Instantiate(HeroTypeItem);
            typeItem.SetActive(true);
            typeItem.GetComponent<UISprite>().spriteName = UIUtils.GetHeroTypeIcon(heroType);
            typeItem.transform.parent = HeroTypeGrid.transform;
            typeItem.transform.localScale = Vector3.one;
            typeItem.transform.localPosition = Vector2.zero;

            //如果被点中 且对象有效
            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.HeroToBattleFrame) && HeroToBattleFrame.CurHero != null)
            {
                // The first child is a mark, shown only when HeroToBattleFrame is open with a
                // current hero whose type equals this icon's type.
                var heroConfig = App.Game.ConfigureMgr.GetWarriorConf(HeroToBattleFrame.CurHero.gid);
                if (heroConfig != null && heroConfig.type == heroType)
                {
                    typeItem.transform.GetChild(0).gameObject.SetActive(true);
                }
            }
        }
        // Asks the grid to lay out the newly added icons.
        HeroTypeGrid.repositionNow = true;

        if (Atts != null && Atts.Length > 0)
        {
            int i = 0;
            foreach (var item in equipConfig.attrList)
            {
                // Attributes beyond the number of labels are dropped. Labels beyond the number of
                // attributes keep their previous text.
                if (i >= Atts.Length)
                {
                    return;
                }
                var attConfig = App.Game.ConfigureMgr.GetAttributeConf(item.attrType);
                // The value is initValue + level * attrGrowth, and percentage types divide it by
                // 100. For example, 150 + 3 * 20 = 210 shows as 2.1% for a percentage type and as
                // 210 otherwise.
                Atts[i].text = MultilanguageMgr.GetMutiText(attConfig.nameId) + "+" + (DataSysUser.IsAbilityTypePercentageShow(item.attrType) ? ((item.initValue + level * item.attrGrowth) / 100.0).ToString() + "%" : (item.initValue + level * item.attrGrowth).ToString());
                i++;
            }
        }
    }

    /// <summary>
    /// Quality 1 to 3 places quality + 1 stars, and quality 4 or 5 places five; any other quality
    /// adds none. The offsets are 20 units apart and centred on zero before AddStar scales them.
    /// </summary>
    private void RefreshStar(int Quality)
    {

        switch (Quality)
        {
            case 1:
                {
                    AddStar(new Vector3(-10f, 0f, 0f));
                    AddStar(new Vector3(10f, 0f, 0f));
                }
                break;
            case 2:
                {
                    AddStar(new Vector3(-20f, 0f, 0f));
                    AddStar(new Vector3(0f, 0f, 0f));
                    AddStar(new Vector3(20f, 0f, 0f));
                }
                break;
            case 3:
                {
                    AddStar(new Vector3(-30f, 0f, 0f));
                    AddStar(new Vector3(-10f, 0f, 0f));
                    AddStar(new Vector3(10f, 0f, 0f));
                    AddStar(new Vector3(30f, 0f, 0f));
                }
                break;
            case 4:
            case 5:
                {
                    AddStar(new Vector3(-40f, 0f, 0f));
                    AddStar(new Vector3(-20f, 0f, 0f));
                    AddStar(new Vector3(0f, 0f, 0f));
                    AddStar(new Vector3(20f, 0f, 0f));
                    AddStar(new Vector3(40f, 0f, 0f));
                }
                break;
        }

    }
    private void AddStar(Vector3 pos)
    {
        GameObject temp = Instantiate(Star);
        temp.SetActive(true);
        temp.transform.parent = StarParent.transform;
        temp.transform.localScale = Vector3.one;
        // Only x is scaled by starDisRate, so star spacing shrinks horizontally while y and z stay
        // as given.
        temp.transform.localPosition = new Vector3(pos.x * starDisRate, pos.y, pos.z);
    }

    /// <summary>
    /// gemID -1 hides the socket, 0 shows an empty socket by hiding its icon child, and any other
    /// value shows that gem's icon. A gem with no config leaves the socket active with its icon
    /// child as it was.
    /// </summary>
    public void RefreshSlot(int Index, int gemID)
    {
        if (gemID == -1)
        {
            GemSlots[Index].SetActive(false);
        }
        else if (gemID == 0)
        {
            GemSlots[Index].SetActive(true);
            GemSlots[Index].transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            GemSlots[Index].SetActive(true);
            var gemConfig = App.Game.ConfigureMgr.GetGemConf(gemID);
            if (gemConfig == null)
            {
                return;
            }
            GemSlots[Index].transform.GetChild(0).gameObject.SetActive(true);
            GemSlots[Index].transform.GetChild(0).GetComponent<UISprite>().spriteName = gemConfig.icon;
        }
    }

    /// <summary>
    /// 装备icon中心点击事件
    /// </summary>
    public void ClickButton()
    {
        // 索引：如果是查看其他英雄装备
        if (gameItem.SpParam == 2)
        {
            // SpParam 2 opens ArtifactAdventureListFrame with this equipment's config instead of
            // choosing the equipment.
            var artifactFrame = (LogicFrame.ArtifactAdventureListFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ArtifactAdventureListFrame);
            artifactFrame.SetEquipConfig(App.Game.ConfigureMgr.GetEquipConf(gameItem.Gid));
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactAdventureListFrame);
        }
        else
        {
            // Otherwise the whole UIGameItem travels up the hierarchy as a ChooseEquip message.
            App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUISendUpwardsMsg(this.gameObject, "ChooseEquip", gameItem));
        }
    }

    #region Unity
    protected override void Awake()
    {
        // The base Awake runs before the XDataEquipChooseItem references are copied in.
        base.Awake();

        var data = GetComponent<XDataEquipChooseItem>();
        if (data != null)
        {
            this.enabled = data.enabled;
            level = data.level;
            Star = data.Star;
            StarParent = data.StarParent;
            User = data.User;
            SuperLevel = data.SuperLevel;
            confirmButton = data.confirmButton;
            HaveHeroWearMark = data.HaveHeroWearMark;
            GemSlots = data.GemSlots;
            Atts = data.Atts;
            HeroTypeGrid = data.HeroTypeGrid;
            HeroTypeItem = data.HeroTypeItem;
            RecommendObject = data.RecommendObject;
            RecommendHighlight = data.RecommendHighlight;
        }
    }
    #endregion
}
