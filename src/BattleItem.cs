/*
 * Drives one row of a PvP opponent list. It fills labels, buttons and a strip of up to five hero
 * slots from a BattleItemInfo, either for the ordinary arena (InitBattleItemInfo) or for the
 * cross-server arena (InitCrossArenaItemInfo). Awake runs first and takes every widget reference
 * from a sibling XDataBattleItem. A row flagged Self shows the player's own lineup and a countdown
 * that Update refreshes each frame. Other rows show a battle button, or in the ordinary arena a
 * sweep button that OnSweep handles by checking level and stamina before sending a sweep request.
 */
using System.Security.Cryptography;
using LittleEmpire2;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.UI.Utils;
using UnityEngine;
using rpc;
using config;
using view;

public class BattleItem : MonoBehaviour   
{
    /// <summary>
    /// Row data set by both Init methods; Update reads its Self flag, OnSweep uses the opponent's
    /// user id, and BattleItemClk reads it on click.
    /// </summary>
    public BattleItemInfo    Info;

    public UILabel           NoLabel;
    public UILabel           LevelLabel;
    public UILabel           NameLabel;
    public UILabel           CreditLabel;

    public GameObject        BattleBtn;
    public GameObject        TimeBtn;
    public UILabel           TimeLabel;
    public UISprite          Back;


    /// <summary>
    /// Parallel per-slot sprite arrays: index i of each belongs to hero slot i, and the Init
    /// methods reset indices 0 to 4, so each needs at least five entries.
    /// </summary>
    public UISprite[]        Frms;
    public UISprite[]        ItemBks;
    public UISprite[]        ItemIcons;
    public UISprite[]        QuaIcons;
    public UISprite[]        StarIcons;
    public UILabel           Power;
    public GameObject        PowerObj;
    public GameObject        LayoutBtn;
    public GameObject        RewardGroup;

    /// <summary>
    /// Sibling XDataBattleItem found in Awake; besides supplying the widget references, it owns
    /// SweepGroup and SweepLabel, which InitBattleItemInfo uses directly.
    /// </summary>
    public XDataBattleItem   BaseType;

    public UILabel ServerName;

    void Start () 
    {

    }

    // Update is called once per frame

    void Update () 
    {
        // Only the player's own row has a running countdown; opponent rows and rows whose Info is
        // still null skip the work.
        if (Info != null && Info.Self)
        {
            // The static list-frame flag picks the timer source: the battle list's reward
            // countdown, or otherwise the cross-arena finish countdown. Both are seconds formatted
            // by SysUtil.SecToStr, and they overwrite the "1:00" placeholder written by the Init
            // methods.
            if (!BattleListFrame.viewMulServerPvpHeros)
            {
                var dataList        = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BATTLELIST) as DataSysBattleList;
                TimeLabel.text      = SysUtil.SecToStr(dataList.RewardLeftTime);
            }
            else
            {
                var dataUser        = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                TimeLabel.text      = SysUtil.SecToStr(dataUser.ViewUser.crossArenaInfo.leftToArenaFinish);    
            }
        }
    }

    /// <summary>
    /// Fills the row for the cross-server arena, where opponent data comes from In.opp rather than
    /// In.Opponent.
    /// </summary>
    void InitCrossArenaItemInfo(BattleItemInfo In)
    {
        Info = In;

        // The null checks let prefabs without these widgets use the script; cross-arena rows hide
        // rewards and power and show the server name, the reverse of InitBattleItemInfo.
        if(RewardGroup != null)
        {
            RewardGroup.SetActive(false);
        }

        if(ServerName != null)
        {
            ServerName.gameObject.SetActive(true);
        }
        
        if(PowerObj != null)
        {
            PowerObj.SetActive(false);
        }
        
        if(In.Self)
        {
            var dataUser    = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

            // The stored level is shown one higher, e.g. level 9 displays "Lv10", and rank
            // likewise, so rank 0 displays "1". Name and level come from the local user, while
            // rank and server still come from In.opp.
            LevelLabel.text = "Lv" + (dataUser.ViewUser.level+1).ToString();
            NameLabel.text  = dataUser.ViewUser.userInfo.name;
            NoLabel.text    = (In.opp.userSimple.rank + 1).ToString();
            if(ServerName != null)
                ServerName.text = In.opp.userSimple.serverName;

            // Own row: no battle button, but the timer and lineup buttons are shown.
            BattleBtn.SetActive(false);
            TimeBtn.SetActive(true);
            LayoutBtn.SetActive(true);

         
            // Hex channel values divided by 255 give Unity's 0..1 range, e.g. 0x55/255 ≈ 0.333;
            // this tint is applied only to the player's own row.
            Back.color      = new Color(0x55/(float)0xff, 0x83/(float)0xff, 0x65/(float)0xff);
            // Placeholder text until the next Update writes the real countdown.
            TimeLabel.text  = "1:00";

            int idx = 0;
            // Hides the slot sprites first so a lineup shorter than five leaves nothing from a
            // previous fill.
            for(int i=0; i<5; i++)
            {
                ItemBks[i].gameObject.SetActive(false);
                ItemIcons[i].gameObject.SetActive(false);
                QuaIcons[i].gameObject.SetActive(false);
                StarIcons[i].gameObject.SetActive(false);
            }

            // Only the first team, heros[0], is drawn; a null or empty team list leaves the slots
            // as reset above.
            if(In.opp.heros != null && In.opp.heros.Count > 0)
            {
                // Slots fill in list order from index 0. Each hero's upgrade picks the frame,
                // background and decoration sprites, its star count picks the star sprite, and its
                // configured warrior entry supplies the icon.
                foreach(var hero in Info.opp.heros[0].heros)
                {
                    PBWarriorItemConf heroconf  = App.Game.ConfigureMgr.GetWarriorConf(hero.gid);
                    Frms[idx].gameObject.SetActive(true);
                    ItemBks[idx].gameObject.SetActive(true);
                    ItemIcons[idx].gameObject.SetActive(true);
                    QuaIcons[idx].gameObject.SetActive(true);
                    StarIcons[idx].gameObject.SetActive(true);
                    Frms[idx].spriteName        = UIUtils.GetSpriteFrameNameByHeroGrade(hero.upgrade);
                    ItemBks[idx].spriteName     = UIUtils.GetSpriteBackgroundNameByHeroGrade(hero.upgrade);
                    ItemIcons[idx].spriteName   = heroconf.icon;
                    QuaIcons[idx].spriteName    = UIUtils.GetFrameDecorationByHeroGrade(hero.upgrade);
                    StarIcons[idx].spriteName   = UIUtils.GetStarSpriteByHeroStar(hero.star);
                    idx++;
                }
            }

            
        }
        else
        {
            // Opponent row in the cross arena: all text comes from the opponent's userSimple, with
            // the same plus-one display as the own row.
            LevelLabel.text = "Lv" + (In.opp.userSimple.level+1).ToString();
            NameLabel.text  = In.opp.userSimple.userName;
            NoLabel.text    = (In.opp.userSimple.rank + 1).ToString();
             if(ServerName != null)
                ServerName.text = In.opp.userSimple.serverName;

            // Opponent rows offer the battle button instead of the timer and lineup buttons.
            BattleBtn.SetActive(true);
            TimeBtn.SetActive(false);
            LayoutBtn.SetActive(false);

            int idx = 0;
            for(int i=0; i<5; i++)
            {
                ItemBks[i].gameObject.SetActive(false);
                ItemIcons[i].gameObject.SetActive(false);
                QuaIcons[i].gameObject.SetActive(false);
                StarIcons[i].gameObject.SetActive(false);
            }

            // Same slot filling as the own row, from the opponent's first team.
            if(In.opp.heros != null && In.opp.heros.Count > 0)
            {
                foreach(var hero in In.opp.heros[0].heros)
                {
                    PBWarriorItemConf heroconf  = App.Game.ConfigureMgr.GetWarriorConf(hero.gid);
                    Frms[idx].gameObject.SetActive(true);
                    ItemBks[idx].gameObject.SetActive(true);
                    ItemIcons[idx].gameObject.SetActive(true);
                    QuaIcons[idx].gameObject.SetActive(true);
                    StarIcons[idx].gameObject.SetActive(true);
                    Frms[idx].spriteName        = UIUtils.GetSpriteFrameNameByHeroGrade(hero.upgrade);
                    ItemBks[idx].spriteName     = UIUtils.GetSpriteBackgroundNameByHeroGrade(hero.upgrade);
                    ItemIcons[idx].spriteName   = heroconf.icon;
                    QuaIcons[idx].spriteName    = UIUtils.GetFrameDecorationByHeroGrade(hero.upgrade);
                    StarIcons[idx].spriteName   = UIUtils.GetStarSpriteByHeroStar(hero.star);
                    idx++;
                }
            }
        }
    }

    /// <summary>
    /// Fills the row for the ordinary arena from In.Opponent; the own row instead takes its hero
    /// slots from the local user's layoutHeros.
    /// </summary>
    void InitBattleItemInfo(BattleItemInfo In)
    {
        Info        = In;

        DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

        // Ordinary-arena rows show rewards and power and hide the server name.
        if(RewardGroup != null)
        {
            RewardGroup.SetActive(true);
        }

        if(ServerName != null)
        {
            ServerName.gameObject.SetActive(false);
        }
        
        if(PowerObj != null)
        {
            PowerObj.SetActive(true);
        }

        if(In.Self)
        {
            LevelLabel.text                 = "Lv" + (dataSysUser.ViewUser.level+1).ToString();
            NameLabel.text                  = dataSysUser.ViewUser.userInfo.name;
            // The own row gets no sweep group; its rank, score and power still come from
            // In.Opponent.
            BaseType.SweepGroup.SetActive(false);
            NoLabel.text                    = (In.Opponent.pvpRank.rank + 1).ToString ();
            CreditLabel.text                = In.Opponent.pvpRank.score.ToString();
            Power.text                      = In.Opponent.powerRank.ToString();

            BattleBtn.SetActive(false);
            TimeBtn.SetActive(true);
            LayoutBtn.SetActive(true);

            Back.color  = new Color(0x55/(float)0xff, 0x83/(float)0xff, 0x65/(float)0xff);
            TimeLabel.text = "1:00";

            int idx = 0;
            for(int i=0; i<5; i++)
            {
                ItemBks[i].gameObject.SetActive(false);
                ItemIcons[i].gameObject.SetActive(false);
                QuaIcons[i].gameObject.SetActive(false);
                StarIcons[i].gameObject.SetActive(false);
            }

            // The own lineup is read from the local user's layoutHeros rather than from
            // In.Opponent.
            foreach(var hero in dataSysUser.ViewUser.layoutHeros)
            {
                PBWarriorItemConf heroconf  = App.Game.ConfigureMgr.GetWarriorConf(hero.gid);
                Frms[idx].gameObject.SetActive(true);
                ItemBks[idx].gameObject.SetActive(true);
                ItemIcons[idx].gameObject.SetActive(true);
                QuaIcons[idx].gameObject.SetActive(true);
                StarIcons[idx].gameObject.SetActive(true);
                Frms[idx].spriteName        = UIUtils.GetSpriteFrameNameByHeroGrade(hero.upgrade);
                ItemBks[idx].spriteName     = UIUtils.GetSpriteBackgroundNameByHeroGrade(hero.upgrade);
                ItemIcons[idx].spriteName   = heroconf.icon;
                QuaIcons[idx].spriteName    = UIUtils.GetFrameDecorationByHeroGrade(hero.upgrade);
                StarIcons[idx].spriteName   = UIUtils.GetStarSpriteByHeroStar(hero.star);
                idx++;
            }
        }
        else
        {
            // Sweep is offered only against an opponent whose rank number is larger than the
            // player's arena rank. With rank 3 against rank 10, 3 < 10, so the sweep group shows
            // and the battle button is hidden; against rank 2 the battle button shows instead.
            var myPvpScore                  = dataSysUser.ViewUser.arena.rank;
            var canSweep                    = myPvpScore < In.Opponent.pvpRank.rank;

            BaseType.SweepGroup.SetActive(canSweep);
            // Localized text is formatted with the configured pvpSweepCount.
            BaseType.SweepLabel.text        = string.Format(MultilanguageMgr.GetMutiText("text_1997")
                                                                        , App.Game.ConfigureMgr.Cfg.globalConf.pvpSweepCount);
            BattleBtn.SetActive(!canSweep);
            LevelLabel.text                 = "Lv" + (In.Opponent.userSimple.level+1).ToString();
            NameLabel.text                  = In.Opponent.userSimple.name;
            NoLabel.text                    = (In.Opponent.pvpRank.rank + 1).ToString ();
            CreditLabel.text                = In.Opponent.pvpRank.score.ToString();

            TimeBtn.SetActive(false);
            LayoutBtn.SetActive(false);

            Power.text                      = In.Opponent.powerRank.ToString();

            int idx = 0;
            for(int i=0; i<5; i++)
            {
                ItemBks[i].gameObject.SetActive(false);
                ItemIcons[i].gameObject.SetActive(false);
                QuaIcons[i].gameObject.SetActive(false);
                StarIcons[i].gameObject.SetActive(false);
            }

            // Opponent slots come from In.Opponent.heros.heros, filled in list order like the own
            // row.
            foreach(var hero in In.Opponent.heros.heros)
            {
                PBWarriorItemConf heroconf  = App.Game.ConfigureMgr.GetWarriorConf(hero.gid);
                Frms[idx].gameObject.SetActive(true);
                ItemBks[idx].gameObject.SetActive(true);
                ItemIcons[idx].gameObject.SetActive(true);
                QuaIcons[idx].gameObject.SetActive(true);
                StarIcons[idx].gameObject.SetActive(true);
                Frms[idx].spriteName        = UIUtils.GetSpriteFrameNameByHeroGrade(hero.upgrade);
                ItemBks[idx].spriteName     = UIUtils.GetSpriteBackgroundNameByHeroGrade(hero.upgrade);
                ItemIcons[idx].spriteName   = heroconf.icon;
                QuaIcons[idx].spriteName    = UIUtils.GetFrameDecorationByHeroGrade(hero.upgrade);
                StarIcons[idx].spriteName   = UIUtils.GetStarSpriteByHeroStar(hero.star);
                idx++;
            }
        }
    }

    /// <summary>
    /// Runs two local checks in order, level first and then stamina; a request is sent only when
    /// both pass.
    /// </summary>
    public void OnSweep()
    {
        var dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

        // The raw level is compared with pvpSweepLevel, but the toast shows pvpSweepLevel+1,
        // matching the plus-one level display of the labels.
        if (dataSysUser.ViewUser.level < App.Game.ConfigureMgr.Cfg.globalConf.pvpSweepLevel)
        {
                    UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_1998"),
                                               App.Game.ConfigureMgr.Cfg.globalConf.pvpSweepLevel+1), 0);
        }
        else if (dataSysUser.ViewUser.power < App.Game.ConfigureMgr.Cfg.globalConf.pvpStamina * 
                                              App.Game.ConfigureMgr.Cfg.globalConf.pvpSweepCount)
        {
           // Reached when power is below pvpStamina times pvpSweepCount, e.g. pvpStamina 5 and
           // pvpSweepCount 3 require at least 15; the buy-stamina dialog opens and nothing is
           // sent.
           UICommon.ShowBuyStaminaDlg(UICommon.BuyPowerValueGid);
        }
        else
        {
            // Sends the sweep request with the opponent's user id; the callback receives the
            // request and the response.
            LittleEmpire2.GameLogic.HttpMsgSender.HttpPvpSender.SendArenaPVPSweepRequset(Info.Opponent.userSimple.id, 
                (req, resp) =>{
                    
                    // The rewards are stored on the reward frame before it is activated, so it
                    // already holds them when it opens; the reward sound plays afterwards.
                    ReceiveRewardFrame  frm = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame) as ReceiveRewardFrame;
                    frm.Rewards = resp.arenaPVPFight.response.reward;
                    
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
                    App.SoundMgr.Play(AudioResources.reward,false,false,1f);

                    });
        }  
       
    }

    /// <summary>
    /// Runs before Start and Update. When a sibling XDataBattleItem exists, copies its enabled
    /// state and every widget reference from it, replacing any set on this component; without one,
    /// the fields keep what was assigned here.
    /// </summary>
    void Awake()
    {
        BaseType = this.GetComponent<XDataBattleItem>();
        if (BaseType != null)
        {
            this.enabled        = BaseType.enabled;
            NoLabel             = BaseType.NoLabel;
            LevelLabel          = BaseType.LevelLabel;
            NameLabel           = BaseType.NameLabel;
            CreditLabel         = BaseType.CreditLabel;
            BattleBtn           = BaseType.BattleBtn;
            TimeBtn             = BaseType.TimeBtn;
            TimeLabel           = BaseType.TimeLabel;
            Back                = BaseType.Back;
            Frms                = BaseType.Frms;
            ItemBks             = BaseType.ItemBks;
            ItemIcons           = BaseType.ItemIcons;
            QuaIcons            = BaseType.QuaIcons;
            StarIcons           = BaseType.StarIcons;
            Power               = BaseType.Power;
            PowerObj            = BaseType.PowerObj;
            LayoutBtn           = BaseType.LayoutBtn;
            RewardGroup         = BaseType.RewardGroup;
            ServerName          = BaseType.ServerName;
        }

    }
}
