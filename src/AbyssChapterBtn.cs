/*
 * Drives one chapter button on the abyss map. SetConfig stores the chapter config and redraws it,
 * and from Start on the button also redraws whenever the user data system raises Change; OnDestroy
 * removes that handler. RefreshUI looks up the chapter's instance record in the abyss data system
 * to choose between the locked and unlocked groups. It also asks the active AbyssFrameWrapper
 * whether the player's level is too low, and tints the level label from the answer. Both click
 * handlers forward the config to the active AbyssField, with a flag that tells a plain click from
 * the info button.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.City;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI.Utils;
using view;

public class AbyssChapterBtn : UnityEngine.MonoBehaviour
{
    public XDataAbyssChapterBtn BaseType;
    AbyssInstanceConfig config;
    DataSysUser userData;

    void Start()
    {
        this.EnsureUserData();
        this.userData.Change += this.OnDataChange;
    }

    void Awake()
    {
        // Mirrors the enabled flag of the XDataAbyssChapterBtn on the same object, which also
        // supplies every label and group that RefreshUI writes to.
        this.BaseType = this.GetComponent<XDataAbyssChapterBtn>();
        if (this.BaseType != null)
        {
            this.enabled = this.BaseType.enabled;
        }
    }

    void OnDestroy()
    {
        if (this.userData != null)
        {
            this.userData.Change -= this.OnDataChange;
        }
    }

    void EnsureUserData()
    {
        if (this.userData == null)
        {
            this.userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        }
    }

    void OnDataChange(DataSysUser userData)
    {
        RefreshUI();
    }

    void RefreshUI()
    {
        // RefreshUI relies on config having been set by SetConfig before it runs.
        this.EnsureUserData();

        this.gameObject.name = "AbyssChapterBtn " + config.InstanceID;
        this.BaseType.TitleLabel.text = MultilanguageMgr.GetMutiText(this.config.NameID);
        // OpenLevel is shown one higher than it is stored, so OpenLevel 9 reads as 10 after the
        // localized prefix.
        this.BaseType.LevelLabel.text = MultilanguageMgr.GetMutiText("extra_level") + (config.OpenLevel + 1);

        DataSysAbyss dataSysAbyss = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ABYSS) as DataSysAbyss;

        PBViewUserAbyssInstance instanceData = dataSysAbyss.GetInstanceData(this.config.InstanceID);

        // A missing instance record counts as locked, and so does status 0; any other status
        // unlocks the chapter.
        bool isLocked = instanceData == null || instanceData.status == 0;

        this.BaseType.LockGroup.SetActive(isLocked);
        this.BaseType.UnlockGroup.SetActive(!isLocked);

        if (AbyssFrameWrapper.ActiveInstance.IsInsufficientLevel(config.OpenLevel))
        {
            this.BaseType.LevelLabel.color = UIUtils.TextRed;
        }
        else
        {
            this.BaseType.LevelLabel.color = UIUtils.TextWhite;
        }
    }

    /// <summary>
    /// 设置自己对应的副本章节的配置数据
    /// </summary>
    /// <param name="config">副本章节配置</param>
    public void SetConfig(AbyssInstanceConfig config)
    {
        this.config = config;
        this.RefreshUI();
    }

    /// <summary>
    /// 当地图按钮被点击
    /// </summary>
    public void OnClick()
    {
        if (AbyssField.ActiveField != null)
        {
            AbyssField.ActiveField.OnChapterBtn(this.config, false);
        }
    }

    public void OnInfoBtn()
    {
        if (AbyssField.ActiveField != null)
        {
            AbyssField.ActiveField.OnChapterBtn(this.config, true);
        }
    }
}
