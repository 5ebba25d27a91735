/*
 * Shows one crusade opponent and starts the fight when it is clicked. InitUI stores the opponent
 * and fills the buff, level, name, alliance and one portrait per hero. OnClick rebuilds the
 * carried heroes, soldiers and friend heroes from the user's current crusade data. If all three
 * are empty it shows a toast; otherwise StartFightConfirm closes the crusade frames and sends the
 * choice of opponent.index to the server. InitUI must run before a click, as the message reads the
 * stored opponent.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using System.Collections.Generic;
using config;
using view;
using UnityEngine;

public class CrusadePlayerItem : MonoBehaviour {

    public UISprite buffIcon;
    public UILabel playerLevel;
    public UILabel playerName;
    public UILabel buffTotalTime;

    //携带有血量或战士的英雄的携带信息
    public Dictionary<int, int> CarryedWarriors = new Dictionary<int, int>();
    public Dictionary<long, int> CarryedHeros = new Dictionary<long, int>();
    public Dictionary<long, int> CarryedFriendHeros = new Dictionary<long, int>();
    public UIGrid heroGrid;
    public GameObject heroItem;
    private PBViewCrusade.PBOpponent opponent;

    public UILabel allianceName;

    // Use this for initialization
    void Start() {

    }


    /// <summary>
    /// Each portrait is cloned from heroItem under heroGrid at zero position, leaving the layout to
    /// heroGrid.Reposition.
    /// </summary>
    public void AddOneHero(int gid, int lv, float hpRate, float enRate, bool isDead, int upgrade, int star) {
        GameObject go = Instantiate(heroItem);
        go.SetActive(true);
        go.transform.parent = heroGrid.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        CrusadeHeroItem heroView = go.GetComponent<CrusadeHeroItem>();
        heroView.RefreshHero(gid, lv, hpRate, enRate, isDead, upgrade, star);
    }


    public void InitUI(PBViewCrusade.PBOpponent opp) {
        opponent = opp;
        PBCrusadeBonus bonusConf = App.Game.ConfigureMgr.GetCrusadeBonusConf(opp.bonus);
        string playerIcon = UIUtils.GetUserIcon(opp.icon);
        // Without a bonus config the sprite name "null" and a time of 0 are used and the buff icon
        // is hidden; with one, tapping the icon shows the bonus item's tips.
        if (null == bonusConf) {
            this.RefreshUI("null", 0, playerIcon, opp.level, opp.nickname, (int)opp.powerRank);
            buffIcon.gameObject.SetActive(false);
        } else {
            this.RefreshUI(bonusConf.icon, bonusConf.lastTime, playerIcon, opp.level, opp.nickname, (int)opp.powerRank);
            buffIcon.gameObject.AddComponent<QuickShowItemInfo>().Init(bonusConf.gid, 0);
        }

        allianceName.text = opp.allianceName;
        for (int i = 0; i < opponent.heros.Count; i++) {
            PBViewCrusade.PBHero hero = opponent.heros[i];
            this.AddOneHero(
                hero.gid,
                hero.level,
                hero.hpRate,
                hero.energyRate,
                hero.dead,
                hero.upgrade,
                hero.star);
        }

        // Lays out all the portraits at once after they have been added.
        heroGrid.Reposition();
    }

    void RefreshUI(string bIcon, int buffTimes, string pIcon, int level, string name, int fightCap) {
        buffIcon.spriteName = bIcon;
        // A time of 0 or below clears the count and moves the child label 17 units right to show
        // the permanent-buff text.
        if (buffTimes > 0) {
            buffTotalTime.text = buffTimes.ToString();
        } else {
            buffTotalTime.text = string.Empty;
            var icon = buffTotalTime.gameObject.transform.GetChild(0);
            icon.localPosition += Vector3.right * 17;
            icon.GetComponent<UILabel>().text = MultilanguageMgr.GetMutiText("text_1449"); //永久
        }
        // The level is shown plus one, e.g. 0 shows "Lv.1".
        playerLevel.text = "Lv." + (level + 1);
        playerName.text = name;
    }

    void RefreshBuffIcon() {
        //refresh buffIcon, make masked icon show up correctly.
        buffIcon.enabled = false;
        buffIcon.enabled = true;
    }

    void OnClick() {
        DataSysWarrior datasysHero = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
        DataSysUser datasysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        PBViewCrusade crusadeElem = datasysUser.ViewUser.crusade;

        // Cleared on each click so that they reflect only the current crusade state.
        CarryedHeros.Clear();
        CarryedWarriors.Clear();
        CarryedFriendHeros.Clear();

        Dictionary<long, PBViewHero> Heros = datasysHero.GetHeroDic();
        // Only heroes in the warrior data's carried set are counted, and any whose gid is in
        // deadHeros is skipped.
        foreach (PBViewHero Hero in Heros.Values) {
            if (datasysHero.CarryedHeros.Contains(Hero.id)) {
                if (crusadeElem.deadHeros.Contains(Hero.gid))
                    continue;
                CarryedHeros.Add(Hero.id, 1);
            }
        }

        // soldiers is a flat list of pairs, e.g. [101, 5, 102, 3] gives {101: 5, 102: 3}; it needs
        // an even length, and a repeated id makes Add throw.
        for (int i = 0; i < crusadeElem.soldiers.Count; i += 2) {
            CarryedWarriors.Add(crusadeElem.soldiers[i], crusadeElem.soldiers[i + 1]);
        }

        foreach (var item in crusadeElem.friendHeros) {
            if (item.status == 2) {
                //this friend hero is dead
                CarryedFriendHeros.Add(item.user.id, -1);
            } else {
                CarryedFriendHeros.Add(item.user.id, 1);
            }
        }

        // An empty army cannot fight, so the click stops here and no frames are closed.
        if (CarryedWarriors.Count == 0 && CarryedHeros.Count == 0 && CarryedFriendHeros.Count == 0) {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("crusade_no_warrior_can_fihgt"), 0f);
            return;
        }

        StartFightConfirm();
    }

    public void StartFightConfirm()
    {
        DataSysUser datasysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        PBViewCrusade crusadeElem = datasysUser.ViewUser.crusade;
        // The current stage is recorded for the result frame before any frame is closed.
        CrusadeResultFrame.CurrentWaveIndex = crusadeElem.currentStage;

        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CrusadeChallengeFrame, false);
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CrusadeRewardFrame, false);
        App.Game.GUIFrameMgr.PushStoreFrame();
        // With a boat controller, it plays its exit; otherwise CrusadeFrame is closed directly.
        if (null != CrusadeBoatController.ActiveController) {
            CrusadeFrame.Instance.CallWapperFunction("PreCloseTween", null);
            CrusadeBoatController.ActiveController.DoExit(false);
        } else {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CrusadeFrame, false);
        }

        // The server message goes last, after the frames have been changed.
        HttpCrusadeSender.SendPBCrusadeChooseOpponentMessage(opponent.index);
    }

    /// <summary>
    /// Also copies the three dictionaries, so the data component's instances replace the ones
    /// created above.
    /// </summary>
    void Awake() {
        XDataCrusadePlayerItem data = GetComponent<XDataCrusadePlayerItem>();
        if (data != null) {
            enabled = data.enabled;
            buffIcon = data.buffIcon;
            playerLevel = data.playerLevel;
            playerName = data.playerName;
            buffTotalTime = data.buffTotalTime;
            CarryedWarriors = data.CarryedWarriors;
            CarryedHeros = data.CarryedHeros;
            CarryedFriendHeros = data.CarryedFriendHeros;
            heroGrid = data.heroGrid;
            heroItem = data.heroItem;
            allianceName = data.allianceName;
        }
    }
}
