/*
 * Fills one friend row of an invite list from a PBViewUserSimple and keeps its selection mark in
 * step with the invite set held by ChickRunInviteFriendFrame.Instance. InitFriendItem stores the
 * user, writes the name, level and power rank, and picks the portrait source from the icon id.
 * OnClick flips the mark and then reports the id to the frame. Awake can first replace every
 * serialized reference with the ones on an attached XDataChickenRunFriendItem.
 */
using System;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2;
using config;
using view;
using UnityEngine;

public class ChickenRunFriendItem : MonoBehaviour {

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

    /// <summary>
    /// Set by InitFriendItem; OnClick reads its id, so a row must be initialised before it can be
    /// clicked.
    /// </summary>
    public PBViewUserSimple UserInfo;

    public void InitFriendItem(PBViewUserSimple Info) {

        UserInfo = Info;

        Name.text = Info.name;
        // The stored level is shown one higher, e.g. level 4 is shown as "LV.5".
        Lv.text = "LV." + (Info.level + 1);

        // The mark comes from the frame's invite set rather than a local flag, so a row reused for
        // another user shows that user's state.
        Sel.SetActive(ChickRunInviteFriendFrame.Instance.InviteFriends.Contains(UserInfo.id));

        // An icon id of a hero type is resolved through the warrior config; any other id is
        // treated as an avatar icon.
        if (GlobalTypeExtension.IsHero((GlobalType)UserInfo.icon)) {
            PBWarriorItemConf conf = App.Game.ConfigureMgr.GetWarriorConf(UserInfo.icon);
            HeroIcon.spriteName = conf.icon;
        } else {
            HeroIcon.spriteName = App.Game.ConfigureMgr.GetAvatarIconName(UserInfo.icon);
        }

        // Every row uses the grade 0 background and frame; quality and star sprites get the name
        // "null".
        HeadBack.spriteName = UIUtils.GetSpriteBackgroundNameByHeroGrade(0);
        Border.spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(0);
        PinZhi.spriteName = "null";
        Star.spriteName = "null";

        PowerRank.text = Info.powerRank.ToString();
    }

    void OnClick() {
        // The mark is computed from membership before SelectedFriend runs, so it shows the
        // opposite of the current state; these two lines must keep this order.
        Sel.SetActive(!ChickRunInviteFriendFrame.Instance.InviteFriends.Contains(UserInfo.id));
        ChickRunInviteFriendFrame.Instance.SelectedFriend(UserInfo.id);
    }

    public void SetSelected(bool value) {
        Sel.SetActive(value);
    }

    /// <summary>
    /// When the data component is present it also copies its enabled flag onto this component.
    /// </summary>
    void Awake() {
        XDataChickenRunFriendItem data = GetComponent<XDataChickenRunFriendItem>();
        if (data != null) {
            enabled = data.enabled;
            Name = data.Name;
            Lv = data.Lv;
            Vip = data.Vip;
            PowerRank = data.PowerRank;
            HeroIcon = data.HeroIcon;
            HeadBack = data.HeadBack;
            Border = data.Border;
            PinZhi = data.PinZhi;
            Star = data.Star;
            Sel = data.Sel;
            BtnHasSent = data.BtnHasSent;
            BtnGet = data.BtnGet;
            BtnDel = data.BtnDel;
        }
    }

}
