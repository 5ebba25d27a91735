/*
 * Lists alliance reports in an InfiniteListPopulator. Awake caches the XData component, whose
 * Populator object Start then uses. RefreshData turns each AllianceReportController entry into a
 * ReportDataItem holding localized text and a date.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using App = LittleEmpire2.App;
using InfiniteListPopulator = LittleEmpire2.Base.InfiniteList.InfiniteListPopulator;
using IEnumerator = System.Collections.IEnumerator;
using SysUtil = LittleEmpire2.Base.Util.SysUtil;
public class AllianceReportFrameWrapper : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// One report row: the formatted text and its creation time.
    /// </summary>
    public class ReportDataItem
    {
        public string Content;
        public DateTime Date;
        public ReportDataItem(string content, DateTime date)
        {
            Content = content;
            Date = date;

        }
    }

    public XDataAllianceReportFrameWrapper baseType;

    public AllianceReportFrameWrapper()
    {
        
    }

    void Start()
    {
        RefreshData();
    }

    void Awake()
    {
        // Start relies on this reference, so the XData component must be present for RefreshData
        // to run.
        baseType = GetComponent<XDataAllianceReportFrameWrapper>();

        if (baseType != null)
        {
            this.enabled = baseType.enabled;
        }
    }
	
    void OnCloseBtn()
    {
        App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.AllianceReportFrame);
    }

    void RefreshData()
    {
        var ReportDataSupply = new ArrayList();
        for (var i = 0; i < LittleEmpire2.GameLogic.Controller.AllianceReportController.Instance.Data.Count; i++)
        {
            var data = LittleEmpire2.GameLogic.Controller.AllianceReportController.Instance.Data[i];
            // The message is built from the text id, its values and the start pattern position.
            // creatTime is divided by 1000 before it is converted to a date.
            ReportDataSupply.Add(new ReportDataItem(LittleEmpire2.MultilanguageMgr.Format(data.textId, data.textValue.ToArray(), data.startPatternPos), LittleEmpire2.Base.Util.SysUtil.ServerLongToDateTime(data.creatTime / 1000)));
        }
        // EnsureComponent supplies the populator on the Populator object, and the rows keep the
        // controller's order.
        var pop = LittleEmpire2.UnityEx.GameObjectExtension.EnsureComponent<LittleEmpire2.Base.InfiniteList.InfiniteListPopulator>(baseType.Populator.gameObject);

        pop.InitTableView(ReportDataSupply, 0);
    }


}
