/*
 * Stores an item type and level via Init and, when clicked, shows tips for that item through
 * UIUtils.OnIconClickShowTips.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using UnityEngine;

public class QuickShowItemInfo : MonoBehaviour {

    int type;
    int level;
    public void Init(int Gid, int Level)
    {
        type = Gid;
        level = Level;
    }
    void OnClick()
    {
        UIUtils.OnIconClickShowTips(type, level, false, 0, 0);
    }
}
