/// <summary>
/// Shows a hero's 3D model inside a UI panel. InitHeroModelItem discards any earlier model, looks
/// up the warrior config and starts a CharMaker build. When the model arrives, OnLoadHeroModel
/// parents it under HeroRoot, sizes, turns and layers it, applies the warrior effects and marks the
/// panel dirty after a short delay. Destroying the component clears the maker, and a click sends
/// ClkHeroToBattleMsg.
/// </summary>
public class HeroModelItem : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject HeroRoot;
    public UnityEngine.GameObject Panel;
    config.PBWarriorItemConf heroConf;
    LittleEmpire2.SkillPlayer.CharMaker heroMaker;

    public HeroModelItem()
    {
    }

    private void OnDestroy()
    {
        this.DestroyModel();
    }

    private void DestroyModel()
    {
        if (heroMaker != null)
        {
            heroMaker.Clear();
            this.heroMaker = null;
        }
    }

    private void InitHeroModelItem(LittleEmpire2.GameLogic.UI.BattleHeroInfo heroInfo)
    {
        this.DestroyModel();
        this.heroConf = LittleEmpire2.App.Game.ConfigureMgr.GetWarriorConf(heroInfo.Hero.gid);
        this.heroMaker = new LittleEmpire2.SkillPlayer.CharMaker(this.heroConf, true, heroInfo.HeroPos != 0, OnLoadHeroModel);
        this.heroMaker.Make();
    }

    private void OnLoadHeroModel(UnityEngine.GameObject go, bool hasNormalMap)
    {
        // A model that arrives while the component is disabled, or a null result, is left
        // unparented.
        if (!enabled)
        {
            return;
        }
        if (go == null)
        {
            return;
        }
        go.transform.parent = this.HeroRoot.transform;
        go.transform.localPosition = UnityEngine.Vector3.zero;
        HeroRoot.transform.rotation = UnityEngine.Quaternion.Euler(0f, 180f, 0f);
        // The base scale is 300 times the config's uiSize, so uiSize 0.5 gives 150, and 195 after
        // the 1.3 boost below.
        go.transform.localScale = UnityEngine.Vector3.one * 300f * (this.heroConf.uiSize);

        var heroSys = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_WARRIOR) as LittleEmpire2.GameLogic.DataSystem.DataSysWarrior;
        view.PBViewHero heroInfo = heroSys.GetHeroWithSameGid(this.heroConf.gid);
        if (heroInfo != null && heroInfo.skill3Gid == 40000223 && heroInfo.skill3Level != -1)
        {
            go.transform.localScale *= 1.3f;
        }

        // This final rotation replaces the 180-degree rotation set above.
        HeroRoot.transform.rotation = UnityEngine.Quaternion.Euler(0f, (float)heroConf.uiDirection, 0f);
        InvalidatePanel();
        LittleEmpire2.GameLogic.LogicObjs.LogicObjFactory.SuitWarriorEffect(go, this.heroConf.effectDetailList);
        if (hasNormalMap)
            LittleEmpire2.UnityEx.GameObjectExtension.SetLayerRecursively(go, UnityEngine.LayerMask.NameToLayer("HeroInfo"));
        else
            LittleEmpire2.UnityEx.GameObjectExtension.SetLayerRecursively(go, UnityEngine.LayerMask.NameToLayer("Water"));
    }

    private void OnClick()
    {
        LittleEmpire2.GameLogic.UI.ClkHeroToBattleMsg msg = new LittleEmpire2.GameLogic.UI.ClkHeroToBattleMsg("ClkHeroToBattleMsg");
        LittleEmpire2.App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(msg);
    }

    void InvalidatePanel()
    {
        // Invoke finds the method by name, so renaming InvalidatePanelImpl stops the refresh
        // without a compile error.
        Invoke("InvalidatePanelImpl", 0.001f);
    }

    void InvalidatePanelImpl()
    {
        Panel.GetComponent<UIPanel>().SetDirty();
    }

    void Awake()
    {
        var xdata = GetComponent<XDataHeroModelItem>();
        if (xdata != null)
        {
            this.enabled = xdata.enabled;
            this.HeroRoot = xdata.HeroRoot;
            this.Panel = xdata.Panel;
        }
    }

}
