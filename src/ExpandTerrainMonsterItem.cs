/*
 * Shows one monster slot on the terrain expansion view and starts its battle on click.
 * MonsterItemInfo records the monster, whether it is defeated or not yet open, and the level it
 * needs. InitMonsterModelItem picks the visible sprites from those flags. OnClick rechecks them
 * and the user's level before sending ExpandTerrainBattleMsg.
 */
using UnityEngine;

using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using config;

public class MonsterItemInfo
{
    public int MonsterId;
    public bool Dead;
    public bool UnOpen;

    public int NeedLevel;
}

public class ExpandTerrainMonsterItem : MonoBehaviour
{
    public MonsterItemInfo Info;
    public UISprite Icon;
    public UISprite Head;
    public UISprite Win;  
	public UILabel NeedLevel;

    private void InitMonsterModelItem(MonsterItemInfo info)
    {
        Info = info;
        NeedLevel.gameObject.SetActive(false);
        // Dead takes precedence over UnOpen. A dead slot shows the monster's head with the win
        // mark, an unopened slot shows only the placeholder icon, and an open slot shows the head
        // alone.
        if (Info.Dead)
        {
            Icon.gameObject.SetActive(false);
            Head.gameObject.SetActive(true);
            Win.gameObject.SetActive(true);

            PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(Info.MonsterId);
            Head.spriteName = warriorConf.icon;
        }
        else if (Info.UnOpen)
        {
            Icon.gameObject.SetActive(true);
            Head.gameObject.SetActive(false);
            Win.gameObject.SetActive(false);
        }
        else
        {
            Icon.gameObject.SetActive(false);
            Head.gameObject.SetActive(true);
            Win.gameObject.SetActive(false);

            PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(Info.MonsterId);
            Head.spriteName = warriorConf.icon;
        }
    }


    private void OnClick()
    {
        if (Info.UnOpen || Info.Dead)
        {
            return;
        }

        // The newbie guide advances only when its arrow targets this path. It does so before the
        // level check, so the guide moves on even if the toast below stops the battle.
        if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "Camera/Anchor/Panel/guanka1")
        {
            App.Game.NewbieGuideMgr.NextStep();
        }

        DataSysUser dSUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        if (dSUser.ViewUser.level < Info.NeedLevel)
        {
            string str = MultilanguageMgr.GetMutiText("text_915");
            // The placeholder is filled with NeedLevel + 1, so NeedLevel 4 shows 5.
            str = str.Replace("{0}", (Info.NeedLevel + 1).ToString());
            UICommon.ShowToast(str,0.0f);
            return;
        }

        // The message carries no monster data, so the receiver must find the battle by other
        // means.
        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUIMsg("ExpandTerrainBattleMsg"));
    }

    private void Awake()
    {
        XDataExpandTerrainMonsterItem xData = GetComponent<XDataExpandTerrainMonsterItem>();
        if (xData != null)
        {
            enabled = xData.enabled;
            Icon = xData.Icon;
            Head = xData.Head;
            Win = xData.Win;
            NeedLevel = xData.NeedLevel;
        }
    }
}
