/*
 * Shows a recruitable hero as stat labels and a rotatable 3D model built from three asynchronously
 * loaded assets: a mesh prefab, a texture and an animation prefab. SetHeroBriefView resets the
 * load state, destroys any previous model, fills the labels from the hero's config and requests
 * all three assets. Each load callback stores its asset, sets its flag and calls ResReadyNotify.
 * That method builds the model under heroRoot only once all three flags are set and the GameObject
 * is active. Drag spins the model, and DestoryModel removes it.
 */
using UnityEngine;

using config;
using view;

using LittleEmpire2;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;

public class RecruitHeroFrameWrapper : MonoBehaviour
{
    public UILabel attack;
    public UILabel defense;
    public UILabel moveSpeed;
    public UILabel distance;
    public UILabel hp;
    public UILabel attackSpeed;
    public UISprite[] skills;
    public UILabel name;
    public UILabel desc;

    public GameObject heroRoot;

    /// <summary>
    /// One flag per asset. All three must be true before ResReadyNotify instantiates the model, and
    /// SetHeroBriefView clears them on every new hero.
    /// </summary>
    bool meshLoaded;
    bool texLoaded;
    bool aniLoaded;

    GameObject go;

    UnityEngine.Object meshObj;
    UnityEngine.Object textureObj;
    UnityEngine.Object aniObj;

    private void SetHeroBriefView(long heroID)
    {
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

        DataSysWarrior dsw = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
        PBViewHero heroViewInfo = dsw.GetHero(heroID);
        PBWarriorItemConf heroConf = App.Game.ConfigureMgr.GetHeroConf(heroViewInfo);

        moveSpeed.text = heroConf.moveSpeed.ToString();
        distance.text = heroConf.attackRange.ToString();
        name.text = MultilanguageMgr.GetMutiText(heroConf.nameId);

        Logger.Log(" ******************** heroConf.model: " + heroConf.model + "   heroConf.texture: " + heroConf.texture);

#region LoadMesh
        App.ResourceMgr.GetAsset(heroConf.model + ".prefab", heroConf.model + ".prefab", new ResListener(OnLoadMeshPrefab, string.Empty));
#endregion

#region LoadTexture
        // heroConf.texture must be at least 13 characters long, or Substring throws. Its first 13
        // characters give the bundle name, with "_tex" appended.
        string floder = heroConf.texture.Substring(0, 13);
        App.ResourceMgr.GetAsset(heroConf.texture + ".png", floder + "_tex", new ResListener(OnLoadTexture, string.Empty));
#endregion

#region LoadAni
        // The animation asset name is the model name up to its last underscore plus "_ani.prefab".
        // For example, "knight_01" gives "knight_ani.prefab". A model name with no underscore
        // makes LastIndexOf return -1, and Substring then throws.
        string aniString = heroConf.model.Substring(0, heroConf.model.LastIndexOf("_"));
        App.ResourceMgr.GetAsset(aniString + "_ani.prefab", aniString + "_ani.prefab", new ResListener(OnLoadAniPrefab, string.Empty));
#endregion
    }

    private void OnLoadMeshPrefab(UnityEngine.Object Obj, string param)
    {
        // A null asset returns before the flag is set, so the model for this hero is never built.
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

    private void ResReadyNotify()
    {
        // If the wrapper's object is inactive when an asset arrives, all flags are cleared, so no
        // model is built until SetHeroBriefView starts the loads again.
        if (!gameObject.activeSelf)
        {
            meshLoaded = false;
            texLoaded = false;
            aniLoaded = false;
            return;
        }
        // The root is turned to 150 degrees on every callback, even when the model is not yet
        // complete.
        heroRoot.transform.rotation = Quaternion.Euler(0, 150, 0);
        if (meshLoaded && texLoaded && aniLoaded)
        {

            go = UnityEngine.Object.Instantiate(meshObj) as GameObject;
            go.transform.parent = heroRoot.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;

            CharacterLoader.CopyAnimation(go, aniObj, "idle");

            Texture tex = textureObj as Texture;
            // Every skinned mesh material gets the mobile diffuse shader and the loaded texture,
            // and the renderer is put on the "GUI" layer so the UI camera draws it. The model is
            // then shrunk to 0.8 of its prefab scale.
            MaterialModifier.ModifySkinnedMeshMaterial(go, (material) =>
            {
                material.shader = Shader.Find("Mobile/Diffuse");
                material.mainTexture = tex;
            });
            go.GetComponentInChildren<SkinnedMeshRenderer>().gameObject.layer = LayerMask.NameToLayer("GUI");

            go.transform.localScale *= 0.8f;

            Logger.Log(" *********************** ResReadyNotify *********************** ");
        }
    }

    public void DestoryModel()
    {
        UnityEngine.Object.Destroy(go);
        go = null;
    }

    /// <summary>
    /// Horizontal drag turns the model about the world up axis, opposite to the drag's x direction.
    /// </summary>
    private void Drag(Vector2 delta)
    {
        if(null != this.go)
            this.go.transform.Rotate(Vector3.up, -delta.x);
    }

    void Awake()
    {
        XDataRecruitHeroFrameWrapper xData = gameObject.GetComponent<XDataRecruitHeroFrameWrapper>();
        if (xData != null)
        {
            enabled = xData.enabled;
            attack = xData.attack;
            defense = xData.defense;
            moveSpeed = xData.moveSpeed;
            distance = xData.distance;
            hp = xData.hp;
            attackSpeed = xData.attackSpeed;
            skills = xData.skills;
            name = xData.name;
            desc = xData.desc;
            heroRoot = xData.heroRoot;
        }
    }
}
