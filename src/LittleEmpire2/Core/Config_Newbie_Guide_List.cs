namespace LittleEmpire2.Core
{
    /// <summary>
    /// The newbie guide's sequences by id (NewbieGuideMgr.CurNbListGid).
    /// </summary>
    public static class Config_Newbie_Guide_List
    {
        public const int All_Newbie_Guide_List = 1;
    }
}
