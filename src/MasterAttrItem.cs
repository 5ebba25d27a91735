/*
 * Shows one attribute row for the hero open in HeroInformationFrame, either a mastery level reward
 * or a glyph attribute passed in as strings. Mastery rows read the hero's mastery type config,
 * whose value and ability lists are indexed by the zero-based level Mlv, and gray out levels the
 * hero has not yet reached.
 */
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using UnityEngine;

public class MasterAttrItem : MonoBehaviour {

    public UILabel LvName;
    public UILabel Lv;
    public UILabel Name;
    public UILabel Val;
    public UISprite Icon;

    void Start() {

    }

    void Update() {

    }

    private void InitMasterAttrItem(int Mlv) {

        config.PBWarriorItemConf heroConf = App.Game.ConfigureMgr.GetWarriorConf(HeroInformationFrame.Hero.gid);

        // masteryType is one-based, so type 1 reads typeConf[0]; values and abilities share the
        // index Mlv.
        List<int>values=App.Game.ConfigureMgr.Cfg.heroMasterConf.typeConf[heroConf.masteryType-1].value;

        List<config.PBAbilityType>abilities=App.Game.ConfigureMgr.Cfg.heroMasterConf.typeConf[heroConf.masteryType-1].ability;

        Lv.text = "Lv"+(Mlv+1).ToString();

        config.PBAttributeConf attr = App.Game.ConfigureMgr.GetAttributeConf(abilities[Mlv]);

        Name.text = MultilanguageMgr.GetMutiText(attr.nameId);

        Val.text = "+"+values[Mlv].ToString();

        Icon.spriteName = attr.icon;

        // Mlv is zero-based: with masteryLevel 2, rows 0 and 1 are white and rows from 2 on are
        // gray.
        if(HeroInformationFrame.Hero.masteryLevel-1<Mlv)
        {
            LvName.color=Color.gray;
            Lv.color=Color.gray;
            Name.color=Color.gray;
            Val.color=Color.gray;
        }
        else
        {
            LvName.color=Color.white;
            Lv.color=Color.white;
            Name.color=Color.white;
            Val.color=Color.white;
        }
    }

    /// <summary>
    /// paras holds the sprite name, name text and value text at indexes 0, 1 and 2; LvName and Lv
    /// are not touched here.
    /// </summary>
    private void InitGlyphAttrItem(List<string> paras)
    {
        Icon.spriteName = paras[0];
        Name.text = paras[1];
        Val.text = paras[2];

            Name.color=Color.white;
            Val.color=Color.white;
    }


    /// <summary>
    /// Copies the enabled flag and widget references from an XDataMasterAttrItem on the same
    /// object, when there is one.
    /// </summary>
    private void Awake() {
        XDataMasterAttrItem xDataObj=gameObject.GetComponent<XDataMasterAttrItem>();
        if (xDataObj != null)
        {
            this.enabled = xDataObj.enabled;
            Lv = xDataObj.Lv;
            Name = xDataObj.Name;
            Val = xDataObj.Val;
            Icon = xDataObj.Icon;
            LvName = xDataObj.LvName;
        }

    }
}
