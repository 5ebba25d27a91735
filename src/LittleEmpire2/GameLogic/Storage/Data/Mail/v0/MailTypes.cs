/*
 * Two mail classifications: MailCategory groups mail, counting from zero with Undefined first.
 * MailType uses fixed codes grouped by range: battle reports from 1 to 12, letters from 100 to
 * 107, and alliance mail from 410. Gaps such as 9 have no member, so casting them yields an
 * unnamed value.
 */
using LBE.Data;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using UnityEngine;

namespace LittleEmpire2.GameLogic.Storage.Data.Mail.v0
{
    /// <summary>
    /// 邮件类型（大类）
    /// </summary>
    public enum MailCategory
    {
        Undefined,    // 未定义
        SystemMail,   // 系统邮件
        PlayerMail,   // 玩家邮件
        DefenceReport, // 防守报告
        AttackReport, // 攻击报告
    }

    /// <summary>
    /// 邮件类型（Service 端使用的 key）
    /// </summary>
    public enum MailType
    {
        AttackReport = 1,
        DefenceReport = 2,
        GrabWinReport = 3,
        GrabLostReport = 4,
        CageWinReport = 5,
        CageLoseReport = 6,
        CageReleaseWin = 7,
        CageReleaseLose = 8,
        ChickenRunLose = 10,
        ChickenRunWin = 11,
        ChickenRunWinWithFriend = 12,
        UserLetter = 100,
        Welcome = 101,
        BagCapacity = 102,
        ArenaRankReward = 103,
        Pattern = 106, // 提示为玩家布阵使用
        ChikenRunInviteLetter = 107, // 复活士邀请好友助战
        AllianceNormal = 410, // 联盟信
        AllianceWarWin = 431, // 主场胜利信

        AllianceWarDraw = 432,   // 联赛资格赛平局
        AllianceWarBalance = 433,
    }
}
