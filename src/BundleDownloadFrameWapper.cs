/*
 * Shows bundle download progress: a status text in Desc, a bar whose width grows with the
 * downloaded count, and a percentage label. Start reads the full bar width from the first child
 * sprite of Progress, and SetNowNum turns num / totalNum into the percentage text and a bar width.
 * totalNum is set only by SetTotal; while it is not positive, SetNowNum writes an empty label.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2;
using LittleEmpire2.Base.ResMgr;
using config;
using LittleEmpire2.GameLogic.GameState;

public class BundleDownloadFrameWapper : MonoBehaviour {
    public GameObject Progress;
    public GameObject Total;
    public GameObject Now;

    public UILabel totalInfo;
    public UILabel Desc;

    /// <summary>
    /// Set on the first progress call with a known total, so the "downloading" text is written only
    /// once.
    /// </summary>
    private bool downloading = false;
    private int totalNum;
    private int totalBarWidth;

    void Start()
    {
        Desc.text = MultilanguageMgr.GetMutiText("Version_checking");
        totalBarWidth = Progress.transform.GetChild(0).GetComponent<UISprite>().width;
    }

    void SetTotal(int num)
    {
        totalNum = num;
        Total.GetComponent<UILabel>().text = totalNum.ToString();
    }

    public void StartDownloadBaseCheckSum()
    {
        Desc.text = MultilanguageMgr.GetMutiText("Res_checking");
    }

    public void SetNowNum(int num,float process)
    {
        // A call with num 0 and process exactly 1.0 changes nothing; process is not used
        // otherwise.
        if (num == 0 && process == 1.0f)
        {
            return;
        }

        Progress.SetActive(true);
        StringBuilder str = new StringBuilder();
        if (totalNum > 0)
        {
            if (!downloading)
            {
                Desc.text = MultilanguageMgr.GetMutiText("Res_downloading");
                downloading = true;
            }
            // Example: num 25, totalNum 200 and a 400-wide bar give prog 0.125, the label "12.50%
            // (25/200)" and width 50.
            float prog = num / (float)totalNum;
            str.Append((prog * 100.0f).ToString("0.00"));
            int width = (int)(totalBarWidth * prog);

            str.Append("%  (");
            str.Append(num);
            str.Append("/");
            str.Append(totalNum);
            str.Append(")");

            // The bar only grows; a smaller width from a later call leaves it unchanged.
            if (width > Progress.GetComponent<UISprite>().width)
            {
                Progress.GetComponent<UISprite>().width = width;
            }
        }

        Total.GetComponent<UILabel>().text = str.ToString();
    }

    public void SetTotalInfo(string info)
    {
        totalInfo.text = info;
    }

    public void BundleDownloadFinish()
    {
    }

    /// <summary>
    /// Casts the active game state to BundleDownLoadState, which throws InvalidCastException if
    /// another state is active.
    /// </summary>
    void DownloadOver()
    {
        ((BundleDownLoadState)App.Game.GameStateMgr.ActiveState).BundleLoadOver();    
    }

    private void Awake()
    {
        // Runs before Start, so Start already uses the XData references for Desc and Progress.
        XDataBundleDownloadFrameWapper xd = this.GetComponent<XDataBundleDownloadFrameWapper>();
        if (xd != null)
        {
            this.enabled = xd.enabled;
            this.Progress = xd.Progress;
            this.Total = xd.Total;
            this.Now = xd.Now;
            this.totalInfo = xd.totalInfo;
            this.Desc = xd.Desc;
        }
    }
}
