/*
 * Shows a soldier upgrade panel from a SoldierUpgradeInfo: a title with the target level, the time
 * and gold costs, and a 3D model of the soldier. SoldierUpgradeInformationFrameInit sets the
 * labels and then requests the mesh, texture and animation assets, tagging each request with
 * loadSeq. The callbacks drop null or stale results, record their asset and call ResReadyNotify.
 * ResReadyNotify builds the model under SoldierRoot once all three assets are present and the
 * object is active.
 */
using UnityEngine;
using System;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.DataSystem;

public class SoldierUpgradeInformationFrameWapper : MonoBehaviour 
{
    public GameObject Attack;
    public GameObject Attack2;
    public GameObject Defense;
    public GameObject Defense2;
    public GameObject FQ;
    public GameObject FQ2;
    public GameObject HJ;
    public GameObject HJ2;
    public GameObject Hp;
    public GameObject Hp2;
    public GameObject Icon;
    public GameObject Level;
    public GameObject Name;
    public GameObject SoldierRoot;
    public GameObject SpendGold;
    public GameObject SpendTime;
    public UILabel    Title;
    
    //model show
    private Boolean meshLoaded = false;
    private Boolean texLoaded = false;
    private Boolean aniLoaded = false;
    private UnityEngine.Object meshObj = null;
    private UnityEngine.Object textureObj = null;
    private UnityEngine.Object aniObj = null;
    /// <summary>
    /// The model built from meshObj; it is destroyed when a new init starts.
    /// </summary>
    private GameObject go = null;
    /// <summary>
    /// The per-renderer material taken from Renderer.material; Unity does not free it with the
    /// model, so OnDestroy destroys it.
    /// </summary>
    private Material material = null;
    /// <summary>
    /// The string form of this counter goes out with each request; callbacks whose tag differs from
    /// the current value belong to an earlier init and are ignored.
    /// </summary>
    private int loadSeq = 0;

    /// <summary>
    /// Stored so that ResReadyNotify can read the warrior config for scale and facing.
    /// </summary>
    private SoldierUpgradeInfo In;

    void OnDestroy()
    {
        if( material != null )
        {
            UnityEngine.Object.Destroy(material);
            material = null;
        }
    }

    public void SoldierUpgradeInformationFrameInit(SoldierUpgradeInfo Info)
    {
        In = Info;
		
		string mutiStr = MultilanguageMgr.GetMutiText("text_290");
		// The template's {0} receives Level + 2; for example, a Level of 0 gives 2.
		mutiStr = mutiStr.Replace("{0}", (Info.Level + 2).ToString());
        Title.text = mutiStr;

        config.PBWarriorItemConf Item = App.Game.ConfigureMgr.GetWarriorConf(Info.Type);
       
		UILabel Label = SpendTime.GetComponent<UILabel>();
        Label.text = SysUtil.SecToStr(Info.SpendTime);

		Label = SpendGold.GetComponent<UILabel>();
		Label.text = Info.CostGold.ToString();

        // The counter is incremented before the requests, so older callbacks no longer match.
        loadSeq++;
        string seq = loadSeq.ToString();
        meshLoaded = false;
        texLoaded = false;
        aniLoaded = false;
        meshObj = null;
        textureObj = null;
        aniObj = null;
        
        if (go != null)
        {
            UnityEngine.Object.Destroy(go);
            go = null;
        }

        App.ResourceMgr.GetAssetAsync(Item.model + ".prefab", Item.model + ".prefab",
                        new ResListener(this.OnLoadMeshPrefab, seq),
                        0);

        // The texture is requested under its first 13 characters plus "_tex"; a name shorter than
        // 13 characters makes Substring throw.
        string BaseName = Item.texture.Substring(0, 13);

        App.ResourceMgr.GetAssetAsync(Item.texture + ".png", BaseName + "_tex",
            new ResListener(this.OnLoadTexture, seq),
            0);

        // The animation prefab name is the model name cut at its last underscore; "abc_01" leads
        // to "abc_ani.prefab". Without an underscore, LastIndexOf returns -1 and Substring throws.
        string aniName = Item.model.Substring(0, Item.model.LastIndexOf("_"));

        App.ResourceMgr.GetAssetAsync(aniName + "_ani.prefab", aniName + "_ani.prefab",
                        new ResListener(this.OnLoadAniPrefab, seq),
                        0);
    }

    void OnLoadMeshPrefab(UnityEngine.Object Obj, string param)
    {
        // Rejects a null asset or a result from a superseded init.
        if (null == Obj || param != loadSeq.ToString())
        {
            return;
        }

        this.meshObj = Obj;
        meshLoaded = true;

        Logger.Log(" *********************** OnLoadMeshPrefab *********************** ");

        // The callbacks may finish in any order; only the call that finds all three flags set
        // builds the model.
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
    /// If the object is inactive when an asset arrives, all flags are cleared and nothing is built
    /// until a new init reloads every asset.
    /// </summary>
    void ResReadyNotify()
    {
        if (false == this.gameObject.activeSelf)
        {
            meshLoaded = false;
            texLoaded = false;
            aniLoaded = false;

            return;
        }

        // This temporary facing is overwritten by uiDirection when the model is actually built.
        SoldierRoot.transform.rotation = Quaternion.Euler(0.0f, 150.0f, 0.0f);

        // go == null stops a second model from being created by a later notify.
        if (meshLoaded && texLoaded && aniLoaded && go == null)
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

            go.GetComponentInChildren<SkinnedMeshRenderer>().gameObject.layer = LayerMask.NameToLayer("GUI");

            Vector3 Size = Vector3.one;

            config.PBWarriorItemConf Item = App.Game.ConfigureMgr.GetWarriorConf(In.Type);

            // Uniform scale is uiSize × 2; for example, a uiSize of 1.5 gives 3.
            Size = Size * Item.uiSize * 2.0f;
            
            go.transform.localScale = Size;

            SoldierRoot.transform.rotation = Quaternion.Euler(0.0f, Item.uiDirection, 0.0f);

            Logger.Log(" *********************** ResReadyNotify *********************** ");
        }
    }
    
    //Awake
    private void Awake()
    {
        // Widget references come from the XData component whenever it exists.
        XDataSoldierUpgradeInformationFrameWapper xData = base.GetComponent<XDataSoldierUpgradeInformationFrameWapper>();
        if (xData != null)
        {
            this.enabled = xData.enabled;

            Attack        = xData.Attack;
            Attack2       = xData.Attack2;
            Defense       = xData.Defense;
            Defense2      = xData.Defense2;
            FQ            = xData.FQ;
            FQ2           = xData.FQ2;
            HJ            = xData.HJ;
            HJ2           = xData.HJ2;
            Hp            = xData.Hp;
            Hp2           = xData.Hp2;
            Icon          = xData.Icon;
            Level         = xData.Level;
            Name          = xData.Name;
            SoldierRoot   = xData.SoldierRoot;
            SpendGold     = xData.SpendGold;
            SpendTime     = xData.SpendTime;
            Title         = xData.Title;
        }
    }
}
