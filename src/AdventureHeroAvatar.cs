/*
 * Shows an opponent's portrait from level config data and opens its tips when tapped. Awake caches
 * an XDataAdventureHeroAvatar from the same object. SetData writes every sprite through that
 * cached component, choosing frame, background and decoration by Upgrade and the star sprite by
 * Star.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI.Utils;

public class AdventureHeroAvatar : MonoBehaviour
{
    private XDataAdventureHeroAvatar baseType;
    private InstanceLevelConfig.OpponentInfo opponentInfo;

    void Start()
    {
    }

    // Use this for initialization
    void Awake()
    {
        baseType = this.GetComponent<XDataAdventureHeroAvatar>();
        if (baseType != null)
        {
            this.enabled = baseType.enabled;
        }
    }

    public void SetData(InstanceLevelConfig.OpponentInfo opponentInfo)
    {
        this.opponentInfo = opponentInfo;
        //Image
        config.PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(opponentInfo.Gid);
        if (warriorConf == null)
        {
            Logger.LogYellow("Failed to find warrior conf of GID: " + opponentInfo.Gid);
        }
        baseType.AvatarIcon.spriteName = warriorConf.icon;
        baseType.BgFrame.spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(opponentInfo.Upgrade);
        baseType.BgIcon.spriteName = UIUtils.GetSpriteBackgroundNameByHeroGrade(opponentInfo.Upgrade);
        baseType.GradeIcon.spriteName = UIUtils.GetFrameDecorationByHeroGrade(opponentInfo.Upgrade);

        // Monster ids get a fixed sprite name in place of a star sprite, so only non-monster ids
        // use the Star value.
        if (((GlobalType)opponentInfo.Gid).IsMonster())
        {
            baseType.StarIcon.spriteName = "null";
        }
        else
        {
            baseType.StarIcon.spriteName = UIUtils.GetStarSpriteByHeroStar(opponentInfo.Star);
        }

    }

    void OnClick()
    {
        // Reads the opponentInfo stored by SetData, so SetData must run before any click.
        UIUtils.OnIconClickShowTips(opponentInfo.Gid, opponentInfo.Level, false, opponentInfo.Upgrade, opponentInfo.Star);
    }
}
