/*
 * Drives one level button inside an abyss chapter. SetConfig stores the level config and calls
 * RefreshUI, and RefreshUI runs again on every Change event of the abyss data system; that handler
 * is added in Start and removed in OnDestroy. RefreshUI shows the group that matches the level
 * type and fills in the index label and the stars. For elite and boss levels it loads a monster
 * model asynchronously, and it also marks the current level. OnClick opens the level frame only
 * for level IDs at or below the instance's current level ID, and shows a toast otherwise, so level
 * IDs are compared as plain numbers.
 */
using System;
using LittleEmpire2;
using LittleEmpire2.GameLogic.City;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.UnityEx;
using UnityEngine;

public class AbyssLevelBtn : MonoBehaviour
{
    public XDataAbyssLevelBtn BaseType;
    AbyssInstanceLevelConfig config;

    DataSysAbyss abyssData;

    GameObject monsterModel;

    void Start()
    {
        this.EnsureAbyssData();
        this.abyssData.Change += this.OnDataChange;
    }

    void Awake()
    {
        this.BaseType = this.GetComponent<XDataAbyssLevelBtn>();
        if (this.BaseType != null)
        {
            this.enabled = this.BaseType.enabled;
        }
    }

    void OnDestroy()
    {
        if (this.abyssData != null)
        {
            this.abyssData.Change -= this.OnDataChange;
        }
    }

    void OnClick()
    {
        Logger.LogYellow("Abyss level button clicked.");
        if (this.config != null)
        {
            // If the current ID is 1003, clicking level 1004 shows the toast, while levels up to
            // 1003 open AbyssLevelFrame.
            int curLvID = this.abyssData.GetCurrentLevelID(this.config.InstanceID);

            if (this.config.LevelID > curLvID)
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1882"));
                return;
            }
            AbyssLevelFrame.ShowFrame(this.config);
        }
        else
        {
            Logger.LogWarning("No config of clicked level button");
        }
    }

    bool IsCurrentLevel()
    {
        Logger.LogYellow("Level Btn#" + this.config.LevelID + ", current Level of Instance #" + this.config.InstanceID + ": "
        + this.abyssData.GetCurrentLevelID(this.config.InstanceID));
        var userDataInstance = this.abyssData.GetInstanceData(this.config.InstanceID);
        // True only when the instance record exists, has status 1 and its levelId is this button's
        // level.
        return userDataInstance != null && userDataInstance.status == 1 && userDataInstance.levelId == this.config.LevelID;
    }

    void EnsureAbyssData()
    {
        if (this.abyssData == null)
        {
            this.abyssData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ABYSS) as DataSysAbyss;
        }
    }

    void OnDataChange(DataSysAbyss abyssData)
    {
        RefreshUI();
    }

    void RefreshUI()
    {
        // The int Type is cast to the protobuf enum. NonBossLevelGroup is active for both normal
        // and elite levels.
        var levelType = (global::config.PBAbyssInstanceConf.PBAbyssInstanceType)this.config.Type;

        this.BaseType.EliteLevelGroup.SetActive(levelType == global::config.PBAbyssInstanceConf.PBAbyssInstanceType.ELITE);
        this.BaseType.BossLevelGroup.SetActive(levelType == global::config.PBAbyssInstanceConf.PBAbyssInstanceType.BOSS);
        this.BaseType.NormalLevelGroup.SetActive(levelType == global::config.PBAbyssInstanceConf.PBAbyssInstanceType.NORMAL);
        this.BaseType.NonBossLevelGroup.SetActive(levelType != global::config.PBAbyssInstanceConf.PBAbyssInstanceType.BOSS);

        // GetLevelIndex counts from zero, so the first level shows "1".
        this.BaseType.IndexLabel.text = (App.Game.ConfigureMgr.AbyssInstanceConfigMgr.GetLevelIndex(this.config) + 1).ToString();

        this.EnsureAbyssData();

        int numStars = abyssData.GetLevelStar(this.config.LevelID);

        Logger.LogCyan("Level Index: " + this.BaseType.IndexLabel.text + ", star count: " + numStars);

        // The first numStars sprites are lit and the rest are grayed, so 2 stars on a 3-star row
        // gives lit, lit, gray. The first loop indexes Stars directly, so numStars must not exceed
        // Stars.Length.
        for (int star = 0; star < numStars; ++star)
        {
            this.BaseType.Stars[star].spriteName = "icon_pve_level";
        }
        for (int star = numStars; star < this.BaseType.Stars.Length; ++star)
        {
            this.BaseType.Stars[star].spriteName = "icon_pve_level_gray";
        }

        // Only elite and boss levels get a 3D monster model; the callback runs later, possibly
        // after this button is gone.
        if (levelType != global::config.PBAbyssInstanceConf.PBAbyssInstanceType.NORMAL)
        {
            CharacterObjLoader.Instance.InstantiateModel(this.config.MonsterGid, this.transform,
                (GameObject obj) =>
                {
                    // Unity's overloaded equality makes this false once the component has been
                    // destroyed, so a late callback leaves the button alone.
                    if (this != null)
                    {
                        if (App.Game.GameStateMgr.ActiveState is LittleEmpire2.GameLogic.GameState.Battle3DState)
                        {
                            // 当前状态如果是3D战斗,那么删除,防止因为这个角色的隐藏导致没有能够正确显示战斗背景.
                            obj.transform.parent = null;
                            Destroy(obj);
                        }
                        else
                        {
                            var warriorConf = App.Game.ConfigureMgr.GetWarriorConf(this.config.MonsterGid);
                            // The scale is the warrior's uiSize times 150 for bosses and 130
                            // otherwise. With uiSize 0.8 a boss gets 120, is raised by 0.3 of that
                            // (36 units) and is placed at z -5.
                            float objScale = warriorConf.uiSize * (levelType == global::config.PBAbyssInstanceConf.PBAbyssInstanceType.BOSS ? 150f : 130f);
                            obj.SetLayerRecursively(LayerMask.NameToLayer("GUI"));
                            obj.transform.localPosition = new Vector3(0f, 0.3f * objScale, -5f);
                            obj.transform.localScale = Vector3.one * objScale;
                            // Every refresh can load another model, so the previous model is
                            // destroyed and the newest one is kept; the inequality check keeps the
                            // object just received if the loader handed back the same one.
                            if (this.monsterModel != null && this.monsterModel != obj)
                            {
                                Destroy(this.monsterModel);
                            }
                            this.monsterModel = obj;
                        }
                    }
                }
                );
        }

        bool isCurrentLevel = this.IsCurrentLevel();
        this.BaseType.CurrentLevelIndicatorObj.SetActive(isCurrentLevel);

        this.BaseType.BossGlowObj.SetActive(isCurrentLevel);
        this.BaseType.NonBossGlowObj.SetActive(isCurrentLevel);

        int curLevelID = this.abyssData.GetCurrentLevelID(this.config.InstanceID);
        // A level at or after the current level ID gets icon_adventure01, and an earlier level
        // gets icon_adventure02. With current ID 5, levels 5 and up show 01 and level 4 shows 02.
        this.BaseType.DotSprite.spriteName = (curLevelID <= config.LevelID) ? "icon_adventure01" : "icon_adventure02";
    }

    /// <summary>
    /// 设置自己关卡按钮对应的 AbyssInstanceLevelConfig 配置
    /// </summary>
    /// <param name="config"></param>
    public void SetConfig(AbyssInstanceLevelConfig config)
    {
        this.config = config;
        this.RefreshUI();
    }
}
