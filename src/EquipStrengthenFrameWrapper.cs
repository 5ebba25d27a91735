/*
 * Fills an equipment-enhancement panel for one equipment instance: its icon and quality-coloured
 * name, its current level, the level cap derived from the user's level, a row of stars for its
 * quality, each attribute's value before and after one more level, and the gold cost coloured by
 * whether the user can afford it. InitUI is the entry point and calls RefreshIcon, RefreshStar and
 * RefreshEquipAtt, which all read configuration through App.Game. Awake may replace every widget
 * reference with those from an XDataEquipStrengthenFrameWrapper on the same object, so it has to
 * run before InitUI. CloseUI hides the frame through the GUI frame manager.
 */
using config;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI.Utils;
using UnityEngine;
using view;

public class EquipStrengthenFrameWrapper : MonoBehaviour
{
    public UISprite Icon;
    public UISprite IconBackGound;
    public UISprite IconBackGoundTex;
    public UILabel EquipName;
    public UILabel Level;
    public UILabel MaxLevel;
    public UILabel User;
    public GameObject Star;
    public GameObject StarParent;
    public UILabel BeforeLevel;
    public UILabel AfterLevel;
    public UILabel Gold;
    public UILabel[] AttNames;
    public UILabel[] AttBefore;
    public UILabel[] AttAfter;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Each widget is null-checked, so a panel without one of them simply skips it; the single
    /// quality value picks the frame sprite, the background sprite and the name colour.
    /// </summary>
    void RefreshIcon(string icon, string name, int quality)
    {
        if (null != Icon)
        {
            Icon.spriteName = icon;
        }

        //装备背景
        if (null != IconBackGound)
        {
            IconBackGound.spriteName = UIUtils.GetSpriteNameByQuality(quality);
        }

        //装备背景图片
        if (null != IconBackGoundTex)
        {
            IconBackGoundTex.spriteName = UIUtils.GetBackgroundNameByQuality(quality);
        }

        //装备名称
        if (null != EquipName)
        {
            EquipName.text = name;
            EquipName.color = UIUtils.GetQualityColor(quality);
        }
    }

    void InitUI(PBViewEquip viewEquip)
    {
        var equipConf = App.Game.ConfigureMgr.GetEquipConf(viewEquip.gid);

        RefreshIcon(equipConf.icon, MultilanguageMgr.GetMutiText(equipConf.nameId), equipConf.quality);

        // Levels are stored zero-based and shown one-based, so level 0 displays as "Lv.1".
        Level.text = "Lv." + (viewEquip.level + 1);

        var dataSystemUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        // The cap shown is the user's zero-based level plus one, inserted into a localized format
        // string.
        MaxLevel.text = string.Format(MultilanguageMgr.GetMutiText("equip_strengthen_max_level"), dataSystemUser.ViewUser.level + 1);

        RefreshStar(equipConf.quality);

        RefreshEquipAtt(viewEquip.gid, viewEquip.level);

        // 强化所需金钱
        var equipEnhance = App.Game.ConfigureMgr.Cfg.equipEnhanceConfs;
        if (null != equipEnhance)
        {
            // The cost table is indexed by the current zero-based level, so entry 0 is the price
            // of going from Lv.1 to Lv.2; if the user's gold is below it, the text turns reddish
            // orange.
            if (dataSystemUser.ViewUser.gold < equipEnhance.enhanceGold[viewEquip.level])
            {
                Gold.color = new Color(1f, 0.2509804f, 0.0f);
            }
            else
            {
                Gold.color = Color.white;
            }
            Gold.text = equipEnhance.enhanceGold[viewEquip.level].ToString();
        }
        else
        {
            Gold.text = string.Empty;
        }
    }

    /// <summary>
    /// Each value is initValue + level * attrGrowth, and the "after" value uses level + 1: with
    /// init 500, growth 50 and level 2 that gives 600 and 650, or "6%" and "6.5%" for percentage
    /// types, which are divided by 100.
    /// </summary>
    void RefreshEquipAtt(int gid, int level)
    {
        BeforeLevel.text = "Lv." + (level + 1);
        AfterLevel.text = "Lv." + (level + 2);

        var equipConf = App.Game.ConfigureMgr.GetEquipConf(gid);
        if (null == equipConf)
            return;
        int i = 0;
        foreach (var attr in equipConf.attrList)
        {
            // Returning here stops at the last label slot, so any further attributes are not shown
            // and the clearing loop below does not run.
            if (i >= AttNames.Length)
                return;

            var attribute = App.Game.ConfigureMgr.GetAttributeConf(attr.attrType);
            AttNames[i].text = MultilanguageMgr.GetMutiText(attribute.nameId);
            AttBefore[i].text = DataSysUser.IsAbilityTypePercentageShow(attr.attrType) ? ((attr.initValue + level * attr.attrGrowth) / 100.0) + "%" : (attr.initValue + level * attr.attrGrowth) + "";
            AttAfter[i].text = DataSysUser.IsAbilityTypePercentageShow(attr.attrType) ? ((attr.initValue + (level + 1) * attr.attrGrowth) / 100.0) + "%" : (attr.initValue + (level + 1) * attr.attrGrowth) + "";
            ++i;
        }

        // Blanks the unused rows so text left over from previously shown equipment does not
        // remain.
        for (int j = i; j < AttNames.Length; ++j)
        {
            AttNames[j].text = string.Empty;
            AttBefore[j].text = string.Empty;
            AttAfter[j].text = string.Empty;
        }
    }
    /// <summary>
    /// Old stars are destroyed first, then quality + 1 stars are placed 20 units apart and centred
    /// on zero; quality 5 gets the same five stars as 4, and any other value leaves the row empty.
    /// </summary>
    void RefreshStar(int Quality)
    {
        NGUITools.DestroyChildren(StarParent.transform);
        switch (Quality)
        {
            case 1:
                {
                    AddStar(new Vector3(-10, 0, 0));
                    AddStar(new Vector3(10, 0, 0));
                }
                break;
            case 2:
                {
                    AddStar(new Vector3(-20, 0, 0));
                    AddStar(new Vector3(0, 0, 0));
                    AddStar(new Vector3(20, 0, 0));
                }
                break;
            case 3:
                {
                    AddStar(new Vector3(-30, 0, 0));
                    AddStar(new Vector3(-10, 0, 0));
                    AddStar(new Vector3(10, 0, 0));
                    AddStar(new Vector3(30, 0, 0));
                }
                break;
            case 4:
            case 5:
                {
                    AddStar(new Vector3(-40, 0, 0));
                    AddStar(new Vector3(-20, 0, 0));
                    AddStar(new Vector3(0, 0, 0));
                    AddStar(new Vector3(20, 0, 0));
                    AddStar(new Vector3(40, 0, 0));
                }
                break;
        }

    }
    void AddStar(Vector3 pos)
    {
        // Star acts as a template that is cloned, and the clone is activated because the template
        // itself may be inactive.
        var newStar = Instantiate(Star);
        newStar.SetActive(true);
        newStar.transform.parent = StarParent.transform;
        // Scale is reset after re-parenting so the clone keeps unit size under StarParent.
        newStar.transform.localScale = Vector3.one;
        newStar.transform.localPosition = pos;
    }

    public void CloseUI()
    {
        App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.EquipStrengthenFrame, false);
    }

    void Awake()
    {
        // When this component is present, it overrides the enabled state and every serialized
        // reference before Start runs.
        XDataEquipStrengthenFrameWrapper xdata = GetComponent<XDataEquipStrengthenFrameWrapper>();
        if (xdata != null)
        {
            enabled = xdata.enabled;
            Icon = xdata.Icon;
            IconBackGound = xdata.IconBackGound;
            IconBackGoundTex = xdata.IconBackGoundTex;
            EquipName = xdata.EquipName;
            Level = xdata.Level;
            MaxLevel = xdata.MaxLevel;
            User = xdata.User;
            Star = xdata.Star;
            StarParent = xdata.StarParent;
            BeforeLevel = xdata.BeforeLevel;
            AfterLevel = xdata.AfterLevel;
            Gold = xdata.Gold;
            AttNames = xdata.AttNames;
            AttBefore = xdata.AttBefore;
            AttAfter = xdata.AttAfter;
        }
    }
}
