/*
 * Drives one numbered glyph slot of a hero. InitHeroGlyphItem reads the user and warrior data,
 * decides whether the slot is opened, locked by hero level, or ready to unlock, and whether a
 * glyph is equipped. It then toggles the lock, the plus icon and the glyph visuals to match.
 * OnClick branches on that cached state. For opened slots it stores the hero id, the slot and the
 * glyph id in static fields of HeroInformationFrame, then activates the detail frame or the select
 * frame. For an unlockable slot it asks for gold confirmation and sends an open-slot request whose
 * non-null reply re-runs InitHeroGlyphItem. InitHeroGlyphItem must run before any click, because
 * OnClick reads the cached hero.
 */
using System.Collections.Generic;
using config;
using view;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.UI.Utils;
using UnityEngine;

public class HeroGlyphItem : MonoBehaviour
{
    /// <summary>
    /// 图腾槽位（等级）
    /// </summary>
    public int glyphSlot;

    public UIAtlas IconAtlas;

    public GameObject glyphGo;      //生机显示

    public GameObject lockGo;       //锁定显示
    public UISprite addIcon;        //“+”号
    public UISprite lockIcon;       //锁定
    public UILabel lockLabel;       //锁定文字
    public UISprite glyphQuality;   //生机背景框
    public UISprite glyphIcon;      //生机图片
    public UISprite glyphSpecialBoard;  //生机特殊背景框
    public UISprite glyphSpecialIcon;   //生机特殊图标

    private int glyphGid;   //生机gid
    private long glyphId;   //生机id
    private bool opened;    //是否已开启
    /// <summary>
    /// Set by InitHeroGlyphItem. OnClick reads this flag only when the slot is not opened.
    /// </summary>
    private bool heroLvEngoughOpen;    //激活等级到了，出现激活机会
    private bool equiped;   //是否已装备生机
    /// <summary>
    /// Cached by InitHeroGlyphItem. OnClick dereferences it without a null check.
    /// </summary>
    private PBViewHero hero;
    private PBGlyphOpenConf glyphOpenConf;
    private DataSysUser userData;

    public int HeroGid = 0;

    void Start()
    {
        // InitHeroGlyphItem reloads both of these values, so it does not depend on Start having
        // run.
        glyphOpenConf = App.Game.ConfigureMgr.GetGlyphOpenConf();
        userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        // Re-fetched so the glyph lists below reflect the data at click time.
        userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

        if (opened)
        {
            //已经开启

            HeroInformationFrame.operGlyphHeroId = hero.id;
            // The frames activated below learn which hero, slot and glyph to act on through these
            // static fields, so the fields must be set before Active is called.
            HeroInformationFrame.operGlyphSlot = glyphSlot;

            if (equiped)
            {
                //已有生机
                HeroInformationFrame.operGlyphId = glyphId;
                App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroGlyphInfoFrame);   //打开查看详情界面
            }
            else
            {
                //还未装备生机
                //打开图腾背包界面

                List<int> equipedGidList = new List<int>();
                // Collects the gids already on this hero, so that an idle glyph of the same kind
                // is not counted as insertable.
                List<PBViewGlyph> arr = userData.GetGlyphsWithHeroId(hero.id);
                foreach (PBViewGlyph item in arr)
                {
                    equipedGidList.Add(item.gid);
                }

                //大于等级的生机   (查看是否有插入此生机的可能)
                bool openGlyphListshow = false;
                foreach (PBViewGlyph item in userData.GetAllIdleGlyph())
                {
                    if (equipedGidList.Contains(item.gid))
                    {
                        //已装备
                        continue;
                    }
                    PBGlyphConf glyphConf = App.Game.ConfigureMgr.GetGlyphConf(item.gid);
                    // An empty heroIds list means the glyph fits any hero. Otherwise the hero's
                    // gid must be listed, and the hero's level must reach heroLevel.
                    if (glyphConf.heroIds.Contains(hero.gid) || glyphConf.heroIds.Count == 0)
                    {
                        if (hero.level >= glyphConf.heroLevel)
                        {
                            openGlyphListshow = true;
                            break;   //说明有生机可插入，不必再继续判断
                        }
                    }
                }

                if (openGlyphListshow)
                {
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.GlyphSelectFrame);       //打开选择生机界面
                }
                else
                {
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1879"));         //您暂时没有符合该枪兵等级的生机，快通过生机冒险获得吧！
                }
            }
        }
        else
        {
            if (heroLvEngoughOpen)
            {
                //激活等级达到，可以出现激活机会             
                if (glyphSlot != userData.GetHeroGlyphCountByGid(hero.gid) + 1)
                {
                    // Slots open strictly in sequence. With 2 slots opened, only slot 3 can be
                    // opened, so clicking slot 4 shows this toast and nothing is sent.
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1906"));
                    return;
                }
                //需要花费金币才能开启
                float golds = glyphOpenConf.golds[glyphSlot - 1];
                // The cost comes from golds[glyphSlot - 1], so slot 1 uses golds[0]. If gold is
                // short, the dialog leads only to the shop handler and no open request is sent.
                if (userData.ViewUser.gold < golds)
                {
                    //金币不足，弹出前往充值界面
                    UICommon.ShowCommonDlg(string.Format(MultilanguageMgr.GetMutiText("text_1873"), golds), delegate(bool confirm)
                        {
                            if (confirm)
                            {
                                ShopFrame.Instance.DealInsufficientGold();
                            }
                        }, true);
                    return;
                }
                string tips = string.Format(MultilanguageMgr.GetMutiText("text_1873"), glyphOpenConf.golds[glyphSlot - 1]);
                UICommon.ShowCommonDlg(tips, delegate(bool confirm)
                   {
                       if (confirm)
                       {
                           // The request goes out only after the player confirms. A non-null reply
                           // re-runs the initialisation, which now sees this slot as opened.
                           LittleEmpire2.GameLogic.HttpMsgSender.Http_HeroManagemnet_Sender.SendHeroGlyphOpenSlotRequest(hero.id, glyphSlot, (req, msg) =>
                               {
                                   if (msg != null)
                                   {
                                       InitHeroGlyphItem(hero.gid);    //刷新UI
                                   }
                               });
                       }
                   }, true);
            }
            else
            {
                //激活等级未达到，不能开启此栏位
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_414") + ":" + (glyphOpenConf.heroLevels[glyphSlot - 1] + 1));       //枪兵达到%级可开启
            }
        }


    }

    /// <summary>
    /// 初始化枪兵对应图腾槽位
    /// </summary>
    /// <param name="heroGid"></param>
    public long InitHeroGlyphItem(int heroGid)
    {
        // Called first so the UI references are in place even if this method runs before Awake.
        // The hasAssignField flag makes repeat calls no-ops.
        CopyField();
        glyphOpenConf = App.Game.ConfigureMgr.GetGlyphOpenConf();
        userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        long retGlyphId = 0;

        DataSysWarrior datasTotal = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
        // Find returns null when the user has no hero with this gid, and the following lines
        // dereference hero.
        hero = userData.ViewUser.heroes.Find(t => t.gid == heroGid);
        // The level is read from the warrior data system, not from the user's hero view.
        int curheroLevel = datasTotal.GetHero(hero.id).level;
        // Slots 1 through the opened count are open. For example, a count of 2 opens slots 1 and 2
        // only.
        opened = (glyphSlot <= userData.GetHeroGlyphCountByGid(heroGid));
        if (!opened)
        {
            lockGo.SetActive(true);   //锁定显示
            lockIcon.gameObject.SetActive(true);

            if (curheroLevel < glyphOpenConf.heroLevels[glyphSlot - 1])
            {
                //枪兵未到达开启之前的等级
                lockLabel.gameObject.SetActive(true);
                // Displayed as the configured level plus one, so 9 is shown as 10. This matches
                // the +1 offset used when hero levels are displayed.
                lockLabel.text = MultilanguageMgr.GetMutiText("text_414") + ":" + (glyphOpenConf.heroLevels[glyphSlot - 1] + 1);   

                heroLvEngoughOpen = false;
            }
            else
            {
                //枪兵等级满足，可开启
                lockLabel.gameObject.SetActive(false);

                heroLvEngoughOpen = true;
            }

            glyphGo.SetActive(false);
            addIcon.gameObject.SetActive(false);

            // Locked slots return 0.
            return retGlyphId;
        }

        heroLvEngoughOpen = true;
        lockGo.SetActive(false);
        // A returned glyph whose gid is 0 is handled the same way as no glyph.
        PBViewGlyph selGlyph = userData.GetEquipedGlyph(userData.GetHeroIdByHeroGid(heroGid), glyphSlot);
        if (selGlyph != null)
        {
            glyphGid = selGlyph.gid;
            glyphId = selGlyph.id;
            // The equipped glyph's id is the return value; every other path returns 0.
            retGlyphId = selGlyph.id;

            //已装备生机
            if (glyphGid != 0)
            {
                equiped = true;
                addIcon.gameObject.SetActive(false);

                glyphGo.SetActive(true);
                PBGlyphConf glyphConf = App.Game.ConfigureMgr.GetGlyphConf(glyphGid);

                glyphQuality.atlas = IconAtlas;
                glyphQuality.spriteName = UIUtils.GetGlyphQualitySpriteName(glyphConf.quality);

                UIUtils.SetGlyphIconInfo(glyphConf, glyphIcon, glyphSpecialBoard, glyphSpecialIcon);
            }
            else
            {
                //未装备生机
                equiped = false;
                glyphGo.SetActive(false);
                addIcon.gameObject.SetActive(true);
            }
        }
        else
        {
            //未装备生机
            equiped = false;
            glyphGo.SetActive(false);
            addIcon.gameObject.SetActive(true);
        }

        return retGlyphId;
    }

    void Awake()
    {
        CopyField();
    }

    bool hasAssignField = false;
    /// <summary>
    /// UI编辑器会为引用括号赋值，赋值的数目取决于所设置的query的数目
    /// 这里赋值的时机是函数入口（放在Start或Awake中是不行的，因为没有机会移动到UI编辑器中加载后面的元素）
    /// 因此不能保证所有的变量都已赋值
    /// </summary>
    void CopyField()
    {
        if (hasAssignField)
            return;
        XDataHeroGlyphItem data = GetComponent<XDataHeroGlyphItem>();
        if (data != null)
        {
            // Copies the component's enabled state along with the references.
            enabled = data.enabled;
            glyphSlot = data.glyphSlot;
            IconAtlas = data.IconAtlas;
            glyphGo = data.glyphGo;
            lockGo = data.lockGo;
            addIcon = data.addIcon;
            lockIcon = data.lockIcon;
            lockLabel = data.lockLabel;
            glyphQuality = data.glyphQuality;
            glyphIcon = data.glyphIcon;
            glyphSpecialBoard = data.glyphSpecialBoard;
            glyphSpecialIcon = data.glyphSpecialIcon;
        }
        hasAssignField = true;
    }
}
