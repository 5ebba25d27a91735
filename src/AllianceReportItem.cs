/*
 * Fills one alliance report row from a ReportDataItem passed as object: the message text, and the
 * date converted to local time in chat format.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.Base.Util;

public class AllianceReportItem : MonoBehaviour
{
    public XDataAllianceReportItem baseType;

    void Awake()
    {
        baseType = GetComponent<XDataAllianceReportItem>();
        if (baseType != null)
        {
            enabled = baseType.enabled;
        }
    }
    /// <summary>
    /// The labels are read through baseType, so PushData depends on Awake having found the XData
    /// component.
    /// </summary>
    void PushData(object dataObj)
    {
        AllianceReportFrameWrapper.ReportDataItem reportDataItem = (AllianceReportFrameWrapper.ReportDataItem)dataObj;

        baseType.MessageLabel.text = reportDataItem.Content;
        baseType.DateTimeLabel.text = SysUtil.ToChatDateTimeString(reportDataItem.Date.ToLocalTime());
    }


}
