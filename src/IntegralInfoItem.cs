/*
 * Shows one points-activity rule as a title and a grid of reward icons. The title is built from
 * the text_1992 format and a range taken from conf.value2 and value3. The icons are cloned from
 * the RewardItem template, one per triple in conf.value4. Awake first takes its references from an
 * XDataIntegralInfoItem on the same object, when present.
 */
using UnityEngine;
using LittleEmpire2;
using System;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic;
using view;
using userconfigs;
using rpc;
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.UI;

public class IntegralInfoItem : MonoBehaviour
{
    public UILabel Title;
    public UIGrid RewardGrid;
    public GameObject RewardItem;

    private PBActivityRuleConf conf;

    // Use this for initialization
    void Start()
    {
    }

    public void InitUI(PBActivityRuleConf conf)
    {
        this.conf = conf;
        // Equal bounds collapse to a single number: value2 "5" and value3 "5" give "5", while "1"
        // and "10" give "1-10". Both values must parse as integers.
        if (Int32.Parse(conf.value2) == Int32.Parse(conf.value3))
        {
            Title.text = String.Format(MultilanguageMgr.GetMutiText("text_1992"), conf.value2);
        }
        else
        {
            Title.text = String.Format(MultilanguageMgr.GetMutiText("text_1992"), conf.value2 + "-" + conf.value3);
        }


        string[] rewards = conf.value4.Split(',');
        for (int i = 0; i < rewards.Length; i = i + 3)
        {
            GameObject RewardObj = Instantiate(RewardItem);
            RewardObj.SetActive(true);
            RewardObj.transform.parent = RewardGrid.transform;
            RewardObj.transform.localScale = Vector3.one;
            RewardObj.transform.localPosition = Vector3.zero;

            // Each triple is read as id, level, count and passed as id, count, level, the same
            // order IntegralShopItem uses.
            RewardObj.GetComponent<VipRewardItem>().InitVipRewardInfo(Int32.Parse(rewards[i]), Int32.Parse(rewards[i + 2]), Int32.Parse(rewards[i + 1]), String.Empty);
        }

        RewardGrid.repositionNow = true;
    }
    void Awake()
    {
        XDataIntegralInfoItem _dataBase = this.GetComponent<XDataIntegralInfoItem>();
        if (_dataBase != null)
        {
            this.enabled = _dataBase.enabled;
            this.Title = _dataBase.Title;
            this.RewardGrid = _dataBase.RewardGrid;
            this.RewardItem = _dataBase.RewardItem;
        }
    }
}
