/*
 * Holds an item's Gid together with a Count and has no behavior of its own.
 */
using UnityEngine;
public class MasterItemInfo
{
    public int Gid;
    public int Count;
}
