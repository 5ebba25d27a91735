/// <summary>
/// Values are explicit, so saved numbers stay valid if members are reordered; 0 is eNotMove.
/// </summary>
public enum EHpTextMoveType
{
    /// <summary>
    /// 默认
    /// </summary>
    eNotMove = 0,
    /// <summary>
    /// 直线上浮
    /// </summary>
    eStraigtUpward = 1,
    /// <summary>
    /// 大招直线上浮
    /// </summary>
    eStraigtUpwardForBigSpell = 2,
    /// <summary>
    /// 技能飘字
    /// </summary>
    eSkillName = 3,
    /// <summary>
    /// 闪现
    /// </summary>
    eBlink = 4,

}
