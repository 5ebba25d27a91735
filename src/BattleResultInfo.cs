/*
 * Plain data holder with four integer fields, all starting at zero.
 */
using System;

public class BattleResultInfo
{
    public Int32 Gid = 0;
    public Int32 Num = 0;
    public Int32 Level = 0;
    public Int32 SortIndex = 0;
}
