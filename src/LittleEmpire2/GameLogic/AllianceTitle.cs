namespace LittleEmpire2.GameLogic
{
    /// <summary>
    /// The title of an alliance member, as the server sends it in PBViewAllianceMember.title: the
    /// leader and the vice-leader get the two leader icons and the right to manage members.
    /// </summary>
    public enum AllianceTitle
    {
        LEADER = 2,
        VICELEADER = 3,
        MEMBER = 4,
    }
}
