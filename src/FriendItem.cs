/*
 * A row for one player in social lists, filled from one of five sources: a friend, a nearby
 * player, an invite entry, a PowerFriendInfo resolved to a friend, or an alliance applicant. Each
 * initializer writes name, VIP and level, picks the head sprite and records a UserType from 0 to
 * 4. OnClick uses that type to pick which message to send or, for applicants, to open
 * PlayerInteractionFrame. FriendItemDel reads IInfo from this component.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using config;
using view;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;

public class FriendItem : MonoBehaviour
{
    public UILabel Name;
    public UILabel Lv;
    public UILabel Vip;
    public UISprite HeadIcon;
    public UISprite ActiveIcon;

    public GameObject BtnSend;
    public GameObject BtnHasSent;
    public GameObject BtnGet;
    public GameObject BtnDel;
    /// <summary>
    /// 0 friend, 1 nearby player, 2 invite, 3 PowerFriendInfo, 4 alliance applicant; set by the
    /// initializers and read by OnClick, which has no action for 3.
    /// </summary>
    public int UserType;
    /// <summary>
    /// Source records; each initializer sets only the one for its type, and the others keep what
    /// they held before.
    /// </summary>
    public FriendInfo FInfo;
    public AroundPlayerInfo AInfo;
    public InviteUserInfo IInfo;
    public PowerFriendInfo BInfo;

    /// <summary>
    /// Shown for friends flagged isSlave; only InitFriendItem sets it.
    /// </summary>
    public GameObject Slave;
    //仇敌
    public GameObject Enemy;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Entry point for untyped data; it casts to FriendInfo, so only friend rows can be filled this
    /// way.
    /// </summary>
    void InitiateByData(object data)
    {
        FriendInfo Info = (FriendInfo)data;
        InitFriendItem(Info);
    }

    public void InitFriendItem(FriendInfo Info)
    {
        FInfo = Info;
        Name.text = Info.User.name;
        // Stored VIP and level are displayed one higher, e.g. a stored level of 9 shows "LV.10".
        Vip.text = (Info.User.vipLevel + 1).ToString();
        Lv.text = "LV." + (Info.User.level + 1).ToString();
        // An icon id of hero type takes the warrior config's sprite; any other id maps through the
        // avatar table.
        if (((GlobalType)Info.User.icon).IsHero())
        {
            var heroConf = App.Game.ConfigureMgr.GetWarriorConf(Info.User.icon);
            HeadIcon.spriteName = heroConf.icon;
        }
        else
        {
            HeadIcon.spriteName = App.Game.ConfigureMgr.GetAvatarIconName(Info.User.icon);
        }

        // The send and sent buttons are exclusive, switched by HasSendGift.
        if (Info.HasSendGift)
        {
            BtnHasSent.SetActive(true);
            BtnSend.SetActive(false);
        }
        else
        {
            BtnSend.SetActive(true);
            BtnHasSent.SetActive(false);
        }

        if (Info.User.isActive)
        {
            ActiveIcon.gameObject.SetActive(true);
        }
        else
        {
            ActiveIcon.gameObject.SetActive(false);
        }

        UserType = 0;

        if (Info.User.isSlave)
        {
            Slave.SetActive(true);
        }
        else
        {
            Slave.SetActive(false);
        }
    }
    void InitAroundPlayerItem(AroundPlayerInfo Info)
    {
        AInfo = Info;
        Name.text = Info.User.name;
        Vip.text = (Info.User.vipLevel + 1).ToString();
        Lv.text = "LV." + (Info.User.level + 1).ToString();
        if (((GlobalType)Info.User.icon).IsHero())
        {
            var heroConf = App.Game.ConfigureMgr.GetWarriorConf(Info.User.icon);
            HeadIcon.spriteName = heroConf.icon;
        }
        else
        {
            HeadIcon.spriteName = App.Game.ConfigureMgr.GetAvatarIconName(Info.User.icon);
        }

        UserType = 1;

        DataSysWarrior warriorSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
        // A nearby player whose user id appears in the warrior system's CageEnemy list gets the
        // enemy marker.
        PBViewUserSimple enemy = warriorSys.CageEnemy.Find(e =>
        {
            return e.id == Info.User.id;
        });
        if (enemy != null)
        {
            Enemy.SetActive(true);
        }
        else
        {
            Enemy.SetActive(false);
        }
    }
    void InitInviteUserItem(InviteUserInfo Info)
    {
        IInfo = Info;
        Name.text = Info.User.name;
        Vip.text = (Info.User.vipLevel + 1).ToString();
        Lv.text = "LV." + (Info.User.level + 1).ToString();
        if (((GlobalType)Info.User.icon).IsHero())
        {
            var heroConf = App.Game.ConfigureMgr.GetWarriorConf(Info.User.icon);
            HeadIcon.spriteName = heroConf.icon;
        }
        else
        {
            HeadIcon.spriteName = App.Game.ConfigureMgr.GetAvatarIconName(Info.User.icon);
        }

        UserType = 2;

        DataSysWarrior warriorSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
        // Invite rows get the same CageEnemy check by user id.
        PBViewUserSimple enemy = warriorSys.CageEnemy.Find(e =>
        {
            return e.id == Info.User.id;
        });
        if (enemy != null)
        {
            Enemy.SetActive(true);
        }
        else
        {
            Enemy.SetActive(false);
        }
    }
    void InitPowerListItem(PowerFriendInfo In)
    {
        BInfo = In;
        DataSysFriends Friends = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
        // The PowerFriendInfo carries only a friend id, so the row is filled from the matching
        // FriendInfo. If none is found, the method returns before writing text or UserType, and
        // earlier values remain.
        FriendInfo Info = Friends.GetFriendInfo(BInfo.Gift.friendId);
        if (Info == null)
        {
            return;
        }

        Name.text = Info.User.name;
        Vip.text = (Info.User.vipLevel + 1).ToString();
        Lv.text = "LV." + (Info.User.level + 1).ToString();

        if (((GlobalType)Info.User.icon).IsHero())
        {
            var heroConf = App.Game.ConfigureMgr.GetWarriorConf(Info.User.icon);
            HeadIcon.spriteName = heroConf.icon;
        }
        else
        {
            HeadIcon.spriteName = App.Game.ConfigureMgr.GetAvatarIconName(Info.User.icon);
        }

        UserType = 3;
    }
    void InitAllianceApplyItem(PBViewUserSimple user)
    {
        // Applicants get a new InviteUserInfo wrapping the user, so OnClick and FriendItemDel can
        // read IInfo.User; the enemy marker is always hidden.
        IInfo = new InviteUserInfo();
        IInfo.User = user;
        Name.text = user.name;
        Vip.text = (user.vipLevel + 1).ToString();
        Lv.text = "LV." + (user.level + 1).ToString();
        if (((GlobalType)user.icon).IsHero())
        {
            var heroConf = App.Game.ConfigureMgr.GetWarriorConf(user.icon);
            HeadIcon.spriteName = heroConf.icon;
        }
        else
        {
            HeadIcon.spriteName = App.Game.ConfigureMgr.GetAvatarIconName(user.icon);
        }

        UserType = 4;
        Enemy.SetActive(false);
    }
    void OnClick()
    {
        // Types 0–2 send a message carrying the stored info, and type 4 opens the interaction
        // frame for the applicant.
        if (UserType == 0)
        {
            FriendInfoMsg Msg = new FriendInfoMsg("FriendInfoMsg");
            Msg.Info = FInfo;
            App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(Msg);
        }
        else if (UserType == 1)
        {
            AroundPlayerInfoMsg Msg = new AroundPlayerInfoMsg("AroundPlayerInfoMsg");
            Msg.Info = AInfo;
            App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(Msg);
        }
        else if (UserType == 2)
        {
            InviteUserInfoMsg Msg = new InviteUserInfoMsg("InviteUserInfoMsg");
            Msg.Info = IInfo;
            App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(Msg);
        }
        else if (UserType == 4)
        {
            // The frame from GUIFrameMgr gets the id, type and name before ShowFrame runs on
            // PlayerInteractionFrame.Instance with the same id and the ZHENGYING type.
            PlayerInteractionFrame frame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.PlayerInteractionFrame) as PlayerInteractionFrame;
            frame.UserId = IInfo.User.id;
            frame.UserType = (int)PlayerInteractionFrame.PlayerInteractionUserType.ZHENGYING;
            frame.Text = IInfo.User.name;
            PlayerInteractionFrame.Instance.ShowFrame(IInfo.User.id, (int)PlayerInteractionFrame.PlayerInteractionUserType.ZHENGYING);
        }
    }


    /// <summary>
    /// Copies references and the starting UserType from XDataFriendItem when present; the info
    /// records are not copied.
    /// </summary>
    void Awake()
    {
        XDataFriendItem config = GetComponent<XDataFriendItem>();
        if (config != null)
        {
            enabled = config.enabled;
		
            Name = config.Name;
		
            Lv = config.Lv;
		
            Vip = config.Vip;
		
            HeadIcon = config.HeadIcon;
		
            ActiveIcon = config.ActiveIcon;
		
            BtnSend = config.BtnSend;
		
            BtnHasSent = config.BtnHasSent;
		
            BtnGet = config.BtnGet;
		
            BtnDel = config.BtnDel;
		
            UserType = config.UserType;
		
            Slave = config.Slave;
		
            Enemy = config.Enemy;
		
        }	
    }
}
