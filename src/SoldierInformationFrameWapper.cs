/*
 * Fills a soldier detail panel from a SoldierRecruitmentInfo and shows a 3D model of that soldier.
 * SoldierInformationFrameInit writes the labels, icon and description, then starts three
 * asynchronous loads (mesh prefab, texture, animation prefab), each tagged with the current load
 * sequence number. Each load callback drops null results and results tagged with an older
 * sequence, stores its asset and calls ResReadyNotify. ResReadyNotify builds the model under
 * SoldierRoot once all three assets have arrived. Awake takes the widget references from an XData
 * component when one is present.
 */
using UnityEngine;
using System;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.DataSystem;

public class SoldierInformationFrameWapper : MonoBehaviour 
{
    public GameObject	Attack;
    public GameObject	AttackDistance;
    public GameObject	Defense;
    public GameObject	Desc;
    public GameObject	FQ;
    public GameObject	Gold;
    public GameObject	HP;
    public GameObject	Icon;
    public GameObject	Level;
    public GameObject	MK;
    public GameObject	Name;
    public GameObject	Population;
    public GameObject	ShadowRoot;
    public GameObject	Skill1;
    public GameObject	Skill1Desc;
    public GameObject	Skill2;
    public GameObject	Skill2Desc;
    public UILabel	    SkillName;
    public GameObject	SoldierRoot;
    public GameObject	SpendTime;
    public UILabel	    Title;
    
    //model show
    private Boolean meshLoaded = false;
    private Boolean texLoaded = false;
    private Boolean aniLoaded = false;
    private UnityEngine.Object meshObj = null;
    private UnityEngine.Object textureObj = null;
    private UnityEngine.Object aniObj = null;
    /// <summary>
    /// The model built from meshObj; it is destroyed on re-init, so at most one model sits under
    /// SoldierRoot at a time.
    /// </summary>
    private GameObject go = null;
    /// <summary>
    /// Holds the material that Renderer.material creates for the model's renderer; Unity does not
    /// destroy such a material with its object, so OnDestroy destroys it.
    /// </summary>
    private Material material = null;
    /// <summary>
    /// Raised on each init; its string form travels with each load request as the callback
    /// parameter. If init runs twice before loads finish, the first round's callbacks carry "1"
    /// while loadSeq is 2, so they are ignored.
    /// </summary>
    private int loadSeq = 0;


    /// <summary>
    /// Kept so that ResReadyNotify can look up the warrior config for model scale and facing after
    /// the loads complete.
    /// </summary>
    private SoldierRecruitmentInfo In;

    void OnDestroy()
    {
        if( material != null )
        {
            UnityEngine.Object.Destroy(material);
            material = null;
        }
    }
    
    public void SoldierInformationFrameInit(SoldierRecruitmentInfo Info)
    {
        In = Info;

		UILabel Label = Name.GetComponent<UILabel>();
        Label.text = Info.Name;

		Label = SpendTime.GetComponent<UILabel>();
        Label.text = SysUtil.SecToStr(Info.SpendTime);

		Label = Population.GetComponent<UILabel>();
        Label.text = Info.CostPopulation.ToString();

		Label = Gold.GetComponent<UILabel>();
        Label.text = Info.CostGold.ToString();

		Label = Level.GetComponent<UILabel>();
        // Level is shown plus one, so a Level of 0 displays as "LV1"; the title below uses the
        // same rule.
        Label.text = "LV" + (Info.Level + 1);

        Title.text = Info.Name + " LV" + (Info.Level + 1);

        // The warrior config for this soldier type supplies the icon, description text id, model
        // name and texture name.
        config.PBWarriorItemConf Item = App.Game.ConfigureMgr.GetWarriorConf(Info.Type);

        UISprite Sprite = Icon.GetComponent<UISprite>();
        Sprite.spriteName = Item.icon;

        Desc.GetComponent<UILabel>().text = MultilanguageMgr.GetMutiText(Item.descId);
        
        //model 

        loadSeq++;
        string seq = loadSeq.ToString();
        meshLoaded = false;
        texLoaded = false;
        aniLoaded = false;
        meshObj = null;
        textureObj = null;
        aniObj = null;

        if( go != null )
        {
            UnityEngine.Object.Destroy(go);
            go = null;
        }
        
        App.ResourceMgr.GetAssetAsync(Item.model + ".prefab", Item.model + ".prefab",
						new ResListener(this.OnLoadMeshPrefab, seq),
						2);

        // The texture asset is requested under its first 13 characters plus "_tex"; Substring
        // throws if the texture name is shorter than 13 characters.
        string BaseName = Item.texture.Substring(0, 13);

        App.ResourceMgr.GetAssetAsync(Item.texture + ".png", BaseName + "_tex",
            new ResListener(this.OnLoadTexture, seq),
            2);

        // The animation name is the model name up to its last underscore; for "abc_01",
        // "abc_ani.prefab" is requested. The model name must contain an underscore, or Substring
        // is given -1 and throws.
        string aniName = Item.model.Substring(0, Item.model.LastIndexOf("_"));
        
        App.ResourceMgr.GetAssetAsync(aniName + "_ani.prefab", aniName + "_ani.prefab",
						new ResListener(this.OnLoadAniPrefab, seq),
						2);
    }

    void OnLoadMeshPrefab(UnityEngine.Object Obj, string param)
    {
        // Null results and callbacks from an earlier init are dropped, so stale assets never mix
        // with the current soldier.
        if (null == Obj || param != loadSeq.ToString())
        {
            return;
        }
        
		this.meshObj = Obj;
        meshLoaded = true;

        Logger.Log(" *********************** OnLoadMeshPrefab *********************** ");

        // The three callbacks may arrive in any order; each one calls ResReadyNotify, and only the
        // one that completes the set builds the model.
        ResReadyNotify();
    }

    void OnLoadAniPrefab(UnityEngine.Object Obj, string param)
    {
        if (null == Obj || param != loadSeq.ToString())
        {
            return;
        }

        this.aniObj = Obj;
        aniLoaded = true;

        Logger.Log(" *********************** OnLoadAniPrefab *********************** ");

        ResReadyNotify();
    }

    void OnLoadTexture(UnityEngine.Object Obj, string param)
    {
        if (null == Obj || param != loadSeq.ToString())
        {
            return;
        }

        textureObj = Obj;
        texLoaded = true;

        Logger.Log(" *********************** OnLoadTexture *********************** ");

        ResReadyNotify();
    }

    /// <summary>
    /// Builds the model only while this object is active. If the object is inactive, the flags are
    /// cleared, so the current round can no longer complete and the next init has to request the
    /// assets again.
    /// </summary>
    void ResReadyNotify()
    {
        if( false == this.gameObject.activeSelf )
        {
            meshLoaded = false;
            texLoaded = false;
            aniLoaded = false;

            return ;
        }

        // A default facing is set on every notify; it is replaced by the config's uiDirection once
        // the model is built.
        SoldierRoot.transform.rotation = Quaternion.Euler(0.0f, 150.0f, 0.0f);

        // The go == null check keeps a repeated notify from building a second model.
        if ( meshLoaded && texLoaded && aniLoaded && go == null )
        {
            go = (GameObject)GameObject.Instantiate(meshObj);
            go.transform.parent = SoldierRoot.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;

            CharacterLoader.CopyAnimation(go, aniObj, "idle");

            Texture tex = textureObj as Texture;
            SkinnedMeshRenderer r = go.GetComponentInChildren<SkinnedMeshRenderer>();
            if (null != r)
            {
                material = r.material;
                material.mainTexture = tex;
                
                material.renderQueue = 4000;
            }
            
            // The skinned mesh's object is put on the layer named "GUI".
            go.GetComponentInChildren<SkinnedMeshRenderer>().gameObject.layer = LayerMask.NameToLayer("GUI");

            Vector3 Size = Vector3.one;
            
            config.PBWarriorItemConf Item = App.Game.ConfigureMgr.GetWarriorConf(In.Type);
            
            // Scale is uiSize times two on all axes; for example, a uiSize of 0.5 gives a scale of
            // (1, 1, 1).
            Size = Size * Item.uiSize * 2.0f;
            
            go.transform.localScale = Size;
            
            SoldierRoot.transform.rotation = Quaternion.Euler(0.0f, Item.uiDirection, 0.0f);
            
            Logger.Log(" *********************** ResReadyNotify *********************** ");
        }
    }

    //Awake
    private void Awake()
    {
        // When the XData component exists, it supplies every widget reference, which replaces any
        // value set in the Inspector.
        XDataSoldierInformationFrameWapper xData = base.GetComponent<XDataSoldierInformationFrameWapper>();
        if (xData != null)
        {
            this.enabled = xData.enabled;

            Attack              = xData.Attack;
            AttackDistance      = xData.AttackDistance;
            Defense             = xData.Defense;
            Desc                = xData.Desc;
            FQ                  = xData.FQ;
            Gold                = xData.Gold;
            HP                  = xData.HP;
            Icon                = xData.Icon;
            Level               = xData.Level;
            MK                  = xData.MK;
            Name                = xData.Name;
            Population          = xData.Population;
            ShadowRoot          = xData.ShadowRoot;
            Skill1              = xData.Skill1;
            Skill1Desc          = xData.Skill1Desc;
            Skill2              = xData.Skill2;
            Skill2Desc          = xData.Skill2Desc;
            SkillName           = xData.SkillName;
            SoldierRoot         = xData.SoldierRoot;
            SpendTime           = xData.SpendTime;
            Title               = xData.Title;
        }
    }
}
