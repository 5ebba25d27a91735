/*
 * Describes a 3D battle to the code that runs it. BaseBattle3D is the contract each battle mode
 * implements: it reports the mode, report kind, PvP or PvE side, config and scene, and carries
 * hooks for preparing, starting and finishing the first fight, and for the fight and auto-skill
 * buttons. The enums classify battle modes, report kinds, PvP versus PvE, and where to go after
 * leaving the scene.
 */
using LBE;
using LBE.Data;
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.Data;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.Storage;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using ChartboostSDK;
using LittleEmpire2.GameLogic.UI.Notification;

namespace LittleEmpire2.GameLogic.GameState
{
    public interface BaseBattle3D
    {
        EBattle3DType MainBattleType { get; }
        EBattle3DReportType ReportType { get; }
        EBattle3DPvType PvType { get; }

        /// <summary>
        /// Typed as object, so each implementation picks its own config type and callers must cast
        /// it.
        /// </summary>
        object CurrConfig { get; }

        string GetSceneName();
        int GetCurrentSceneColorIndex();
        InstanceArtConfig GetSceneInfo();
        Battle3DState.EBattleCameraMoveType GetInitCameraPos();
        float GetEnemyFightCapPowerAdds();
        int[] GetPveArmyBuffData();
        bool IsSmallSoldierInstance();
        float GetHeroAddExp();
        bool NextLevelCheck();
        bool FightAgainCheck();
        /// <summary>
        /// Results come back through ref parameters, so callers must assign the three variables
        /// before the call, as C# requires for ref.
        /// </summary>
        void GetLeftIconNameLevel(ref string icon, ref string name, ref int level);
        void GetRightIconNameLevel(ref string icon, ref string name, ref int level);
        bool IsBossInstance();
        bool IsEmbattleOnly();
        TechSegment[] GetBattleEnemySegments();
        void CheckLastAutoUserSkillChoice();
        void OnClickAutoSkill();
        void OnPrepareBattle();
        void OnBattleStart();
        void OnFirstFightFinish(PlaybackData playback, BattleResult result);
        void OnFightButtonClick();

    }

    /// <summary>
    /// Members after eNormal count up implicitly, so inserting one in the middle renumbers every
    /// later mode and shifts any stored number.
    /// </summary>
    public enum EBattle3DType
    {
        eNormal = 0,    // 一般的模式
        eAllianceEmbattle, // 联盟布防
        eAllianceBattle,   // 联盟战
        eArena,            // 竞技
        eInstance,         // 副本
        eExpand,           // 圣盾城
        eLoot,             // 掠夺
        eBattleReport,     // 战斗回放
        eRaidInstance,     // 扫荡
        eCrusade,          // 远征
        eEliteInstance,    // 精英副本
        eAllianceInstance, // 联盟副本
        eChickRunEmbattle, // 复活士挑战调整部署
        eChickRunHelpFriendEmbattle, // 帮助好友版复活士调整部署
        eChickRunFight,    // 普通的复活士战斗
        eCityDefense,      // 防守城市
        eHelpCityDefense,  // 帮助好友防守城市
        eRobSlave,         // 占领俘虏洞穴
        eRescueSlave,      // 营救俘虏
        eArenaLayOut,      // 竞技场布阵
        eRandomAttack,     // 随机攻击
        eCrossArena,       // 跨服竞技
        eCrossArenaDef,    // 跨服竞技防守
        eAbyss,            // 深渊战斗
    }

    public enum EBattle3DPvType
    {
        /// <summary>
        /// ePVP is zero, so a default value means PvP.
        /// </summary>
        ePVP,
        ePVE,
    }

    public enum EBattle3DReportType
    {
        /// <summary>
        /// eNull is zero, the default.
        /// </summary>
        eNull,
        eNormal,
        eChicken,
        eAbyss,
    }

    public enum EBattle3DQuitSceneJumpType
    {
        /// <summary>
        /// Starts at 1, so jumpToInstance is 2 and zero names no jump.
        /// </summary>
        jumpToMainCity = 1,
        jumpToInstance,
    }
}
