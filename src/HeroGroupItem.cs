/*
 * Fills one hero group row. Awake copies the label references from an XDataHeroGroupItem component
 * when one is present. InitHeroGroupItem stores the hero, sets the Name label from the localized
 * name in the warrior config, and hides the four name and description pairs while tinting them
 * gray.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.UI;

public class HeroGroupItem : MonoBehaviour
{
    private view.PBViewHero Info;
    public UILabel Name;
    public UILabel Name1;
    public UILabel Desc1;
    public UILabel Name2;
    public UILabel Desc2;
    public UILabel Name3;
    public UILabel Desc3;
    public UILabel Name4;
    public UILabel Desc4;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    void InitHeroGroupItem(view.PBViewHero Hero)
    {
        Info = Hero;
        // A gray of 178/255 (about 0.698) on each channel, applied to all four pairs.
        Color gray = new Color(178 / 255f, 178 / 255f, 178 / 255f);
        config.PBWarriorItemConf conf = App.Game.ConfigureMgr.GetWarriorConf(Info.gid);
        // The name text comes from the config entry for the hero's gid, not from the hero view.
        Name.text = LittleEmpire2.MultilanguageMgr.GetMutiText(conf.nameId);

        Name1.gameObject.SetActive(false);
        Desc1.gameObject.SetActive(false);
        Name1.color = gray;
        Desc1.color = gray;

        Name2.gameObject.SetActive(false);
        Desc2.gameObject.SetActive(false);
        Name2.color = gray;
        Desc2.color = gray;

        Name3.gameObject.SetActive(false);
        Desc3.gameObject.SetActive(false);
        Name3.color = gray;
        Desc3.color = gray;

        Name4.gameObject.SetActive(false);
        Desc4.gameObject.SetActive(false);
        Name4.color = gray;
        Desc4.color = gray;

        DataSysWarrior HerosData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
    }

    void Awake()
    {
        // Without the XData component, the inspector-assigned labels are kept.
        XDataHeroGroupItem data = GetComponent<XDataHeroGroupItem>();
        if (data != null)
        {
            enabled = data.enabled;
            Name = data.Name;
            Name1 = data.Name1;
            Desc1 = data.Desc1;
            Name2 = data.Name2;
            Desc2 = data.Desc2;
            Name3 = data.Name3;
            Desc3 = data.Desc3;
            Name4 = data.Name4;
            Desc4 = data.Desc4;
        }
    }

}
