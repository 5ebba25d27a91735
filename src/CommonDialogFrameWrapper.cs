/*
 * Holds a dialog's widgets and sets them through small single-purpose methods: body text, button
 * layout, two icons with values, and three button labels. References come from
 * XDataCommonDialogFrameWrapper in Awake when it is present. Start hides the network-wait
 * indicator once the dialog starts running.
 */
using UnityEngine;

using rpc;
using config;
using view;

using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic.LogicObjs;
using LBE.Data;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.HttpMsgSender;

public class CommonDialogFrameWrapper : MonoBehaviour
{
    public GameObject Desc;
    public GameObject Btn1;
    public GameObject Btn2;

    public UISprite Icon1;
    public UISprite Icon2;
    public UILabel Value1;
    public UILabel Value2;
    public UILabel BtnLabel1;
    public UILabel BtnLabel2;
    public UILabel BtnLabel3;

    // Use this for initialization
    void Start()
    {
        // Start runs after Awake, so the net-wait overlay is removed only after the references are
        // in place.
        UICommon.HideNetWait();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void FillContent(string content)
    {
        // Desc is held as a GameObject, so its UILabel is looked up on every call.
        Desc.GetComponent<UILabel>().text = content;
    }

    void ShowType(bool Normal)
    {
        // Exactly one of Btn1 and Btn2 is visible: true shows Btn1, false shows Btn2.
        if (Normal)
        {
            Btn1.SetActive(true);
            Btn2.SetActive(false);
        }
        else
        {
            Btn1.SetActive(false);
            Btn2.SetActive(true);
        }
    }

    void SetIcon1(string icon1)
    {
        Icon1.spriteName = icon1;
    }

    void SetIcon2(string icon2)
    {
        Icon2.spriteName = icon2;
    }

    void SetValue1(string value1)
    {
        Value1.text = value1;
    }

    void SetValue2(string value2)
    {
        Value2.text = value2;
    }

    void SetLabel1(string btnLabel1)
    {
        BtnLabel1.text = btnLabel1;
    }

    void SetLabel2(string btnLabel2)
    {
        BtnLabel2.text = btnLabel2;
    }

    void SetLabel3(string btnLabel3)
    {
        BtnLabel3.text = btnLabel3;
    }

    void Awake()
    {
        var xData = this.GetComponent<XDataCommonDialogFrameWrapper>();

        if (null != xData)
        {
            // The XData component's enabled flag is copied, so a disabled XData leaves this
            // component disabled as well.
            enabled = xData.enabled;
            Desc = xData.Desc;
            Btn1 = xData.Btn1;
            Btn2 = xData.Btn2;
            Icon1 = xData.Icon1;
            Icon2 = xData.Icon2;
            Value1 = xData.Value1;
            Value2 = xData.Value2;
			BtnLabel1 = xData.BtnLabel1;
			BtnLabel2 = xData.BtnLabel2;
			BtnLabel3 = xData.BtnLabel3;
        }
    }
}
