/*
 * Runs a share prompt. InitRussiaShare fills the title and description from the config of activity
 * 1031. OnRussiaShare sends a share with a localized text and then closes the frame. Awake copies
 * both label references from an attached XDataRussiaShareFrameWrapper.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic;

public class RussiaShareFrameWrapper : MonoBehaviour {

    public UILabel Title;
    public UILabel Desc;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public  void InitRussiaShare()
    {
        DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        view.PBViewUserActivity activity = user.GetActivity(1031);
        userconfigs.PBActivityConf conf = user.GetActivityConf(1031);
        
        Title.text = GameLogicUtil.GetTitle(conf);
        Desc.text = GameLogicUtil.GetDesc(conf);
    }

    public void OnRussiaShare()
    {
        string sharedesc = MultilanguageMgr.GetMutiText("text_1795");
        GameLogicUtil.RussiaShare(5, sharedesc);
		// The frame is closed straight after the share call returns.
		App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.RussiaShareFrame, false);

    }
    void Awake()
    {
        XDataRussiaShareFrameWrapper xData = GetComponent<XDataRussiaShareFrameWrapper>();
        if (xData != null)
        {
            enabled = xData.enabled;

            Title = xData.Title;
            Desc = xData.Desc;

        }
    }
}
