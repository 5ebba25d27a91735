/*
 * Enums that choose how floating combat text is drawn: its font kind, and what the text reports,
 * such as healing or damage from a warrior or a hero, misses, skills, buffs and big-spell hits.
 * Both count up from zero in declaration order, so adding a member in the middle renumbers the
 * ones after it.
 */
using UnityEngine;
using LBE.Data;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.Data;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.Storage;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.UI.FrameAssistantScript;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    public enum EHPFontType
    {
        eNormal = 0,
        eSkillName,
        ebigSpell,
    }

    public enum EHPShowType
    {
        eIncreaseHpByWarrior = 0, // 战士增加HP; 绿+
        eDecreaseHpByWarrior,     // 战士减少HP;  红-
        eIncreaseHpByHero,        // 主角增加HP;  白+
        eDecreaseHpByHero,        // 主角减少HP;  白-
        eMiss,                    // 闪避
        eSkill,                   // 施放大招
        eBuff,                    // 放置Buff
        eGoodEffectAdd,           // 叠加有益Buff
        eBadEffectAdd,            // 叠加不利Buff
        eBigSpellHit,             // 击中
        eBigSpellHitBlink,
        eEnergy, // 怒气显示，buff和技能发动时
    }
}
