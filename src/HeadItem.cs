/*
 * One choosable avatar. The two private init methods set the sprite and remember the config gid,
 * taken from either an icon config or a hero config. A click closes the change-head frame, writes
 * that gid into the user's cached info, sends the change request and refreshes the player info
 * frame. Awake copies Icon from XDataHeadItem when present.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.HttpMsgSender;
using config;
using LittleEmpire2.GameLogic.UI.Utils;

public class HeadItem : MonoBehaviour
{
    private int IconId;
    public UISprite Icon;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void InitHeadItemInfo(PBIconConf Conf)
    {
        Icon.spriteName = Conf.iconId;
        IconId = Conf.gid;
    }

    void InitHeroHeadItemInfo(PBWarriorItemConf Conf)
    {
        Icon.spriteName = Conf.icon;
        IconId = Conf.gid;
    }

    void OnClick()
    {
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ChangeHeadFrame);
        DataSysUser d = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser);
        // The icon is changed in local user data before the request is sent.
        d.ViewUser.userInfo.icon = IconId;

        HttpSocialSender.SendChangeHeadIconRequset();

        PlayerInfoFrame.Instance.Refresh();
    }


    #region 重构后的代码
    private void Awake()
    {
        XDataHeadItem xdata = GetComponent<XDataHeadItem>();
        if (xdata != null)
        {
            enabled = xdata.enabled;
            Icon = xdata.Icon;
        }
    }
    #endregion
}
