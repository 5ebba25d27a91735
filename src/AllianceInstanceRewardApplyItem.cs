/*
 * Shows one applicant for an alliance instance reward. Name, level and icon come from the local
 * alliance member list, and the zero-based rank is drawn as digit sprites.
 * InitAllianceInstanceRewardApplyItem stores the member id and reward gid only after the member is
 * found, so an unknown id leaves the row untouched and draws no rank. Awake copies the widget
 * references from the sibling XData component.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI.Utils;
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using config;
using view;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.Base.Util;

public class AllianceInstanceRewardApplyItem : MonoBehaviour {

    public UILabel Lv;
    public UILabel Name;
    public UISprite Icon;
    public UIGrid Rank;
    private long uid;
    private int gid;
    
    void Start()
    {
    }
    public void InitAllianceInstanceRewardApplyItem(long Id, int gid, int rank)
    {
        DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        view.PBViewAllianceMember info = dataSysUser.GetAllianceMember(Id);
        if (info == null)
        {
            return;
        }
        Name.text = info.name;
        Lv.text = "Lv." + (info.level + 1);
        Icon.spriteName = UIUtils.GetUserIcon(info.icon);
        // Position 0 is drawn as 1, at the enlarged scale used for the top three.
        SetRankValue(rank + 1);

        uid = Id;
        this.gid = gid;
    }
    /// <summary>
    /// Clones grid child 0 once per digit and sets each clone's sprite to icon_&lt;digit&gt;. It
    /// logs an error and draws nothing when the template child is missing.
    /// </summary>
    protected void SetRankValue(int rank)
    {
        if (rank <= 3)
        {
            Rank.transform.localScale = Vector3.one * 42 / 34;
        }
        else
        {
            Rank.transform.localScale = Vector3.one;
        }
        if (Rank.transform.childCount <= 0)
        {
            Logger.LogError("No Rank Number sprite.");
            return;
        }
        Transform digitTemplate = Rank.transform.GetChild(0);

        List<int> digits = SpliteInt(rank);

        foreach (int digit in digits)
        {
            GameObject go = Instantiate(digitTemplate.gameObject);
            go.SetActive(true);
            go.transform.parent = Rank.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            UISprite digitSprite = go.GetComponent<UISprite>();
            if (digitSprite != null)
            {
                digitSprite.spriteName = "icon_" + digit;
            }
        }
    }

    /// <summary>
    /// Digits come out most significant first, so 40 gives 4, 0. A value of 0 or less gives an
    /// empty list.
    /// </summary>
    protected List<int> SpliteInt(int number)
    {
        List<int> digits = new List<int>();
        while (number > 0)
        {
            int digit = number % 10;
            number /= 10;
            digits.Insert(0, digit);
        }
        return digits;
    }
    void OnClick()
    {
        
    }
    private void Awake()
    {
        XDataAllianceInstanceRewardApplyItem xData = GetComponent<XDataAllianceInstanceRewardApplyItem>();
        if (xData != null)
        {
            enabled = xData.enabled;

            Lv = xData.Lv;
            Name = xData.Name;
            Icon = xData.Icon;
            Rank = xData.Rank;
        }
    }
}
