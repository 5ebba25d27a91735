/*
 * Displays one friend's hero as a selectable card. InitFriendItem decodes the hero from the friend
 * message, fills labels and sprites from hero config, computes a power rank and registers the
 * friend with FriendToWarFrame. Selection lives in the Sel object: InitFriendItem may turn it on
 * when the user has no last-friends history, and OnClick turns it on before informing the frame.
 * Awake copies every widget reference from a sibling XDataFriendToWarItem when present.
 */
#region using

using UnityEngine;
using LBE;
using LBE.Data;
using rpc;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LBC = LittleEmpire2.Base.Sound.AudioResources;

#endregion

public class FriendToWarItem : MonoBehaviour {
    public UILabel Name;
    public UILabel Lv;
    public UILabel Vip;
    public UILabel PowerRank;

    public UISprite HeroIcon;
    public UISprite HeadBack;
    public UISprite Border;
    public UISprite PinZhi;
    public UISprite Star;
    public GameObject Sel;

    public GameObject BtnHasSent;
    public GameObject BtnGet;
    public GameObject BtnDel;

    public PBCrusadeFriendMessage.FriendHero FInfo;
    private LBE.Data.HeroInfo info;

    void Start () {

    }

    void Update () {

    }

    /// <summary>
    /// Linear scan of the user's crusade lastFriends ids that returns true on the first match.
    /// Requires crusade and lastFriends to be non-null.
    /// </summary>
    private bool IsLastWarFriend(long id)
    {
        bool isWarFriend=false;
        DataSysUser dataSysProxy = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        for (int i = 0; i < dataSysProxy.ViewUser.crusade.lastFriends.Count; ++i)
        {
            if (id == dataSysProxy.ViewUser.crusade.lastFriends[i])
            {
                isWarFriend = true;
                break;
            }
        }
        return isWarFriend;
    }

    public void InitFriendItem(PBCrusadeFriendMessage.FriendHero Info)
    {
        FInfo = Info;

        this.Name.text = Info.user.name;
        // Level is shown one higher than stored, e.g. a stored level 0 displays as "LV.1".
        this.Lv.text = "LV." + (Info.user.level+1);

        //最近英雄
        DataSysUser dataSysProxy = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        // With no last-friends history, a card initialized while FriendToWarFrame.WarFriends is
        // still empty is preselected. Every other card starts unselected.
        if(dataSysProxy.ViewUser.crusade == null||dataSysProxy.ViewUser.crusade.lastFriends == null||dataSysProxy.ViewUser.crusade.lastFriends.Count==0)
        {
            if (FriendToWarFrame.Instance.WarFriends.Count <= 0)
            {
                Sel.SetActive(true);
                FriendToWarFrame.Instance.setSelectedItem(this);
            }
            else
            {
                Sel.SetActive(false);
            }
        }
        else
        {
            Sel.SetActive(false);
        }

        // heroinfo is turned into int arrays and decoded from index 0. i is passed by ref so
        // Create can advance it.
        int[][] p = PlaybackElem.ToIntsInts(Info.heroinfo.ToArray());
        int i = 0;
        info = WarriorInfo.Create(p, ref i, 5) as HeroInfo;

        config.PBWarriorItemConf heroConfig = App.Game.ConfigureMgr.GetWarriorConf(info.Type);

        HeroIcon.spriteName = heroConfig.icon;
        HeadBack.spriteName = UIUtils.GetSpriteBackgroundNameByHeroGrade(info.config.upgrade);
        Border.spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(info.config.upgrade);
        PinZhi.spriteName = UIUtils.GetFrameDecorationByHeroGrade(info.config.upgrade);
        Star.spriteName = UIUtils.GetStarSpriteByHeroStar(info.star);

        // The rank is truncated for display, e.g. 1234.9 shows as 1234.
        float powerRank = LBE.Ralrorex.PowerRankManager.Instance.ComputeHeroAndFellowWithoutTech(info, 0);
        PowerRank.text = ((int)powerRank).ToString();

        FriendToWarFrame.Instance.AddFriendId(Info.user.id, heroConfig.gid);
        
        FriendToWarFrame.Instance.UpdateWarFriendNum();


    }


    void OnClick()
    {
        // Clicking an already selected card does not deselect it; only the count refresh runs.
        if (!Sel.activeSelf)
        {
            SetSelected(true);
            FriendToWarFrame.Instance.setSelectedItem(this);
        }
        FriendToWarFrame.Instance.UpdateWarFriendNum();
    }
    public void SetSelected(bool value)
    {
        Sel.SetActive(value);
    }
    #region implement interface   当快速方式时初始化行为

    void Awake()
    {
        XDataFriendToWarItem xdata = GetComponent<XDataFriendToWarItem>();

        if (null != xdata)
        {
            this.enabled = xdata.enabled;

            this.Name = xdata.Name;
            this.Lv = xdata.Lv;
            this.Vip = xdata.Vip;
            this.PowerRank = xdata.PowerRank;

            this.HeroIcon = xdata.HeroIcon;
            this.HeadBack = xdata.HeadBack;
            this.Border = xdata.Border;
            this.PinZhi = xdata.PinZhi;
            this.Star = xdata.Star;
            this.Sel = xdata.Sel;

            this.BtnHasSent = xdata.BtnHasSent;
            this.BtnGet = xdata.BtnGet;
            this.BtnDel = xdata.BtnDel;
        }
    }
    #endregion
}
