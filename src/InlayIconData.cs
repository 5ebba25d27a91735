/*
 * Holds a gem id and level pair as plain public fields.
 */
using UnityEngine;

public class InlayIconData {
    public int Gid;
    public int Level;

    public InlayIconData(int gid, int level)
    {
        this.Gid = gid;
        this.Level = level;
    }
}
