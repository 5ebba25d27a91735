/*
 * Draws one opponent avatar for an alliance adventure from an AllianceOpponentInfo. The icon comes
 * from the warrior config, and the frame, background and grade decoration come from the upgrade
 * value. Stars are shown unless the gid is a monster. The HP bar, dead marker and boss marker are
 * also set here. All widgets sit on the XData component found in Awake, so SetData must run after
 * Awake. A click shows tips for the opponent last passed to SetData.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;

public class AllianceAdvHeroAvatar : MonoBehaviour {

    XDataAllianceAdvHeroAvatar baseType;
    LittleEmpire2.GameLogic.DataSystem.AllianceOpponentInfo allianceOpponent = null;
	void Start () {

	}

    void Awake()
    {
        baseType = GetComponent<XDataAllianceAdvHeroAvatar>();
        if (baseType != null)
        {
            enabled = baseType.enabled;
        }
    }

    public void SetData(LittleEmpire2.GameLogic.DataSystem.AllianceOpponentInfo opponentInfo)
    {
        allianceOpponent = opponentInfo;

        config.PBWarriorItemConf warriorInfo = App.Game.ConfigureMgr.GetWarriorConf(opponentInfo.Gid);

        baseType.AvatarIcon.spriteName = warriorInfo.icon;

        baseType.BgFrame.spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(opponentInfo.Upgrade);

        baseType.BgIcon.spriteName = UIUtils.GetSpriteBackgroundNameByHeroGrade(opponentInfo.Upgrade);
        baseType.GradeIcon.spriteName = UIUtils.GetFrameDecorationByHeroGrade(opponentInfo.Upgrade);

        if (((GlobalType)opponentInfo.Gid).IsMonster())
        {
            baseType.StarIcon.spriteName = "null";
        }
        else
        {
            baseType.StarIcon.spriteName = UIUtils.GetStarSpriteByHeroStar(opponentInfo.Star);
        }
        
        if (opponentInfo.ShowHP)
        {
            baseType.HpProgress.gameObject.SetActive(opponentInfo.Hp > 0);
            // Hp is read as a percentage: an Hp of 75 gives a bar value of 0.75. The bar itself is
            // hidden when Hp is 0 or below.
            baseType.HpProgress.value = opponentInfo.Hp / 100.0f;
        }

        // The dead marker depends only on Hp, so it is set whether ShowHP is true or false.
        baseType.DeadObj.SetActive(opponentInfo.Hp <= 0);

        if (warriorInfo.IsBoss())
        {
            baseType.BossObj.SetActive(true);
        }
    }

    void OnClick()
    {
        if (allianceOpponent != null)
        {
            UIUtils.OnIconClickShowTips(allianceOpponent.Gid, allianceOpponent.Level, false, allianceOpponent.Upgrade, allianceOpponent.Star);
        }
    }
}
