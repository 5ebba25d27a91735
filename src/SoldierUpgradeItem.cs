/*
 * Shows one soldier type in an upgrade list. An unlocked soldier gets its name, next level and
 * gold cost, with the cost colored by affordability; a locked one gets grayed styling and the
 * required building level. A 3D model is shown under SoldierRoot. InitSoldierUpgradeItem fills the
 * labels, then requests three assets asynchronously: the mesh prefab, the texture and the
 * animation prefab. Each load callback sets its flag and calls ResReadyNotify, which builds the
 * model only once all three flags are set. A click shows a toast when the soldier is locked, or
 * else sends a SoldierUpgradeItemInfoMsg carrying Info.
 */
using UnityEngine;
using System;
using LittleEmpire2.GameLogic;

public class SoldierUpgradeItem : MonoBehaviour 
{
    public UnityEngine.GameObject BK;
    public UnityEngine.GameObject Gold;
    public UnityEngine.GameObject GoldLabel;
    public LittleEmpire2.GameLogic.DataSystem.SoldierUpgradeInfo Info;
    public UnityEngine.GameObject LevelLabel;
    public UnityEngine.GameObject LockedLabel;
    public UnityEngine.GameObject SoldierRoot;
    public UnityEngine.GameObject nameLabel;
    public UnityEngine.GameObject textureUI;


    /// <summary>
    /// The three loaded flags are reset on every init and again once the model is built, so each
    /// build needs a full set of three successful callbacks.
    /// </summary>
    private bool aniLoaded;

    private UnityEngine.Object aniObj;

    private GameObject go;

    private bool meshLoaded;

    private UnityEngine.Object meshObj;

    private bool texLoaded;

    private UnityEngine.Object textureObj;

    /// <summary>
    /// Reading Renderer.material creates a per-renderer material instance, which OnDestroy
    /// destroys.
    /// </summary>
    private Material material;

    /// <summary>
    /// The label's original colors are captured on the first init only, so a slot first shown
    /// locked (gray) can later be restored when shown unlocked.
    /// </summary>
    private bool nameStyleSaved;

    private Color nameColor;

    private Color nameEffectColor;

    private Color nameGradientBottom;

    private Color nameGradientTop;

    private void OnDestroy()
    {
        if (material != null)
        {
            UnityEngine.Object.Destroy(material);
            material = null;
        }
    }

    /// <summary>
    /// Stores Info and styles the labels for the locked or unlocked state. It then drops any
    /// previous model and starts the three asset loads.
    /// </summary>
    private void InitSoldierUpgradeItem(LittleEmpire2.GameLogic.DataSystem.SoldierUpgradeInfo In)
	{
        Info = In;
        config.PBWarriorItemConf soldierConf = LittleEmpire2.App.Game.ConfigureMgr.GetWarriorConf(Info.Type);
        if (!nameStyleSaved)
        {
            UILabel saved = nameLabel.GetComponent<UILabel>();
            nameColor = saved.color;
            nameEffectColor = saved.effectColor;
            nameGradientBottom = saved.gradientBottom;
            nameGradientTop = saved.gradientTop;
            nameStyleSaved = true;
        }
        if(!Info.IsLock)
        {
            UILabel label = nameLabel.GetComponent<UILabel>();
            label.text = LittleEmpire2.MultilanguageMgr.GetMutiText(soldierConf.nameId);
            label.color = nameColor;
            label.effectColor = nameEffectColor;
            label.gradientBottom = nameGradientBottom;
            label.gradientTop = nameGradientTop;
            LevelLabel.SetActive(true);
            GoldLabel.SetActive(true);
            Gold.SetActive(true);

            label = LevelLabel.GetComponent<UILabel>();
            LittleEmpire2.GameLogic.DataSystem.DataSysWarrior warriorDataSys = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_WARRIOR) as LittleEmpire2.GameLogic.DataSystem.DataSysWarrior;
            int level = warriorDataSys.GetSoldierProductLevel(Info.Type);
            // Shows the stored product level plus one; for example, a stored 0 shows "Lv 1".
            label.text = "Lv " + (level + 1);

            label = GoldLabel.GetComponent<UILabel>();
            label.text = Info.CostGold.ToString();

            LittleEmpire2.GameLogic.DataSystem.DataSysUser userData = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER) as LittleEmpire2.GameLogic.DataSystem.DataSysUser;
            // The cost turns red-orange only when gold is strictly below it; exactly enough gold
            // counts as affordable.
            if(userData.ViewUser.gold < Info.CostGold)
            {
                label.color = new Color(1.0f,0.2509804f,0.0f);
            }
            else
            {
                label.color = Color.white;
            }

            UISprite sprite = textureUI.GetComponent<UISprite>();
            sprite.spriteName = soldierConf.icon;

            LockedLabel.SetActive(false);

            sprite = BK.GetComponent<UISprite>();
            sprite.spriteName = "icon_beijing";

        }
        else
        {
            UILabel label = nameLabel.GetComponent<UILabel>();
            label.text = LittleEmpire2.MultilanguageMgr.GetMutiText(soldierConf.nameId);
            nameLabel.GetComponent<UILabel>().color = Color.gray;
            nameLabel.GetComponent<UILabel>().effectColor = new Color(0.5647059f,0.5647059f,0.5647059f);
            nameLabel.GetComponent<UILabel>().gradientBottom = Color.gray;
            nameLabel.GetComponent<UILabel>().gradientTop = Color.gray;

            LockedLabel.SetActive(true);
            LockedLabel.GetComponent<UILabel>().color = Color.gray;
            LockedLabel.GetComponent<UILabel>().effectColor = new Color(0.5647059f,0.5647059f,0.5647059f);
            string lockedText = LittleEmpire2.MultilanguageMgr.GetMutiText("text_187");
            // The text_187 template has its "{0}" replaced by NeedBuildingLevel + 1; for example,
            // 4 becomes "5". OnClick builds the same text for its toast.
            lockedText = lockedText.Replace("{0}", (Info.NeedBuildingLevel+1).ToString() );
            LockedLabel.GetComponent<UILabel>().text = lockedText;

            LevelLabel.SetActive(false);
            GoldLabel.SetActive(false);
            Gold.SetActive(false);

            UISprite sprite = BK.GetComponent<UISprite>();
            sprite.spriteName = "icon_beijing";
        }

        // The earlier model is destroyed first so that a repeated init does not stack models under
        // SoldierRoot.
        if (go != null)
        {
            UnityEngine.Object.Destroy(go);
            go = null;
        }    
        meshLoaded = false;
        texLoaded = false;
        aniLoaded = false;
       
        //load soldier app
        LittleEmpire2.App.ResourceMgr.GetAsset(soldierConf.model + ".prefab", soldierConf.model + ".prefab", new LittleEmpire2.Base.ResMgr.ResListener(this.OnLoadMeshPrefab, string.Empty), false, 0, 0);
        // The texture cache key is the texture name's first 13 characters plus "_tex". The
        // animation name is the model name up to its last underscore; for example, "abc_01" loads
        // "abc_ani.prefab".
        string textureKey = soldierConf.texture.Substring(0, 13);
        LittleEmpire2.App.ResourceMgr.GetAsset(soldierConf.texture + ".png", textureKey+"_tex", new LittleEmpire2.Base.ResMgr.ResListener(this.OnLoadTexture, string.Empty), false, 0, 0);
        string aniName = soldierConf.model.Substring(0, soldierConf.model.LastIndexOf("_"));
        LittleEmpire2.App.ResourceMgr.GetAsset(aniName + "_ani.prefab", aniName + "_ani.prefab", new LittleEmpire2.Base.ResMgr.ResListener(this.OnLoadAniPrefab, string.Empty), false, 0, 0);
    }

    void OnClick()
    {
        if(Info.IsLock)
        {
            string lockedText = LittleEmpire2.MultilanguageMgr.GetMutiText("text_187");
            lockedText = lockedText.Replace("{0}", (Info.NeedBuildingLevel + 1).ToString());
            LittleEmpire2.GameLogic.UI.UICommon.ShowToast(lockedText,0f);
            return;
        }

        LittleEmpire2.GameLogic.UI.SoldierUpgradeItemInfoMsg soldierUpgradeItemInfoMsg = new LittleEmpire2.GameLogic.UI.SoldierUpgradeItemInfoMsg("SoldierUpgradeItemInfoMsg");
        soldierUpgradeItemInfoMsg.Info = Info;
        LittleEmpire2.App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(soldierUpgradeItemInfoMsg);
    }

    /// <summary>
    /// A null result is ignored and its flag stays false, so no model is built for that init.
    /// </summary>
    private void OnLoadMeshPrefab(UnityEngine.Object Obj, string param)
	{
        if (null == Obj)
        {
            return;
        }
        meshObj = Obj;
        meshLoaded = true;
        Logger.Log(" *********************** OnLoadMeshPrefab *********************** ");
        ResReadyNotify();
	}

    private void OnLoadAniPrefab(UnityEngine.Object Obj, string param)
    {
        if (null == Obj)
        {
            return;
        }
        aniObj = Obj;
        aniLoaded = true;
        Logger.Log(" *********************** OnLoadAniPrefab *********************** ");
        ResReadyNotify();
    }

    private void OnLoadTexture(UnityEngine.Object Obj, string param)
	{
        if (null == Obj)
        {
            return;
        }
        textureObj = Obj;
        texLoaded = true;
        Logger.Log(" *********************** OnLoadTexture *********************** ");
        ResReadyNotify();
	}

    /// <summary>
    /// While the object is inactive, all flags are cleared and nothing is built. While it is
    /// active, every callback resets the root to 180 degrees before checking the flags.
    /// </summary>
    private void ResReadyNotify()
    {
        if (!gameObject.activeSelf)
        {
            meshLoaded = false;
            texLoaded = false;
            aniLoaded = false;
            return;
        }
        SoldierRoot.transform.rotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);

        if (meshLoaded && texLoaded && aniLoaded)
        {
            
            // The flags are cleared before instantiating, so any later build needs all three
            // callbacks again.
            meshLoaded = false;
            texLoaded = false;
            aniLoaded = false;
            go = UnityEngine.Object.Instantiate(meshObj) as GameObject;
            go.transform.parent = SoldierRoot.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            // Applies the loaded animation prefab to the new model under the "idle" name.
            LittleEmpire2.GameLogic.LogicObjs.CharacterLoader.CopyAnimation(go, aniObj, "idle");

            Texture t = textureObj as Texture;
            SkinnedMeshRenderer rend = go.GetComponentInChildren<SkinnedMeshRenderer>();
            if (null != rend)
            {
                material = rend.material;
                // A locked soldier gets the "Custom/GrayColor" shader and an unlocked one gets
                // "Diffuse"; both get the loaded texture and render queue 4000.
                if(Info.IsLock)
                {
                    material.shader = Shader.Find("Custom/GrayColor");
                    material.mainTexture = t;
                    material.renderQueue = 4000;
                }
                else
                {
                    material.shader = Shader.Find("Diffuse");
                    material.mainTexture = t;
                    material.renderQueue = 4000;
                }
                
            }
            // The skinned mesh object is moved to the "GUI" layer.
            go.GetComponentInChildren<SkinnedMeshRenderer>().gameObject.layer = LayerMask.NameToLayer("GUI");

            config.PBWarriorItemConf soldierConf = LittleEmpire2.App.Game.ConfigureMgr.GetWarriorConf(Info.Type);
            Vector3 scale = go.transform.localScale;
            // The config's uiSize scales the model, and its uiDirection then sets the root's Y
            // rotation.
            scale *= soldierConf.uiSize;
            go.transform.localScale = scale;

            SoldierRoot.transform.rotation = Quaternion.Euler(0.0f, soldierConf.uiDirection, 0.0f);
            Logger.Log(" *********************** ResReadyNotify *********************** ");
        }
    }

    /// <summary>
    /// Copies serialized references from a companion XDataSoldierUpgradeItem when one is attached.
    /// </summary>
    void Awake()
	{
		XDataSoldierUpgradeItem xData = GetComponent<XDataSoldierUpgradeItem>();
		if (xData != null)
		{
			enabled = xData.enabled;
			BK = xData.BK;
			Gold = xData.Gold;
			GoldLabel = xData.GoldLabel;
			LevelLabel = xData.LevelLabel;
			LockedLabel = xData.LockedLabel;
			SoldierRoot = xData.SoldierRoot;
			nameLabel = xData.nameLabel;
			textureUI = xData.textureUI;
		}
	}
}
