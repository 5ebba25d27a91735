/*
 * Fills a rune detail frame. RefreshUI sets the rune's localized name and gives the list populator
 * one entry for each quality level of that rune. Awake takes the label and list references from an
 * attached XDataRuneInfomationFrameWrapper, reusing or adding the populator.
 */
using System.Collections;
using UnityEngine;
using config;
using LittleEmpire2;
using LittleEmpire2.Base.InfiniteList;

public class RuneInfomationFrameWrapper : MonoBehaviour
{
    public InfiniteListPopulator listPopulator;

    public UILabel RuneName;

    void RefreshUI(int gid)
    {
        PBHeroRuneConf cfg = App.Game.ConfigureMgr.GetRuneConf(gid);

        RuneName.text = MultilanguageMgr.GetMutiText(cfg.nameId);

        ArrayList list = new ArrayList();
        for (int index = 0; index < cfg.qualityConf.Count; index++)
        {
            // Each entry packs the gid and quality index into text. For example, gid 12 with three
            // qualities yields "12,0", "12,1" and "12,2".
            string info = gid + "," + index;
            list.Add(info);
        }
        listPopulator.InitTableView(list);
    }

    void Awake()
    {
        XDataRuneInfomationFrameWrapper xData = GetComponent<XDataRuneInfomationFrameWrapper>();
        if (xData != null)
        {
            enabled = xData.enabled;

            if (xData.listPopulator != null)
            {
                listPopulator = xData.listPopulator.gameObject.GetComponent<InfiniteListPopulator>();
                if (listPopulator == null)
                {
                    listPopulator = xData.listPopulator.gameObject.AddComponent<InfiniteListPopulator>();
                }
            }

            RuneName = xData.RuneName;
        }
    }

    void CloseUI()
    {
        App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.RuneInformationFrame, false);
    }

}
