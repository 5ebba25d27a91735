using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using config;
using view;
using ProtoBuf;

/// <summary>
/// A row in a hero chooser with three modes set by type. Normal rows ignore clicks, while
/// altar-hero and altar-soul rows add an item to HeroAltarFrame's choice or remove it. The soul
/// overload of InitHeroChooseItem builds a hero view from the soul's config so the row represents
/// that hero, then turns on the soul flag and count. SoulNumberSet shows the count held minus the
/// count placed, and marks the row selected when any are placed. After each click the chooser
/// frame's selected count is refreshed. Awake copies references from XDataHeroChooseItem and makes
/// sure the progress objects carry a ProgressBarView.
/// </summary>
public class HeroChooseItem : MonoBehaviour
{
    /// <summary>
    /// These values are compared against type; a row counts as normal unless its type is set
    /// otherwise.
    /// </summary>
    public static int TypeForNormal = 1;
    public static int TypeForAltarHero = 2;
    public static int TypeForAltarSoul = 3;

    public PBViewHero Info;
    public GameObject GOSelected;
    public GameObject GOSoulFlag;
    public UILabel LabelSoulNumber;
    // 是否是将灵
    private PBViewSoulFragment pbSoul;

    public UISprite HeadIcon;         //头像
    public UISprite LevelIcon;
    public UILabel Level;             //等级
    public UILabel Name;              //名字
    public UISprite BackIcon;

    public GameObject IconView;
    public GameObject DeadMask;

    public ProgressBarView hpProgress;
    public ProgressBarView energyProgress;

    public int type = TypeForNormal;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 设置将灵数量
    /// </summary>
    /// <param name="soulGid"></param>
    /// <param name="soulTotalCount"></param>
    public void SoulNumberSet(int soulGid, int soulTotalCount)
    {
        // For example, with 10 held and 4 placed on the altar, the label shows "6" and the row is
        // selected.
        int currentSoulNum = HeroAltarFrame.Instance.GetSoulNumber(soulGid);
        LabelSoulNumber.text = (soulTotalCount - currentSoulNum).ToString();
        SetSelected(currentSoulNum > 0);
    }

    /// <summary>
    /// 初始化将灵
    /// </summary>
    /// <param name="pbSoul"></param>
    public void InitHeroChooseItem(PBViewSoulFragment pbSoul)
    {
        this.pbSoul = pbSoul;
        PBSoulFragmentConf soulFragmentConf = App.Game.ConfigureMgr.GetSoulConf(pbSoul.gid);

        // For an unknown soul gid the row keeps only pbSoul, and the soul flag and count are not
        // shown.
        if (soulFragmentConf == null)
        {
            return;
        }

        PBViewHero pbHero = new PBViewHero();
        // The built hero has level and upgrade zero and the hero gid that the soul recruits.
        pbHero.upgrade = 0;
        pbHero.gid = soulFragmentConf.recruitHeroId;
        pbHero.level = 0;
        InitHeroChooseItem(pbHero);

        //将灵角标
        GOSoulFlag.SetActive(true);
        LabelSoulNumber.gameObject.SetActive(true);

        SoulNumberSet(pbSoul.gid, pbSoul.count);
    }

    /// <summary>
    /// 设置Item焦点
    /// </summary>
    /// <param name="selected"></param>
    public void SetSelected(bool selected)
    {
        GOSelected.SetActive(selected);
    }

    public void InitHeroChooseItem(PBViewHero In)
    {
        Info = In;
    }

    private Color GetQualityColor(int Quality)
    {
        return UIUtils.GetQualityColor(Quality);
    }

    private Color GetLvQualityColor(int Quality)
    {
        Color color = Color.white;
        //白 灰色 绿色 蓝色 紫色 橙色
        switch (Quality)
        {
            // Quality 0 and 1 map to white, 2 to green and 3 to blue; 4 and 5 share the same
            // purple, and any other value stays white.
            case 0://白
            case 1://灰色
                color = new Color(1f, 1f, 1);
                break;
            case 2://绿色
                color = new Color(0.34117648f, 0.72156864f, 0f);
                break;
            case 3://蓝色
                color = new Color( 16f / 255f, 89f / 255f, 153f / 255f);
                break;
            case 4://紫色
            case 5://橙色
                color = new Color(0.7176471f, 0f, 0.8784314f);
                break;
        }
        return color;
    }

    /// <summary>
    /// In the altar's chooser a tap puts the row's hero or soul into the altar's choice, or takes it
    /// out when chosen; a soul goes in with all held, up to MaxSetSoulCount, as AutoSelect gives it.
    /// Normal rows are left to HeroToBattleBtn.
    /// </summary>
    void OnClick()
    {
        if (type == TypeForNormal)
        {
            return;
        }
        // A soul row is keyed in the altar by its soul fragment, and a hero row by its hero view.
        IExtensible item = (type == TypeForAltarSoul) ? pbSoul : Info;
        // count stays 0 when the item is already on the altar, and passing 0 takes it out.
        int count = 0;
        if (!HeroAltarFrame.Instance.ContainsItem(item))
        {
            // A full altar takes nothing more.
            if (HeroAltarFrame.Instance.GetAlreadyCount() >= HeroAltarFrame.MaxUIPosition)
            {
                return;
            }
            var dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            // A soul goes in with the smaller of the cap and the number held, for example 3 when 3
            // are held and the cap is 5.
            count = (type == TypeForAltarSoul) ? Mathf.Min(HeroAltarFrame.MaxSetSoulCount, dataSysUser.GetSoulNumber(pbSoul.gid)) : 1;
        }
        HeroAltarFrame.Instance.SetNumberChange(item, count);

        if (type == TypeForAltarSoul)
        {
            // Soul rows recompute their label and selection from the altar instead of using count
            // directly.
            SoulNumberSet(pbSoul.gid, pbSoul.count);
        }
        else
        {
            SetSelected(count > 0);
        }
        HeroAltarChooseFrame.Instance.SetSelectedNumber();
    }

    #region 重构后的代码
    private void Awake()
    {
        XDataHeroChooseItem xdata = GetComponent<XDataHeroChooseItem>();
        if (xdata != null)
        {
            enabled = xdata.enabled;
            Info = xdata.Info;
            GOSelected = xdata.GOSelected;
            GOSoulFlag = xdata.GOSoulFlag;
            LabelSoulNumber = xdata.LabelSoulNumber;
            type = xdata.type;
            HeadIcon = xdata.HeadIcon;
            LevelIcon = xdata.LevelIcon;
            Level = xdata.Level;
            Name = xdata.Name;
            BackIcon = xdata.BackIcon;
            IconView = xdata.IconView;
            DeadMask = xdata.DeadMask;
            if (xdata.hpProgress != null)
            {
                // A ProgressBarView is added when the referenced object has none, so these fields
                // are non-null whenever the data component references an object.
                hpProgress = xdata.hpProgress.gameObject.GetComponent<ProgressBarView>();
                if (hpProgress == null)
                {
                    hpProgress = xdata.hpProgress.gameObject.AddComponent<ProgressBarView>();
                }
            }

            if (xdata.energyProgress != null)
            {
                energyProgress = xdata.energyProgress.gameObject.GetComponent<ProgressBarView>();
                if (energyProgress == null)
                {
                    energyProgress = xdata.energyProgress.gameObject.AddComponent<ProgressBarView>();
                }
            }
        }
    }
    #endregion
}
