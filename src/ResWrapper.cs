using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using view;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base;
using LBE;
#if SOCIAL_LIBRARY_DEFINED
using SocialLib;
#endif
using LittleEmpire2;

public class ResWrapper : MonoBehaviour {

    public UILabel Population;
    public UILabel Gold;
    public UILabel Mojo;

	// Use this for initialization
	void Start () {
        UpdateRes();
	}
	
	// Update is called once per frame
	void Update () {

	}

    public void UpdateRes()
    {
        DataSysUser dataSysUser = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        if (dataSysUser == null || dataSysUser.ViewUser == null)
        {
            return;
        }
        Gold.text = dataSysUser.ViewUser.gold.ToString();
        Population.text = dataSysUser.ViewUser.usedPopulation.ToString() + "/" + dataSysUser.GetMaxPopulation().ToString();
        Mojo.text = dataSysUser.ViewUser.mojo.ToString();
    }

    void Awake()
    {
        XDataResWrapper xData =
             this.gameObject.GetComponent<XDataResWrapper>();
        if (xData != null)
        {
            this.enabled = xData.enabled;
            Population = xData.Population;
            Gold = xData.Gold;
            Mojo = xData.Mojo;
        }
    }
}
