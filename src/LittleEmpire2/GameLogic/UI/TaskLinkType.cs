namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// The link of a task config (TaskListFrame.DoTaskLink): where the task's go button leads.
    /// Links 1 to 23 are written as plain numbers there; these follow them in the same order.
    /// </summary>
    public enum TaskLinkType
    {
        LINK_RECHARGE = 24,
        LINK_WORLDBOSS = 25,
        LINK_MYSTERYSHOP = 26,
        LINK_EQUIPMENT_COMPOSE = 27,
        LINK_HEROSTYLE = 28,
        LINK_GREMLIN_WORKSHOP = 29,
    }
}
