/*
 * Shows a cross-arena opponent's level, name and three hero teams, read from
 * CrossArenaHerosFrame.Instance.Info.opp. InitHeros hides the inner parts of all 15 slots, then
 * fills one slot per hero, with each team in its own row of five. ToFight sets a static flag on
 * FightHeroPrepareFrame and opens preparation; the preparation callback starts the cross-arena
 * battle.
 */
using UnityEngine;

using rpc;
using config;
using view;

using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic.LogicObjs;
using LBE.Data;
using LittleEmpire2.Base.Util;

public class CrossArenaHerosFrameWrapper : MonoBehaviour
{
    public UISprite[] Frms;
    public UISprite[] ItemBks;
    public UISprite[] ItemIcons;
    public UISprite[] QuaIcons;
    public UISprite[] StarIcons;

    public UILabel Lv;
    public UILabel Name;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void InitHeros()
    {
        // The stored level is shown plus one, so 9 displays as "LV 10".
        Lv.text = "LV " + (CrossArenaHerosFrame.Instance.Info.opp.userSimple.level + 1);
        Name.text = CrossArenaHerosFrame.Instance.Info.opp.userSimple.userName;
        // Frames are not hidden here; only the background, icon, quality and star parts are.
        for (int i = 0; i < 15; ++i)
        {
            ItemBks[i].gameObject.SetActive(false);
            ItemIcons[i].gameObject.SetActive(false);
            QuaIcons[i].gameObject.SetActive(false);
            StarIcons[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < 3; ++i)
        {
            int cur = 0;

            foreach (var item in CrossArenaHerosFrame.Instance.Info.opp.heros[i].heros)
            {
                // Team i owns slots i*5 to i*5+4, so the third hero of team 2 lands at 2*5+2 = 12.
                int offset = i * 5 + cur;
                PBWarriorItemConf heroconf = App.Game.ConfigureMgr.GetWarriorConf(item.gid);
                Frms[offset].gameObject.SetActive(true);
                ItemBks[offset].gameObject.SetActive(true);
                ItemIcons[offset].gameObject.SetActive(true);
                QuaIcons[offset].gameObject.SetActive(true);
                StarIcons[offset].gameObject.SetActive(true);
                Frms[offset].spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(item.upgrade);
                ItemBks[offset].spriteName = UIUtils.GetSpriteBackgroundNameByHeroGrade(item.upgrade);
                ItemIcons[offset].spriteName = heroconf.icon;
                QuaIcons[offset].spriteName = UIUtils.GetFrameDecorationByHeroGrade(item.upgrade);
                StarIcons[offset].spriteName = UIUtils.GetStarSpriteByHeroStar(item.star);
                ++cur;
            }
        }
    }
    void CloseUI()
    {
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CrossArenaHerosFrame, false);
    }
    void ToFight()
    {
        // The static flag is set before the preparation frame opens, so it is already in place
        // when that frame builds.
        FightHeroPrepareFrame.viewMulServerPvpHeros = true;
        FightHeroPrepareFrame.Instance.OpenFightHeroPrepare(() =>
        {
            Battle3DState.EnterBattle(EBattle3DType.eCrossArena, null, true);
        }, FightHeroPrepareFrame.EPrepareType.eCrossArena);
    }

    void Awake()
    {
        // References from the XData component replace inspector values when that component is
        // present.
        var xData = this.GetComponent<XDataCrossArenaHerosFrameWrapper>();

        if (null != xData)
        {
            enabled = xData.enabled;
            Frms = xData.Frms;
            ItemBks = xData.ItemBks;
            ItemIcons = xData.ItemIcons;
            QuaIcons = xData.QuaIcons;
            StarIcons = xData.StarIcons;

            Lv = xData.Lv;
            Name = xData.Name;
        }
    }
}
