/*
 * Fills the header for a visited player's base from the friends data: level, name, avatar,
 * experience bar, VIP level and the rescue button. The rescue button appears only when the visited
 * player is a slave and is either a friend or a member of the viewer's alliance.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;

public class VisitUserMainFrameWrapper : MonoBehaviour {
    public GameObject UserLevel;
    public GameObject Name;
    public GameObject Exp;
    public UISprite HeadIcon;
    public UILabel Vip;

    public GameObject BtnRescrue;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    private void SetVisitMainUIValue()
    {
        DataSysFriends _dataFriends = (DataSysFriends)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS);

        UILabel label = UserLevel.GetComponent<UILabel>();
        // Levels are stored from 0 and shown from 1.
        label.text = (_dataFriends.VisitUser.level + 1).ToString();

        label = Name.GetComponent<UILabel>();
        label.text = _dataFriends.VisitUser.name.ToString();

        UISprite expBar = Exp.GetComponent<UISprite>();
        // A hero icon id takes its sprite from the warrior config, any other id from the avatar
        // table.
        if (GlobalTypeExtension.IsHero((GlobalType)_dataFriends.VisitUser.icon))
        {
            config.PBWarriorItemConf conf = App.Game.ConfigureMgr.GetWarriorConf(_dataFriends.VisitUser.icon);
            HeadIcon.spriteName = conf.icon;
        }
        else
            HeadIcon.spriteName = App.Game.ConfigureMgr.GetAvatarIconName(_dataFriends.VisitUser.icon);

        float levelXp;
        // Level 0 uses its full xp threshold; above it, the span is this level's threshold minus
        // the previous one. For example 500 and 300 give 200, and xp 150 then fills 0.75 of the
        // bar.
        if (_dataFriends.VisitUser.level == 0)
        {
            levelXp = App.Game.ConfigureMgr.GetUserLevelConf(_dataFriends.VisitUser.level).xp;
        }
        else
        {
            levelXp = App.Game.ConfigureMgr.GetUserLevelConf(_dataFriends.VisitUser.level).xp - App.Game.ConfigureMgr.GetUserLevelConf(_dataFriends.VisitUser.level - 1).xp;
        }
        float currentExp = _dataFriends.VisitUser.xp;
        float progress = currentExp / (float)levelXp;
        // Capped so the bar never grows past full width.
        if (progress > 1.0f)
        {
            progress = 1.0f;
        }
        expBar.gameObject.transform.localScale = new Vector3(progress, 1.0f, 1.0f);
        this.Vip.text = (_dataFriends.VisitUser.vipLevel + 1).ToString();
        
        if (_dataFriends.VisitUser.isSlave)
        {
            if(_dataFriends.IsMyFriend(_dataFriends.VisitUser.id)||InMyAlliance(_dataFriends.VisitUser.id))
            {
                BtnRescrue.SetActive(true);
            }
            else
            {
                BtnRescrue.SetActive(false);
            }
        }
        else
        {
            BtnRescrue.SetActive(false);
        }
    }

    /// <summary>
    /// True when the user data finds an alliance member with this id.
    /// </summary>
    bool InMyAlliance(long Id)
    {
        DataSysUser _dataUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        if (_dataUser.GetAllianceMember(Id)!=null)
        {
            return true;
        }
        return false;
    }

    void Awake()
    {
        // Copies the references and the enabled flag from an XDataVisitUserMainFrameWrapper on the
        // same object, when present.
        XDataVisitUserMainFrameWrapper data = GetComponent<XDataVisitUserMainFrameWrapper>();
        if (data != null)
        {
            enabled = data.enabled;
            UserLevel = data.UserLevel;
            Name = data.Name;
            Exp = data.Exp;
            HeadIcon = data.HeadIcon;
            Vip = data.Vip;
            BtnRescrue = data.BtnRescrue;
        }
    }
}
