/*
 * Builds one reward cell per rule of either the normal or the VIP accumulated sign-in activity. It
 * clones the SignItem template into the grid and keeps the clones in SignObjs, keyed 0 to n-1.
 * Both builders clear the previous clones first, then ask the NGUI grid to reposition and reset
 * the scroll view on the grid's parent. Widget references come from the sibling data component in
 * Awake.
 */
using System.Collections.Generic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.Network.Http;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using UnityEngine;
using rpc;
using LittleEmpire2;
using view;

public class SignRewardFrameWrapper : MonoBehaviour
{
    public UILabel SignCount;
    public GameObject Grid;
    public GameObject SignItem;
    /// <summary>
    /// Owns the cloned cells. Clearing destroys them and empties the map, so the next build can
    /// reuse keys from 0 without Dictionary.Add throwing on duplicates.
    /// </summary>
    public Dictionary<int, GameObject> SignObjs = new Dictionary<int, GameObject>();

    void Start()
    {

    }

    void Update()
    {

    }

    private void ClearSignRewardItems()
    {
        if (SignObjs.Count == 0)
            return;

        foreach (GameObject go in SignObjs.Values)
        {
            GameObject.Destroy(go);
        }
        SignObjs.Clear();
    }

    private void InitSignRewardItems()
    {
        ClearSignRewardItems();
        DataSysUser cDataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

        userconfigs.PBActivityConf activityConf = cDataSysUser.GetActivityConf((int)userconfigs.PBActivityConf.PBActivityType.SIGN_ACCUMULATED);
        // A missing activity config logs an error and leaves the grid empty, because the old cells
        // were already cleared.
        if (activityConf == null)
        {
            Logger.LogError("checkin Conf == null");
            return;
        }
        int i = 0;
        foreach (userconfigs.PBActivityRuleConf rule in activityConf.rules)
        {
            // The clone is activated explicitly, so the template itself can stay inactive.
            // Reparenting through transform.parent keeps the world position, so the local position
            // and scale are reset afterwards.
            GameObject obj = GameObject.Instantiate(SignItem);
            obj.SetActive(true);
            obj.transform.parent = Grid.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            SignObjs.Add(i, obj);
            i++;
        }
        // repositionNow lays the cells out on the grid's next update; the scroll view is expected
        // on the grid's parent object.
        Grid.GetComponent<UIGrid>().repositionNow = true;
        UIScrollView scrollView = Grid.transform.parent.gameObject.GetComponent<UIScrollView>();
        scrollView.ResetPosition();
    }

    private void InitVipSignRewardItems()
    {
        ClearSignRewardItems();
        DataSysUser cDataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

        // Same build as InitSignRewardItems, but for the VIP activity type with its own error
        // text.
        userconfigs.PBActivityConf activityConf = cDataSysUser.GetActivityConf((int)userconfigs.PBActivityConf.PBActivityType.VIP_SIGN_ACCUMULATED);
        if (activityConf == null)
        {
            Logger.LogError("vip checkin Conf == null");
            return;
        }
        int i = 0;

        foreach (userconfigs.PBActivityRuleConf rule in activityConf.rules)
        {
            GameObject obj = GameObject.Instantiate(SignItem);
            obj.SetActive(true);
            obj.transform.parent = Grid.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            SignObjs.Add(i, obj);
            i++;
        }
        Grid.GetComponent<UIGrid>().repositionNow = true;
        UIScrollView scrollView = Grid.transform.parent.gameObject.GetComponent<UIScrollView>();
        scrollView.ResetPosition();
    }

    private void Awake()
    {
        XDataSignRewardFrameWrapper data = GetComponent<XDataSignRewardFrameWrapper>();
        if (data != null)
        {
            enabled = data.enabled;

            SignCount = data.SignCount;
            Grid = data.Grid;
            SignItem = data.SignItem;
        }
    }
}
