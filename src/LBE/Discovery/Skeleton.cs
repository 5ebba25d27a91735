namespace LBE
{
    public class Warrior { public enum State { } }
    public class BattleManager { }
    public class Army { }
    public class Hero : Warrior { }
    public class Spell { }
    public class BigSpell : Spell { }
    public enum AbilityType { }
    public class Ability { }
    public enum DamageType { }
    public enum WarriorCategory { }
    public enum HeroState { }
    public class BattleConstrain { public enum Type { } }
    public class BattleConstrains { }
    public enum AttackType { }
    public enum TargetGroup { }
    public class Condition { public enum Comparator { } }
    public class Conditions { }
    public class ParamGetter { }
    public class FixValueGetter : ParamGetter { }
    public class TargetAttrPercentGetter : ParamGetter { }
    public class TargetAttrGetter : ParamGetter { }
    public class SourceAttrGetter : ParamGetter { }
    public class TargetSpeFlagGetter : ParamGetter { }
    public class RandomGetter : ParamGetter { }
    public class AttackResultGetter : ParamGetter { }
    public class AttackTypeGetter : ParamGetter { }
    public class CanRushGetter : ParamGetter { }
    public class SourceAttrPercentGetter : ParamGetter { }
    public class TargetRankGetter : ParamGetter { }
    public class SourceSpeFlagGetter : ParamGetter { }
    public class DistanceGetter : ParamGetter { }
    public class IsEnemyGetter : ParamGetter { }
    public class TargetSexGetter : ParamGetter { }
    public class SourceSexGetter : ParamGetter { }
}
namespace LBE.Utils
{
    public class CompactArray<T> { }
    public class ArmyHelper { }
}
namespace LBE.Actions
{
    public class WarAction { }
    public class WeaponAction : WarAction { }
    public class TraceWeaponAction : WeaponAction { }
    public class Bullet { }
}
namespace LBE.Configs
{
    public class ConfigsManager { }
    public class SpellConfig { }
    public class WarriorConfig { }
    public class EffectConfig { }
    public class AttachmentConfig { }
    public class ArtifactConfig { }
    public class HeroArtifactConfig { }
    public class EquipConfig { }
    public class RuneConfig { }
}
namespace LBE.Data
{
    public class ArmyInfo { }
    public class WarriorInfo { }
    public class HeroInfo : WarriorInfo { }
    public class TechSegment { }
    public class TechInfo { }
    public class TechItem { }
    public enum TechTarget { }
    public class PlaybackElem { }
    public class BattleResult { }
    public class Playback { }
    public enum BattleMode { }
    public class InstanceLevelData { }
    public class RetreatManipulation { }
    public class AutoSpellManipulation { }
}
