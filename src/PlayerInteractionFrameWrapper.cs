/*
 * Fills the panel for inspecting a player, reading everything from the PlayerInteractionFrame
 * singleton. Awake copies widget references from a sibling XDataPlayerInteractionFrameWrapper.
 * InitPlayerInteractionFrame takes a user-type code, writes level, alliance, icon and name, and
 * picks which of the delete, mail and friend buttons appear and where. It then calls InitHeros,
 * which expands the singleton's army data into hero views and fills the first five hero slots,
 * hiding the unused ones. SetPlayerInteractionName replaces only the name label.
 */
using System.Collections.Generic;

using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;

using UnityEngine;

using config;

using view;

/// <summary>
/// Player interaction frame wrapper.
/// </summary>
public class PlayerInteractionFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// The user types PlayerInteractionFrame.UserType holds (its codes 0 to 5: friend, stranger,
    /// invited friend, blacklist entry, from an alliance invitation, alliance applicant), named by
    /// the buttons this frame shows for each.
    /// </summary>
    public enum EUserType
    {
        EUSERTYPE_SELF = 0,
        EUSERTYPE_RECENT = 1,
        EUSERTYPE_FRIEND = 2,
        EUSERTYPE_BLACKLIST = 3,
        EUSERTYPE_NOTSELF = 4,
        EUSERTYPE_BLACKWORLD = 5,
    }

    /// <summary>The user name label.</summary>
    public GameObject NameLabel;
    /// <summary>The Delete button.</summary>
    public GameObject BtnDelete;
    /// <summary>The visit frame button.</summary>
    public GameObject BtnVisit;
    /// <summary>The friend button.</summary>
    public GameObject BtnFriend;
    /// <summary>The mail button.</summary>
    public GameObject BtnMail;
    /// <summary>The friend lable.</summary>
    public UILabel FriendLabel;
    /// <summary>The Frame sprite array.</summary>
    public UISprite[] Frms;
    /// <summary>The sprie of item, background array.</summary>
    public UISprite[] ItemBks;
    /// <summary>The sprie of item, icon array.</summary>
    public UISprite[] ItemIcons;
    /// <summary>The quaicon.</summary>
    public UISprite[] QuaIcons;
    /// <summary>The star icon.</summary>
    public UISprite[] StarIcons;
    /// <summary>The hero lv.</summary>
    public UILabel[] HeroLv;
    /// <summary>The Fight force .</summary>
    public UILabel Power;
    /// <summary>The Lv.</summary>
    public UILabel Lv;
    /// <summary>The alliance name.</summary>
    public UILabel Alliance;
    /// <summary>The head icon.</summary>
    public UISprite HeadIcon;

    /// <summary>
    /// Heroes from the latest InitHeros call; that method clears and refills this list and drives
    /// its slot loop from it.
    /// </summary>
    private List<PBViewHero> Heros = new List<PBViewHero>();
    /// <summary>
    /// Start this instance.
    /// </summary>
    private void Start()
    {
    }

    private void Update()
    {
    }

    private void InitHeros()
    {
        // These locals only receive the out parameters, and the local Heros shadows the field.
        // Only the hero list is copied into the field; equips, artifact skills, runes and glyphs
        // are dropped.
        List<PBViewHero> Heros = new List<PBViewHero>();
        List<PBViewEquip> Equips = new List<PBViewEquip>();
        List<PBViewUserArtifactSkill> ArtifactLst = new List<PBViewUserArtifactSkill>();
        List<PBViewUserRune> UserRunes = new List<PBViewUserRune>();
        List<PBViewGlyph> UserGlyphs = new List<PBViewGlyph>();
        
        // Converts the singleton's ArmyData at its Version into view lists.
        DataSysBattleList.GetViewHeroListByArmyData(
            PlayerInteractionFrame.Instance.ArmyData,PlayerInteractionFrame.Instance.Version,
            null,
            out Heros,out Equips,out ArtifactLst, out UserRunes, out UserGlyphs);
        
        this.Heros.Clear();
        this.Heros.AddRange(Heros);
        // Five slots are assumed, so each widget array needs at least five entries. All slots
        // start hidden, so a shorter hero list leaves the rest off.
        for (int i = 0; i < 5; ++i)
        {
            Frms[i].gameObject.SetActive(false);
            ItemBks[i].gameObject.SetActive(false);
            ItemIcons[i].gameObject.SetActive(false);
            QuaIcons[i].gameObject.SetActive(false);
            StarIcons[i].gameObject.SetActive(false);
            HeroLv[i].gameObject.SetActive(false);
        }
        int index = 0;
        // Heroes fill slots 0, 1, 2 and onward in list order. index has no bound here, so the list
        // must not be longer than the widget arrays.
        foreach (PBViewHero hero in this.Heros)
        {
            // Warrior config by gid supplies the icon, and grade (upgrade) picks the frame,
            // background and decoration sprites. Star count picks the star sprite, and the level
            // is shown one-based, so level 9 reads "Lv 10".
            PBWarriorItemConf warrior = App.Game.ConfigureMgr.GetWarriorConf(hero.gid);
            Frms[index].gameObject.SetActive(true);
            ItemBks[index].gameObject.SetActive(true);
            ItemIcons[index].gameObject.SetActive(true);
            QuaIcons[index].gameObject.SetActive(true);
            StarIcons[index].gameObject.SetActive(true);
            HeroLv[index].gameObject.SetActive(true);
            Frms[index].spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(hero.upgrade);
            ItemBks[index].spriteName = UIUtils.GetSpriteBackgroundNameByHeroGrade(hero.upgrade);
            ItemIcons[index].spriteName = warrior.icon;
            QuaIcons[index].spriteName = UIUtils.GetFrameDecorationByHeroGrade(hero.upgrade);
            StarIcons[index].spriteName = UIUtils.GetStarSpriteByHeroStar(hero.star);
            HeroLv[index].text = "Lv " + (hero.level + 1).ToString();
            index++;
        }
    }
    private void InitPlayerInteractionFrame(int UserType)
    {
        // The player level is shown one-based as "LV n".
        Lv.text = "LV " + (PlayerInteractionFrame.Instance.User.level + 1).ToString();
        Alliance.text = PlayerInteractionFrame.Instance.User.allianceName;
        HeadIcon.spriteName = UIUtils.GetUserIcon(PlayerInteractionFrame.Instance.User.icon);
        UILabel label = NameLabel.GetComponent<UILabel>();
        label.text = PlayerInteractionFrame.Instance.User.name;
        // Visit is shown for every type, and the branches below set delete, mail and friend. A
        // button a branch doesn't touch keeps the state and position it already had, from the
        // prefab or an earlier call.
        BtnVisit.SetActive(true);
        // UserType is compared with the enum's int values. A code outside 0 to 5 matches no
        // branch, so only visit and the text fields change.
        if(UserType == (int)EUserType.EUSERTYPE_SELF)
        {
            BtnDelete.SetActive(true);
            BtnMail.SetActive(true);
            BtnFriend.SetActive(false);
        }
        else if(UserType == (int)EUserType.EUSERTYPE_RECENT)
        {
            BtnDelete.SetActive(false);
            BtnMail.SetActive(true);
            // Recent and friend types move the mail button to (0, -124, 0) and show it next to the
            // friend button. The self type leaves mail in place and hides friend.
            BtnMail.transform.localPosition = new Vector3(0, -124, 0);
            BtnFriend.SetActive(true);
        }
        else if (UserType == (int)EUserType.EUSERTYPE_FRIEND)
        {
            BtnDelete.SetActive(false);
            BtnMail.SetActive(true);
            BtnMail.transform.localPosition = new Vector3(0, -124, 0);
            BtnFriend.SetActive(true);
        }
        else if (UserType == (int)EUserType.EUSERTYPE_BLACKLIST)
        {
            // Mail visibility is not set for this type, so it is inherited.
            BtnDelete.SetActive(true);
            BtnFriend.SetActive(false);
        }
        else if (UserType == (int)EUserType.EUSERTYPE_NOTSELF)
        {
            BtnDelete.SetActive(false);
            BtnMail.SetActive(true);
            // The friend button takes the position mail uses in other types, at z -3. It is
            // disabled along with its collider when the user is already a friend, so it cannot be
            // clicked.
            BtnFriend.transform.localPosition = new Vector3(0, -124, -3);
            BtnFriend.SetActive(true);
            DataSysFriends data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
            if (data.IsMyFriend(PlayerInteractionFrame.Instance.UserId))
            {
                BtnFriend.GetComponent<UIButton>().isEnabled = false;
                BtnFriend.GetComponent<BoxCollider>().enabled = false;
            }
        }
        else if (UserType == (int)EUserType.EUSERTYPE_BLACKWORLD)
        {
            BtnDelete.SetActive(false);
            BtnMail.SetActive(false);
            // Only friend, with its label swapped to a localized text, and visit remain.
            // FriendLabel is written nowhere else in this class.
            FriendLabel.text = MultilanguageMgr.GetMutiText("text_40");
            BtnFriend.SetActive(true);
        }
        // InitHeros reads the same singleton, so ArmyData and Version must be set before this
        // call.
        InitHeros();
    } 
    private void SetPlayerInteractionName(string Name)
    {
        UILabel label = NameLabel.GetComponent<UILabel>();
        label.text = Name;
    } 

    private void Awake()
    {
        // Copies the editor-assigned references and the enabled state from the sibling XData
        // component when present. If that component is absent, the inspector values stay.
        XDataPlayerInteractionFrameWrapper baseType = this.GetComponent<XDataPlayerInteractionFrameWrapper>();
        if (baseType != null)
        {
            this.enabled = baseType.enabled;
            this.NameLabel = baseType.NameLabel;
            this.BtnDelete = baseType.BtnDelete;
            this.BtnVisit = baseType.BtnVisit;
            this.BtnFriend = baseType.BtnFriend;
            this.BtnMail = baseType.BtnMail;
            this.FriendLabel = baseType.FriendLabel;
            this.Power = baseType.Power;
            this.Frms = baseType.Frms;
            this.ItemBks = baseType.ItemBks;
            this.ItemIcons = baseType.ItemIcons;
            this.QuaIcons = baseType.QuaIcons;
            this.StarIcons = baseType.StarIcons;
            this.HeroLv = baseType.HeroLv;
            this.Lv = baseType.Lv;
            this.Alliance = baseType.Alliance;
            this.HeadIcon = baseType.HeadIcon;
        }
    }
}
