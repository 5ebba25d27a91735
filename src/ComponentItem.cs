/*
 * Shows one combination entry chosen by id. It first blanks every icon, grade and background
 * sprite, then checks the id against two configs. For a hero artifact entry it shows the
 * artifact's icon and quality sprites and greys the group background and description when the
 * combination is not active for HeroInformationFrame.Hero. For a hero team entry it fills up to
 * five hero portraits. Both checks always run, so when an id matches both, the team entry's name,
 * description and colours are the ones left.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using UnityEngine;

public class ComponentItem : MonoBehaviour {
    //郡二ID
    private int ComponentId;

    public UILabel Name;
    public UILabel Desc;

    public UISprite EquipIcon;
    public UISprite EquipLevel;
    public UISprite EquipBack;

    public UISprite Icon1;
    public UISprite Level1;
    public UISprite Back1;

    public UISprite Icon2;
    public UISprite Level2;
    public UISprite Back2;

    public UISprite Icon3;
    public UISprite Level3;
    public UISprite Back3;

    public UISprite Icon4;
    public UISprite Level4;
    public UISprite Back4;

    public UISprite Icon5;
    public UISprite Level5;
    public UISprite Back5;

    public UISprite GroupBack1;
    public UISprite GroupBack2;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// Blanking first means slots without data stay empty, including ones left over from an earlier
    /// id.
    /// </summary>
    private void InitComponentItem(int Id) {
        ComponentId = Id;

        //初始化英雄信息
        EquipIcon.spriteName = string.Empty;
        EquipLevel.spriteName = string.Empty;
        EquipBack.spriteName = string.Empty;

        //组二装备
        Icon1.spriteName = string.Empty;
        Level1.spriteName = string.Empty;
        Back1.spriteName = string.Empty;

        Icon2.spriteName = string.Empty;
        Level2.spriteName = string.Empty;
        Back2.spriteName = string.Empty;

        Icon3.spriteName = string.Empty;
        Level3.spriteName = string.Empty;
        Back3.spriteName = string.Empty;

        Icon4.spriteName = string.Empty;
        Level4.spriteName = string.Empty;
        Back4.spriteName = string.Empty;

        Icon5.spriteName = string.Empty;
        Level5.spriteName = string.Empty;
        Back5.spriteName = string.Empty;

        //郡二ID是否为装备ID
        DataSysWarrior _DataSysWarrior = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR)
            as DataSysWarrior;
        var HeroArtifactConf = App.Game.ConfigureMgr.GetHeroArtifactConf(Id);
        if (null != HeroArtifactConf) {
            // Activity is checked for the hero held by HeroInformationFrame.Hero, not for any hero
            // passed in.
            bool bIsActive = _DataSysWarrior.IsActiveCompositeId(
                HeroInformationFrame.Hero,
                Id);
            if (!bIsActive) {
                GroupBack1.color = Color.gray;
                Desc.color = Color.gray;
            } else {
                GroupBack1.color = Color.white;
                Desc.color = Color.white;
            }


            Name.text = MultilanguageMgr.GetMutiText(HeroArtifactConf.nameId);
            Desc.text = MultilanguageMgr.GetMutiText(HeroArtifactConf.discriptionId);
            // The icon comes from the artifact named by itemId; its quality picks both the grade
            // and the background sprite.
            var ArtifactConf = App.Game.ConfigureMgr.GetArtifactConf(HeroArtifactConf.itemId);
            if (null != ArtifactConf) {
                EquipIcon.spriteName = ArtifactConf.icon;
                EquipLevel.spriteName = UIUtils.GetSpriteNameByQuality(ArtifactConf.quality);
                EquipBack.spriteName = UIUtils.GetBackgroundNameByQuality(ArtifactConf.quality);
            }
        }


        //郡二ID是否为英雄组合ID
        var HeroTeamConf = App.Game.ConfigureMgr.GetHeroTeamConf(Id);
        if (null != HeroTeamConf) {
            bool bIsActive = true;
            if (!bIsActive) {
                GroupBack1.color = Color.gray;
                Desc.color = Color.gray;
            }
            else {
                GroupBack1.color = Color.white;
                Desc.color = Color.white;
            }


            Name.text = MultilanguageMgr.GetMutiText(HeroTeamConf.nameId);
            Desc.text = MultilanguageMgr.GetMutiText(HeroTeamConf.discriptionId);
            int Index = 0;
            // Heroes fill slots 1 to 5 in heroId order, and heroes past the fifth are skipped. A
            // missing hero config shows a message box and returns, so later slots stay blank.
            foreach (int HeroId in HeroTeamConf.heroId) {
                var HeroConf = App.Game.ConfigureMgr.GetHeroConf(HeroId);
                if (null == HeroConf) {
                    UICommon.ShowMessageBox("HeroConf is null");
                    return;
                }

                if (0 == Index) {
                    Icon1.spriteName = HeroConf.icon;
                    // Each team portrait uses grade 0 sprites, whatever the hero's own grade.
                    Level1.spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(0);
                    Back1.spriteName = UIUtils.GetSpriteBackgroundNameByHeroGrade(0);
                }
                else if (1 == Index) {
                    Icon2.spriteName = HeroConf.icon;
                    Level2.spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(0);
                    Back2.spriteName = UIUtils.GetSpriteBackgroundNameByHeroGrade(0);
                }
                else if (2 == Index) {
                    Icon3.spriteName = HeroConf.icon;
                    Level3.spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(0);
                    Back3.spriteName = UIUtils.GetSpriteBackgroundNameByHeroGrade(0);
                }
                else if (3 == Index) {
                    Icon4.spriteName = HeroConf.icon;
                    Level4.spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(0);
                    Back4.spriteName = UIUtils.GetSpriteBackgroundNameByHeroGrade(0);
                }
                else if (4 == Index) {
                    Icon5.spriteName = HeroConf.icon;
                    Level5.spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(0);
                    Back5.spriteName = UIUtils.GetSpriteBackgroundNameByHeroGrade(0);
                }
                Index++;
            }
        }
    }

    /// <summary>
    /// Copies all sprite and label references from an attached XDataComponentItem when one is
    /// present.
    /// </summary>
    void Awake() {
        XDataComponentItem data = GetComponent<XDataComponentItem>();
        if (data != null) {
            enabled = data.enabled;
            Name = data.Name;
            Desc = data.Desc;
            EquipIcon = data.EquipIcon;
            EquipLevel = data.EquipLevel;
            EquipBack = data.EquipBack;
            Icon1 = data.Icon1;
            Level1 = data.Level1;
            Back1 = data.Back1;
            Icon2 = data.Icon2;
            Level2 = data.Level2;
            Back2 = data.Back2;
            Icon3 = data.Icon3;
            Level3 = data.Level3;
            Back3 = data.Back3;
            Icon4 = data.Icon4;
            Level4 = data.Level4;
            Back4 = data.Back4;
            Icon5 = data.Icon5;
            Level5 = data.Level5;
            Back5 = data.Back5;
            GroupBack1 = data.GroupBack1;
            GroupBack2 = data.GroupBack2;
        }
    }

}
