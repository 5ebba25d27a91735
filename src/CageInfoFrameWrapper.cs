/*
 * Shows a captured user's profile card with a countdown. SetCageInfo copies name, level, icon,
 * power rank and alliance from a PBViewUserSimple into labels. SetLeftTime stores a number of
 * seconds and starts a once-per-second repeat that lowers it and redraws the label through
 * SysUtil.SecToStr. OnCloseCageInfo deactivates the frame through the GUI frame manager.
 */
using UnityEngine;

using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI.Utils;

using view;
using config;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;



public class CageInfoFrameWrapper : MonoBehaviour
{
	public UILabel Name;
	public UILabel AllianceName;
	public UILabel Lv;
    public UILabel BattlePower;
    public UISprite HeadIcon;
	public UILabel LeftTime;
    
    /// <summary>
    /// Seconds remaining, shared by SetLeftTime and the repeating AutoCountingLeftTime tick.
    /// </summary>
    private long leftTime;

	void Awake()
	{
		XDataCageInfoFrameWrapper XData = GetComponent<XDataCageInfoFrameWrapper>();
		if(XData != null)
		{
			enabled = XData.enabled;
			Name = XData.Name;
			AllianceName = XData.AllianceName;
			Lv = XData.Lv;
			BattlePower = XData.BattlePower;
			HeadIcon = XData.HeadIcon;
			LeftTime = XData.LeftTime;
		}
	}

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
    private void SetCageInfo(PBViewUserSimple SlaveInfo)
    {
        Name.text = SlaveInfo.name;
        // Level is stored zero-based, so level 0 is shown as "Lv1".
        Lv.text = "Lv" + (SlaveInfo.level+1).ToString();
        string IconName = UIUtils.GetUserIcon(SlaveInfo.icon);
        HeadIcon.spriteName = IconName;
        
        BattlePower.text = SlaveInfo.powerRank.ToString();
        AllianceName.text = SlaveInfo.allianceName;
    }
    
    
    private void SetLeftTime(long Lt)
    {
        leftTime = Lt;
        LeftTime.text = SysUtil.SecToStr(Lt);
        // The first tick fires after one second, then every second. Each SetLeftTime call starts
        // another repeat.
        InvokeRepeating ("AutoCountingLeftTime", 1,1);
    }
    
    private void AutoCountingLeftTime()
    {
        // Once the count reaches zero the tick keeps running but leaves the value and the label
        // unchanged.
        if(leftTime > 0)
        {
            --leftTime;
            LeftTime.text = SysUtil.SecToStr(leftTime);
        }
    }
    
	private void OnCloseCageInfo()
	{
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CageInfoFrame, false);
	}
}
