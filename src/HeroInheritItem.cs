/*
 * Represents one selectable hero in the inherit list. InitHeroItem looks up the hero by id, then
 * fills the name, the displayed level, the icon and a quality frame sprite from the warrior
 * config. OnClick broadcasts a "SelectHeroInInherit" message carrying the stored ID. Awake copies
 * the ID and the object references from XDataHeroInheritItem when that component is present.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using config;
using LittleEmpire2.GameLogic.UI;

public class HeroInheritItem : MonoBehaviour
{
    public long ID;
    public UnityEngine.GameObject Name;
    public UnityEngine.GameObject Quality;
    public UnityEngine.GameObject Level;
    public UnityEngine.GameObject Icon;
    void Start()
    {
    }

    void Update()
    {

    }

    void InitHeroItem(long heroID)
    {
        ID = heroID;
        DataSysWarrior datas = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
        view.PBViewHero heroItem = datas.GetHero(heroID);
        PBWarriorItemConf conf = App.Game.ConfigureMgr.GetWarriorConf(heroItem.gid);
        Name.GetComponent<UILabel>().text = LittleEmpire2.MultilanguageMgr.GetMutiText(conf.nameId);
        // The stored level is shown plus one, so level 0 appears as "Lv.1".
        Level.GetComponent<UILabel>().text = "Lv." + (heroItem.level + 1).ToString();
        Icon.GetComponent<UISprite>().spriteName = conf.icon;
        UISprite quality = Quality.GetComponent<UISprite>();
        // If Quality has no UISprite, the frame is left unchanged.
        if (null != quality)
        {
            // Qualities 4 and 5 share the purple frame. Any other value leaves the current sprite
            // as it is.
            switch (conf.quality)
            {
                case 1:
                    quality.spriteName = "panel_white";
                    break;
                case 2:
                    quality.spriteName = "panel_green";
                    break;
                case 3:
                    quality.spriteName = "panel_blue";
                    break;
                case 4:
                case 5:
                    quality.spriteName = "panel_purple";
                    break;
                default:
                    break;
            }
        }        
    }

    void OnClick() 
	{
        QuickParamMsg msg = new QuickParamMsg("SelectHeroInInherit");
        // Receivers read the selected hero's ID from _long.
        msg._long = ID;
        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(msg);
	}

	string IDtoQuality(int id)
	{
		return "Quality" + id.ToString();
	}
    void Awake()
    {
        XDataHeroInheritItem data = GetComponent<XDataHeroInheritItem>();
        if (data != null)
        {
            enabled = data.enabled;
            ID = data.ID;
            Name = data.Name;
            Quality = data.Quality;
            Level = data.Level;
            Icon = data.Icon;
        }        
    }
}
