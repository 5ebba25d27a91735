using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using config;
using UnityEngine;
using view;

/// <summary>
/// One equipment or artifact slot on a hero panel. InitHeroEquipItem sorts the gid three ways. A
/// gid of -1 shows an empty slot, with the add marker visible when the user can activate an
/// artifact for HeroGid. An equip gid takes its icon from IconAtlas and its gem or indicator state
/// from EquipState, and an artifact gid uses ArtifactAtlas. Non-empty slots then get a level label
/// and quality-based background and frame. OnClick uses the same gid test: equips open the equip
/// information frame in strengthen-only mode, while artifacts and the empty slot post an
/// "OnArtifactClickMsg" GUI message.
/// </summary>
public class HeroEquipItem : MonoBehaviour
{
    /// <summary>
    /// 装备Sprite数据
    /// </summary>
    public UIAtlas IconAtlas;
    /// <summary>
    /// 神器Sprite数据
    /// </summary>
    public UIAtlas ArtifactAtlas;
    /// <summary>
    /// 装备Icon
    /// </summary>
    public UISprite Icon;
    /// <summary>
    /// 装备品质
    /// </summary>
    public UISprite IconBackGoundTex;
    /// <summary>
    /// 装备外框
    /// </summary>
    public UISprite IconBackGound;
    /// <summary>
    /// 装备等级
    /// </summary>
    public UILabel Lv;
    /// <summary>
    /// 装备GID
    /// </summary>
    private int ItemGid;
    /// <summary>
    /// 装备ID
    /// </summary>
    private long ItemId;
    /// <summary>
    /// 装备镶嵌位置
    /// </summary>
    private int ItemLevel;
    /// <summary>
    /// 装备镶嵌激活
    /// </summary>
    public GameObject Gem;
    /// <summary>
    /// 装备是否可镶嵌
    /// </summary>
    public GameObject Indicator;
    /// <summary>
    /// 神器
    /// </summary>
    public GameObject Qua;
    /// <summary>
    /// 未使用神器
    /// </summary>
    public GameObject Add;
    // 英雄类型,用于神器操作
    public int HeroGid;

    private bool hasAssignField;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        if (DataSysUser.IsEquip(ItemGid))
        {
            // Clicks on equips do nothing while HeroListFrame.viewMulServerPvpHeros is set.
            if (HeroListFrame.viewMulServerPvpHeros) return;
            PBViewEquip Info;
            DataSysItem d = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem);
            // The bag list is rebuilt before GetEquip looks up ItemId; an id that is not found
            // leaves the click without effect.
            d.ReBuildBagList();
            Info = d.GetEquip(ItemId);
            if (Info != null)
            {
                // The click advances the newbie guide when the guide's arrow targets the weapon
                // slot path or the left-decoration slot path.
                if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "InfoPanel/bg/hero/HeroEquip/Weapon")
                    App.Game.NewbieGuideMgr.NextStep();
                if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "InfoPanel/bg/hero/HeroEquip/DecorationLeft")
                    App.Game.NewbieGuideMgr.NextStep();

                EquipInformationFrame.viewEquip = Info;
                EquipInformationFrame.OpenModel = EquipInformationFrame.OpenModeOnlyStrength;

                // When the hero information frame is open, all of that hero's equips are passed
                // along with the clicked one.
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.HeroInformationFrame))
                {
                    EquipInformationFrame.InitAllHeroEquips(HeroInformationFrame.Hero, Info);
                }
                App.Game.GUIFrameMgr.Active((int)GameFrameID.EquipInformationFrame);
            }
        }
        else if (DataSysUser.IsArtifact(ItemGid) || ItemGid == -1)
        {
            Logger.LogYellow("send OnArtifactClickMsg msg");
            App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new LittleEmpire2.GameLogic.UI.GUIMsg("OnArtifactClickMsg"));
        }
    }

    public void InitHeroEquipItem(int Gid, int Level, int EquipState, long Id = -1)
    {
        ItemGid = Gid;
        ItemLevel = Level;
        ItemId = Id;
        bool showItem = true;
        int Quality = 0;
        // CopyField runs before any widget is touched, so the references are ready even before
        // Awake.
        CopyField();
        // The empty slot hides the level label and returns before the quality sprites are set, so
        // both frames stay blank.
        if (Gid == -1)
        {
            Icon.atlas = null;
            Icon.spriteName = string.Empty;
            IconBackGoundTex.spriteName =  string.Empty;
            IconBackGound.spriteName =  string.Empty;
            if (Gem != null)
                Gem.SetActive(false);
            Indicator.SetActive(false);
            Qua.SetActive(false);
            DataSysUser du = App.Game.DataSysMgr.DataSysUser;
            if (Add != null)
                Add.SetActive(du.CanActiveArtifactForHero(this.HeroGid));
            if (Lv != null)
                Lv.gameObject.SetActive(false);
            return;
        }

        if (Add != null)
            Add.SetActive(false);

        if (DataSysUser.IsEquip(Gid))
        {
            PBEquipConf equipConf = App.Game.ConfigureMgr.GetEquipConf(Gid);
            if (equipConf != null)
            {
                Icon.atlas = IconAtlas;
                Icon.spriteName = equipConf.icon;
                Quality = equipConf.quality;
                // The Qua decoration depends on both quality and distinctionLevel.
                Qua.GetComponent<UISprite>().spriteName = UIUtils.GetFrameDecorationForEquip(equipConf.quality,equipConf.distinctionLevel);

                Gem.SetActive(false);
                Indicator.SetActive(false);

                // EquipState 1 shows Gem and 2 shows Indicator; any other value leaves both
                // hidden.
                if (EquipState == 1)
                {
                    Gem.SetActive(true);
                }
                else if (EquipState == 2)
                {
                    Indicator.SetActive(true);
                }
            }
        }
        else if (DataSysUser.IsArtifact(Gid))
        {
            PBArtifactConf arf = App.Game.ConfigureMgr.GetArtifactConf(Gid);
            if (arf != null)
            {
                Icon.atlas = ArtifactAtlas;
                Icon.spriteName = arf.icon;
                Quality = arf.quality;
                if (Gem)
                    Gem.SetActive(false);
                Indicator.SetActive(false);
                // Artifacts never show the Qua decoration.
                Qua.SetActive(false);
            }
        }

        if (Lv != null)
        {
            Lv.gameObject.SetActive(true);
            // Level is zero-based, so a Level of 0 shows "LV 1".
            Lv.text = "LV " + (Level + 1).ToString();
        }
        // Quality stays 0 when the config is missing or the gid is neither an equip nor an
        // artifact, so the frames fall back to the quality-0 sprites.
        IconBackGoundTex.spriteName = UIUtils.GetBackgroundNameByQuality(Quality);
        // MarkAsChanged makes NGUI rebuild the widget with the new sprite name.
        IconBackGoundTex.MarkAsChanged();
        IconBackGound.spriteName = UIUtils.GetSpriteNameByQuality(Quality);
        IconBackGound.MarkAsChanged();
    }


    #region 重构后的代码
    private void Awake()
    {
        CopyField();
    }
    /// <summary>
    /// Guarded by hasAssignField, so repeated calls from Awake and InitHeroEquipItem copy the
    /// references only once.
    /// </summary>
    private void CopyField()
    {
        if (hasAssignField)
        {
            return;
        }
        XDataHeroEquipItem xdata = GetComponent<XDataHeroEquipItem>();
        if (xdata != null)
        {
            enabled = xdata.enabled;
            IconAtlas = xdata.IconAtlas;
            ArtifactAtlas = xdata.ArtifactAtlas;
            Icon = xdata.Icon;
            IconBackGoundTex = xdata.IconBackGoundTex;
            IconBackGound = xdata.IconBackGound;
            Gem = xdata.Gem;
            Indicator = xdata.Indicator;
            Lv = xdata.Lv;
            Qua = xdata.Qua;
            Add = xdata.Add;
        }
        hasAssignField = true;
    }
    #endregion 
}
