/*
 * Shows a hero evolve confirmation with stats, grade names, the skill that opens or the upgrade
 * gained, and a rotatable 3D model. InitHeroInfoUI resolves the hero from
 * HeroEvolveConformFrame.HeroID, drops any earlier model and fills the labels at once. It also
 * requests the model prefab and its texture from the resource manager. The load callbacks store
 * each asset with a loaded flag and call ResReadyNotify, which builds the model once both mesh and
 * texture are present, in whichever order they arrive. The model's material copies are kept in
 * materials and destroyed in OnDestroy, while Drag and PlayAnimation act on the built model.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.UnityEx;


public class HeroEvolveConformWapper : MonoBehaviour {
    /// <summary>
    /// Reading snr.material in ResReadyNotify creates a material copy per renderer that Unity does
    /// not free with the GameObject, so the copies are destroyed here.
    /// </summary>
    void OnDestroy()
    {
        foreach (Material m in materials)
        {
            Destroy(m);
        }
        materials.Clear();
    }
	void InitHeroInfoUI()
	{
        LittleEmpire2.GameLogic.DataSystem.DataSysWarrior dataWarrior = (LittleEmpire2.GameLogic.DataSystem.DataSysWarrior)(LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR));
        CurHero = dataWarrior.GetHero(LittleEmpire2.GameLogic.UI.HeroEvolveConformFrame.HeroID);        

        // Resets the load flags along with the old model, so both new assets must arrive before a
        // new model is built.
        DestroyModel();
        
               
        config.PBWarriorItemConf conf = LittleEmpire2.App.Game.ConfigureMgr.GetWarriorConf(CurHero.gid);

        //加载模型
        string meshFile = conf.model + ".prefab";
        // Loading is callback based; the labels below are filled without waiting for it.
        App.ResourceMgr.GetAsset(meshFile, meshFile, new ResListener(OnLoadMeshPrefab, string.Empty));
					
        //加载贴图
        string texturePack = conf.texture.Substring(0, 13);
        App.ResourceMgr.GetAsset(conf.texture + ".png", texturePack + "_tex", new ResListener(OnLoadTexture, string.Empty));

        SetHeroAttr(CurHero);
	}

    /// <summary>
    /// Returns the value of the last ability matching Type, truncated to int (12.7 gives 12), or 0
    /// when none matches.
    /// </summary>
    int GetValue(LBE.AbilityType Type, LBE.Ability[] Abi)
    {
        float Value = 0.0f;
        for (int i = 0; i < Abi.Length; i++)
        {
            if (Type == Abi[i].type)
            {
                Value = Abi[i].value;
            }
        }
        return (int)Value;
    }
    
    void SetHeroAttr(view.PBViewHero Hero)
    {
        // The abilities come from a logic warrior built from the hero's current data.
        LBE.Warrior WarriorLogic = LittleEmpire2.GameLogic.GameLogicUtil.CreateWarrior(Hero);
		LBE.Ability[] abis = WarriorLogic.Abilities;

        config.PBWarriorItemConf conf = LittleEmpire2.App.Game.ConfigureMgr.GetWarriorConf(Hero.gid);
        AddSkillPoint.text = string.Format(LittleEmpire2.MultilanguageMgr.GetMutiText("text_1068"), conf.GetEvolveSkillPoint(Hero.upgrade - 1).ToString());

        // Index upgrade - 1 is used for the Name/Upgrade row and index upgrade for the After row,
        // so upgrade must be at least 1 and below each array's length.
        int hpCur = conf.baseHp[Hero.upgrade - 1];
        int attackCur = conf.baseAttack[Hero.upgrade - 1];
        int basePhApCur = conf.basePhysicalArmor[Hero.upgrade - 1];
        int baseApCur = conf.baseAp[Hero.upgrade - 1];
        int baseMaCur = conf.baseMagicArmor[Hero.upgrade - 1];

        Name.text = LittleEmpire2.MultilanguageMgr.GetMutiText(conf.nameId);
        Upgrade.text = UIUtils.GetHeroGradePostfix(Hero.upgrade - 1);
        Name.color = UIUtils.GetTextColorByHeroGrade(Hero.upgrade - 1);
        Upgrade.color = UIUtils.GetTextColorByHeroGrade(Hero.upgrade - 1);

        NameAfter.text = LittleEmpire2.MultilanguageMgr.GetMutiText(conf.nameId);
        UpgradeAfter.text = UIUtils.GetHeroGradePostfix(Hero.upgrade);
        NameAfter.color = UIUtils.GetTextColorByHeroGrade(Hero.upgrade);
        UpgradeAfter.color = UIUtils.GetTextColorByHeroGrade(Hero.upgrade);

        conf = LittleEmpire2.App.Game.ConfigureMgr.GetWarriorConf(Hero.gid);
        int hp = conf.baseHp[Hero.upgrade];
        int attack = conf.baseAttack[Hero.upgrade];
        int basePhAp = conf.basePhysicalArmor[Hero.upgrade];
        int baseAp = conf.baseAp[Hero.upgrade];
        int baseMa = conf.baseMagicArmor[Hero.upgrade];

        // The "2" labels show the full ability values of the logic warrior.
        Hp2.text = "" + GetValue(LBE.AbilityType.HP, abis);
        Atk2.text = "" + GetValue(LBE.AbilityType.ATTACK, abis);
        Def2.text = "" + GetValue(LBE.AbilityType.PHYSICAL_ARMOR, abis);
        Fq2.text = "" + GetValue(LBE.AbilityType.AP, abis);
        Mk2.text = "" + GetValue(LBE.AbilityType.MAGIC_ARMOR, abis);
        
        // Subtracts the base-stat step between the two grades, e.g. an ability value of 1500 with
        // baseHp 600 at upgrade and 500 at upgrade - 1 shows 1400; int.Parse reads back the number
        // that was just written.
        Hp.text = "" + (int.Parse(Hp2.text) - (hp - hpCur));
        Atk.text = "" + (int.Parse(Atk2.text) - (attack - attackCur));
        Def.text = "" + (int.Parse(Def2.text) - (basePhAp - basePhApCur));
        Fq.text = "" + (int.Parse(Fq2.text) - (baseAp - baseApCur));
        Mk.text = "" + (int.Parse(Mk2.text) - (baseMa - baseMaCur));

        bool hasNew = false;
        config.PBHeroSkillConf heroSkillConf = LittleEmpire2.App.Game.ConfigureMgr.GetHeroSkillConf(Hero.gid);
        // skillinfo is read in triples: element i is the skill id and element i + 2 is the upgrade
        // at which the skill opens; a Count that is not a multiple of 3 makes the i + 2 read
        // throw.
        for(int i = 0; i < heroSkillConf.skillinfo.Count; i += 3)
        {
            // The first triple matching the hero's upgrade wins, because the loop breaks on it.
            if(Hero.upgrade == heroSkillConf.skillinfo[i + 2])
            {
                newSkillHeroName.text = LittleEmpire2.MultilanguageMgr.GetMutiText(conf.nameId);
                newSkillUpgrade.text = UIUtils.GetHeroGradePostfix(heroSkillConf.skillinfo[i + 2]);
                config.PBSkillConf skillConf = LittleEmpire2.App.Game.ConfigureMgr.GetSkillConf(heroSkillConf.skillinfo[i]);
                newSkillDesc.text = string.Format(LittleEmpire2.MultilanguageMgr.GetMutiText("hero_evolve_openskill"), LittleEmpire2.MultilanguageMgr.GetMutiText(skillConf.nameId));
                newSkillIcon.spriteName = skillConf.icon;
                newSkillIcon.gameObject.SetActive(true);
                hasNew = true;
                break;
            }
        }
        // With no skill opening at this upgrade, text_991 shows the intensify name for the upgrade
        // and the skill icon is hidden.
        if(!hasNew)
        {
            newSkillHeroName.text = LittleEmpire2.MultilanguageMgr.GetMutiText(conf.nameId);
            newSkillUpgrade.text = UIUtils.GetHeroGradePostfix(Hero.upgrade);
            newSkillDesc.text = string.Format(LittleEmpire2.MultilanguageMgr.GetMutiText("text_991"), LittleEmpire2.MultilanguageMgr.GetMutiText(conf.intensifyId[Hero.upgrade]));
            newSkillIcon.gameObject.SetActive(false);
        }
        
    }

	
	/// <summary>
	/// Acts only when a model exists, so flags left by a partly finished load stay set when go is
	/// null.
	/// </summary>
	void DestroyModel()
    {
        if (null != go)
        {
            Destroy(go);
            go = null; 
            meshObj = null;
            textureObj = null;
            aniObj = null;
            meshLoaded = false;
            texLoaded = false;
            aniLoaded = false;
        }
    }

    bool meshLoaded = false;
	Object meshObj = null;
	
    void OnLoadMeshPrefab(Object Obj, string param)
	{
		// A failed load leaves meshLoaded false, so the model is never built.
		if (null == Obj)
			return;
        
        meshObj = Obj;
        meshLoaded = true;
        ResReadyNotify ();
	}

    /// <summary>
    /// Not requested by InitHeroInfoUI, and aniLoaded is not needed for the model to be built.
    /// </summary>
    void OnLoadAniPrefab(Object Obj, string param)
    {
        if (null == Obj)
            return;

        aniObj = Obj;
        aniLoaded = true;
        ResReadyNotify();
    }

    bool texLoaded = false;
    Object textureObj = null;
	void OnLoadTexture(Object Obj, string param)
	{
		if (null == Obj)
			return;

        textureObj = Obj;
        texLoaded = true;
        ResReadyNotify ();
	}

	void ResReadyNotify()
    {
		// While the object is inactive the flags are cleared and nothing is built, so the assets
		// must be requested again.
		if( ! gameObject.activeSelf)
		{
			meshLoaded = false;
			texLoaded = false;
			aniLoaded = false;
			return;
		}
        
        // This rotation is replaced with the config's uiDirection once the model is built.
        HeroRoot.transform.rotation = Quaternion.Euler(0, 180, 0);
        
        if (meshLoaded && texLoaded)
		{
            go = Instantiate(meshObj) as GameObject;
            go.transform.parent = HeroRoot.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;

            Texture texture = textureObj as Texture;
            
            foreach(SkinnedMeshRenderer snr in go.GetComponentsInChildren<SkinnedMeshRenderer>())
            {
                snr.gameObject.layer = LayerMask.NameToLayer("GUI");
                
                // The copy's Self-Illumin/Diffuse shader, gray tint, queue 4000 (Unity's Overlay
                // value) and loaded texture draw the model as a GUI overlay.
                Material m = snr.material;
                m.shader = Shader.Find ("Self-Illumin/Diffuse");
                m.color = new Color (0.6f,0.6f,0.6f,1.0f);
                m.renderQueue = 4000;
                m.mainTexture = texture;
                materials.Add(m);
            }
            
            config.PBWarriorItemConf hero_config = LittleEmpire2.App.Game.ConfigureMgr.GetWarriorConf(CurHero.gid);
            HeroRoot.transform.rotation = Quaternion.Euler(0, hero_config.uiDirection, 0);

            DataSysWarrior dataWarrior = (DataSysWarrior)(LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR));
            if (CurHero != null && CurHero.skill3Gid == 40000223 && CurHero.skill3Level != -1)
            {
                // Multiplies the prefab's own scale instead of replacing it.
                go.transform.localScale *= 1.3f;
            }
    
            LogicObjFactory.SuitWarriorEffect(go, hero_config.effectDetailList);

            go.AddComponent<RenderQueueController>();
            // Runs after SuitWarriorEffect, so the added effect objects also land on the GUI
            // layer.
            go.SetLayerRecursively(LayerMask.NameToLayer("GUI"));

            // The model's root must carry an Animator, or GetComponent returns null and the call
            // throws.
            Animator animator = go.GetComponent<Animator>();
            animator.SetTrigger("play");

            //add play ani component
            PlayAniQueued playAniQueued = go.AddComponent<PlayAniQueued>();
            playAniQueued.Launch("idle", 1.5f);
		}
	}

    /// <summary>
    /// Rotates the model around its local up axis by the negative horizontal drag, e.g. delta.x =
    /// 10 turns it -10 degrees; nothing happens before the model exists.
    /// </summary>
    private void Drag(Vector2 delta)
    {
        if (null != go)
        {
            go.transform.Rotate(Vector3.up, -delta.x);
        }
    }

    /// <summary>
    /// Does nothing until ResReadyNotify has built the model.
    /// </summary>
    void PlayAnimation(string Anim)
    {
        if (null != go)
        {
            Animator animator = go.GetComponent<Animator>();
            animator.SetTrigger(Anim);
        }
    }

    void Awake()
    {
        // Without the XData component, the fields keep whatever values Unity serialized for them.
        XDataHeroEvolveConformWapper d = GetComponent<XDataHeroEvolveConformWapper>();
        if (d != null)
        {
            this.enabled = d.enabled;
            this.Atk = d.Atk;
            this.Atk2 = d.Atk2;
            this.Def = d.Def;
            this.Def2 = d.Def2;
            this.Fq = d.Fq;
            this.Fq2 = d.Fq2;
            this.HeroRoot = d.HeroRoot;
            this.Hp = d.Hp;
            this.Hp2 = d.Hp2;
            this.Mk = d.Mk;
            this.Mk2 = d.Mk2;
            this.Name = d.Name;
            this.NameAfter = d.NameAfter;
            this.Upgrade = d.Upgrade;
            this.UpgradeAfter = d.UpgradeAfter;
            this.Names = d.Names;
            this.OpenSkillNames = d.OpenSkillNames;
            this.OpenUpgrades = d.OpenUpgrades;
            this.newSkillHeroName = d.newSkillHeroName;
            this.newSkillUpgrade = d.newSkillUpgrade;
            this.newSkillDesc = d.newSkillDesc;
            this.newSkillIcon = d.newSkillIcon;
            this.AddSkillPoint = d.AddSkillPoint;
        }
    }
    // XInspector
    public UILabel Atk;
    public UILabel Atk2;
    public UILabel Def;
    public UILabel Def2;
    public UILabel Fq;
    public UILabel Fq2;
    public GameObject HeroRoot;
    public UILabel Hp;
    public UILabel Hp2;
    public UILabel Mk;
    public UILabel Mk2;
    public UILabel Name;
    public UILabel NameAfter;
    public UILabel Upgrade;
    public UILabel UpgradeAfter;
    public UILabel[] Names;
    public UILabel[] OpenSkillNames;
    public UILabel[] OpenUpgrades;
    public UILabel newSkillHeroName;
    public UILabel newSkillUpgrade;
    public UILabel newSkillDesc;
    public UISprite newSkillIcon;
    public UILabel AddSkillPoint;
    #region property
    #endregion
    bool aniLoaded = false;
    Object aniObj = null;

    /// <summary>
    /// Material copies owned by this component and destroyed in OnDestroy.
    /// </summary>
    List<Material> materials = new List<Material>();
    view.PBViewHero CurHero;
    long HeroId;
    GameObject go;
}
