/*
 * Shows one hero's portrait in a breakout view. InitHeroBreakItem looks up the hero by id and then
 * its warrior config, and sets the icon plus the grade-based frame, background and decoration
 * sprites. The star sprite comes from the star count passed in, not from the hero's data.
 * CopyField uses hasAssignField so the XData references are copied once, whichever of
 * InitHeroBreakItem or Awake runs first.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using config;
using LittleEmpire2.GameLogic.DataSystem;
using view;

public class HeroBreakOutItem : MonoBehaviour
{
    public UISprite Icon;
    public UISprite IconBackGoundTex;
    public UISprite IconBackGound;
    public UISprite Qua;
    public UISprite Star;

    private bool hasAssignField;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {

    }

    public void InitHeroBreakItem(long HeroId,int HeroStar) 
    {
        DataSysWarrior d= (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
        PBViewHero Info = d.GetHero(HeroId);
        // Calling CopyField here fills the widget references even if Awake has not run yet.
        CopyField();
        // An unknown hero id or a missing warrior config leaves all sprites unchanged.
        if(Info!=null)
        {
            PBWarriorItemConf pbw = App.Game.ConfigureMgr.GetWarriorConf(Info.gid);
            if (pbw != null)
            {
                Icon.spriteName = pbw.icon;
               Qua.spriteName =UIUtils.GetFrameDecorationByHeroGrade(Info.upgrade);
               IconBackGoundTex.spriteName = UIUtils.GetSpriteBackgroundNameByHeroGrade(Info.upgrade);
               IconBackGound.spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(Info.upgrade);
               Star.spriteName = UIUtils.GetStarSpriteByHeroStar(HeroStar);
            }

        }
    }


    #region 重构后的代码
    private void Awake()
    {
        CopyField();
    }

    private void CopyField()
    {
        if (hasAssignField)
        {
            return;
        }
        XDataHeroBreakOutItem xdata = GetComponent<XDataHeroBreakOutItem>();
        if (xdata != null)
        {
            enabled = xdata.enabled;
            Icon = xdata.Icon;
            IconBackGoundTex = xdata.IconBackGoundTex;
            IconBackGound = xdata.IconBackGound;
            Qua = xdata.Qua;
            Star = xdata.Star;
        }
        hasAssignField = true;
    }
    #endregion
}
