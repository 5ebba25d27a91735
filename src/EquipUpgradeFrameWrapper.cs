/*
 * Drives the equipment upgrade screen: it fills one equipment list at a time, tracks which item is
 * selected and shows the forge building's 3D model behind the upgrade panel.
 * BuildOrShowTargetTable builds only the list whose toggle is on. BuildTable then preselects any
 * equipment id that EquipUpgradeFrame queued for upgrade and clears that request. Choosing an item
 * feeds EquipUpgradeController and, on the first choice after OnEnable, fades that panel in while
 * moving and shrinking the model. Upgrade results refresh the matching list entries, replay the
 * particle effect and float the gained attributes up through a pooled set of labels.
 */
using System.Collections;
using System.Collections.Generic;
using LittleEmpire2;
using config;
using view;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.UnityEx;
using LittleEmpire2.Base.InfiniteList;

using UnityEngine;

public class EquipUpgradeFrameWrapper : MonoBehaviour
{
    //装备table的滚动条
    public GameObject AllGrid;
    public GameObject WeaponGrid;
    public GameObject ArmorGrid;
    public GameObject DecorationGrid;

	public InfiniteListPopulator AllListPopulator ;
	public InfiniteListPopulator WeaponListPopulator ;
	public InfiniteListPopulator ArmorListPopulator ;
	public InfiniteListPopulator DecorationListPopulator ;

    public UIToggle AllToggle;
    public UIToggle WeaponToggle;
    public UIToggle ArmorToggle;
    public UIToggle DecorationToggle;
    public GameObject NoticeLabel;
    //model
    public Camera modelCamera;
    public Camera uiCamera;
    private long selectEquipId = 0;
    public GameObject TemplateItem;
    public GameObject smithyClone;
    public EquipUpgradeController upgradeController;
    public GameObject effect;

    /// <summary>
    /// Filled in Start from every ParticleSystem under effect. Start stops them all so they run
    /// only when PlayEffect is called.
    /// </summary>
    private ParticleSystem[] particleSystem;
    private ETable currentTable;

    private bool meshLoaded = false;
    private bool texLoaded = false;
    private bool lmtexLoaded = false;
    /// <summary>
    /// The three loaded assets are held here until ResReadyNotify has all of them. The matching
    /// flags above record which ones have arrived.
    /// </summary>
    private Object meshObj = null;
    private Object textureObj = null;
    private Object lmtexObj = null;

    private Vector3 modelTargetPos = new Vector3(-5.853711f, 0.6948242f, 26.04648f);
    private Vector3 modelOrginPos = new Vector3(-5.853711f, -1.169922f, 26.04648f);
    private Vector3 modelOrginScale = new Vector3(1.2f, 1.2f, 1.2f);

	//属性动画
	public GameObject AttShowRoot ;
	public UILabel AttShowLabel ;
	/// <summary>
	/// Labels now showing, newest first: ShowAtt adds at the front, and both ShowAtt and
	/// OneDeadItemBack take the oldest from the back.
	/// </summary>
	private LinkedList<TweenPosition> activeQueue = new LinkedList<TweenPosition>() ;
	/// <summary>
	/// Free labels from the pool of six built in Start.
	/// </summary>
	private LinkedList<TweenPosition> idleQueue = new LinkedList<TweenPosition>() ;

    public void ShowEquipUpgradeAtts(List<string> atts)
    {
        if (atts == null || atts.Count == 0)
        {
            return;
        }


        for (int i = 0; i < atts.Count; i++ )
        {
			// Each line starts 0.25 s after the one before it, so the third attribute (i = 2)
			// waits 0.5 s.
			ShowAtt(atts[i], i *0.25f) ;
        }
    }

    public void ShowAtt(string content, float delay)
    {
        TweenPosition tp;
        // A free label is used if there is one. Otherwise the oldest active label is taken over,
        // so the seventh line of a burst replaces the first.
        if (idleQueue.Count>0)
        {
			tp = idleQueue.Last.Value ;
			idleQueue.RemoveLast() ;
        }
        else
        {
			tp = activeQueue.Last.Value ;
			activeQueue.RemoveLast() ;
        }
        activeQueue.AddFirst(tp);

		tp.delay = delay ;
		tp.ResetToBeginning() ;
		tp.PlayForward() ;
		if (delay > 0)
		{
			// A delayed tween does not move the label until its delay has passed. Until then the
			// label is parked 1000 units back on local z so it is out of view.
			tp.transform.localPosition = -Vector3.forward * 1000 ;
		}
		tp.GetComponent<UILabel>().text = content ;
	}

    public void OneDeadItemBack()
    {
        // Returns the oldest active label to the pool with its text cleared.
        if (activeQueue.Count>0)
        {
			TweenPosition tp = activeQueue.Last.Value;
			tp.GetComponent<UILabel>().text = string.Empty;
			activeQueue.RemoveLast();
			idleQueue.AddLast(tp);
        }
    }

	// Use this for initialization
	void Start()
	{
	    particleSystem = effect.GetComponentsInChildren<ParticleSystem>();
	    for (int i = 0; i < particleSystem.Length; i++)
	    {
	        particleSystem[i].Stop();
	    }
	    LoadBuildingModel();

		// Builds a pool of six clones of AttShowLabel under AttShowRoot. Each clone must carry a
		// TweenPosition, because ShowAtt drives the clone through it.
		for (int i = 0; i < 6; i++)
		{
			GameObject alt = GameObject.Instantiate(AttShowLabel.gameObject) ;
			alt.transform.parent = AttShowRoot.transform ;
			alt.transform.localScale = Vector3.one ;
			alt.transform.localPosition = Vector3.zero ;

			idleQueue.AddLast(alt.GetComponent<TweenPosition>()) ;
		}
	}
	
    void Update()
    {
        // Keeps the model camera switched on or off together with the UI camera.
        if (modelCamera.enabled != uiCamera.enabled)
        {
            modelCamera.enabled = uiCamera.enabled;
        }
    }

    void OnEnable()
    {
        // Each opening starts with no equipment chosen. The notice label is shown, the model sits
        // at its start position and the upgrade panel is fully transparent. The first choice then
        // fades the panel in through ShowUpradeUI.
        upgradeController.SetEquip(null);
        NoticeLabel.SetActive(true);
        if (smithyClone != null)
        {
            smithyClone.transform.localPosition = modelOrginPos;
            smithyClone.transform.localScale = Vector3.one;
        }
        upgradeController.GetComponent<UIPanel>().alpha = 0;
    }

    void OnDisable()
    {
        selectEquipId = 0;
        // EquipItem.currentSelectId is static, so it is cleared here so that no stale highlight is
        // left behind.
        EquipItem.currentSelectId = 0;
    }

    public void EnableAllTable()
    {
        AllGrid.transform.parent.gameObject.SetActive(true);
        WeaponGrid.transform.parent.gameObject.SetActive(true);
        ArmorGrid.transform.parent.gameObject.SetActive(true);
        DecorationGrid.transform.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// 更新一个物品
    /// </summary>
    public void UpdateItem(PBViewEquip viewEquip)
    {
        List<EquipItem> allEquipItems = new List<EquipItem>();
        // The same equipment can appear in the All list and in its category list. Every grid is
        // searched, and every copy whose id matches is rebuilt from viewEquip.
        allEquipItems.AddRange(AllGrid.GetAllComponentsInChildren<EquipItem>());
        allEquipItems.AddRange(WeaponGrid.GetAllComponentsInChildren<EquipItem>());
        allEquipItems.AddRange(ArmorGrid.GetAllComponentsInChildren<EquipItem>());
        allEquipItems.AddRange(DecorationGrid.GetAllComponentsInChildren<EquipItem>());

        foreach (EquipItem equip in allEquipItems)
        {
            if (equip.Item != null && equip.Item.ViewEquip != null)
            {
                if (equip.Item.ViewEquip.id == viewEquip.id)
                {
                    equip.UpdateItem(new UIGameItem(viewEquip));
                }
            }
        }
    }

    /// <summary>
    /// 初始化时，只构造当前Toggle选中的table的页面；只要当前选中table不变，不再重复构造
    /// </summary>
    public void BuildOrShowTargetTable()
    {
        // InitAllTables sets this flag for 0.02 s after it builds a list. Calls that arrive during
        // that time do nothing.
        if (ingnoreToggle)
        {
            return;
        }
        DataSysItem dsh = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem);
        dsh.ReBuildBagList();

        List<UIGameItem> ArmorList = new List<UIGameItem>();
        // The Armor tab shows helmets and armor together.
        ArmorList.AddRange(dsh.GetHelmetList()) ;
        ArmorList.AddRange(dsh.GetArmorList()) ;

        // Only one list is built, chosen from the first toggle that is on, in the order All,
        // Weapon, Armor, Decoration.
        if(AllToggle.value == true)
        {
			BuildTable(dsh.GetEquipList(), AllListPopulator);
        }
        else if(WeaponToggle.value == true)
        {
			BuildTable(dsh.GetWeaponList(), WeaponListPopulator);
        }
        else if(ArmorToggle.value == true)
        {
			BuildTable(ArmorList, ArmorListPopulator);
        }
        else if(DecorationToggle.value == true)
        {
			BuildTable(dsh.GetDecorationList(), DecorationListPopulator);
        }
    }

    bool ingnoreToggle = false;
    public void InitAllTables()
    {
        BuildOrShowTargetTable() ;
        // The selection is broadcast again 0.1 s after the build.
        ingnoreToggle = true ;
        Invoke("ResetIgnore", 0.02f);
        Invoke("RefreshSelected", 0.1f) ;
    }

    void ResetIgnore()
    {
        ingnoreToggle = false ;
    }

    bool needShowAllGrid = false;
    void RealHideFunction()
    {
        // BuildTable sets this flag when it preselects a queued equipment item. In that case the
        // All tab is switched on before the other tabs are hidden.
        if (needShowAllGrid)
        {
            AllToggle.value = true;
            needShowAllGrid = false;
        }

        // For each toggle that is off, the first object it toggles is deactivated.
        if (!AllToggle.value)
        {
            AllToggle.GetComponent<UIToggledObjects>().activate[0].SetActive(false);
        }
        if (!WeaponToggle.value)
        {
            WeaponToggle.GetComponent<UIToggledObjects>().activate[0].SetActive(false);

        }
        if (!ArmorToggle.value)
        {
            ArmorToggle.GetComponent<UIToggledObjects>().activate[0].SetActive(false);

        }
        if (!DecorationToggle.value)
        {
            DecorationToggle.GetComponent<UIToggledObjects>().activate[0].SetActive(false);
        }

        

    }

    void HideOtherTable()
    {
        // Runs RealHideFunction 0.1 s later rather than straight away.
        Invoke("RealHideFunction", 0.1f);

    }


    /// <summary>
    /// 构造table,并把toggle设置为选中
    /// </summary>
    void BuildTable(List<UIGameItem> dataList, InfiniteListPopulator populator)
    {
        DataSysWarrior ws = (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
        // Sorts dataList in place by Quality and then by ViewEquip.level. The order is set by the
        // CompareChain flags.
        dataList.Sort(new CompareChain<UIGameItem>(true).Add<int>((UIGameItem item)
            => item.Quality,
            false).Add<int>((UIGameItem item)
            => item.ViewEquip.level,
            false));

        System.Collections.ArrayList itemList = new System.Collections.ArrayList();
        UIGameItem firstItem = null;
        int firstIndex = 0;
        for (int i = 0; i < dataList.Count; i++)
        {
            itemList.Add(dataList[i]);
            // Looks for the equipment that EquipUpgradeFrame queued for upgrade, if any (0 means
            // none). If the id occurs twice, the last index wins. If it is not found, firstIndex
            // stays 0.
            if (EquipUpgradeFrame.Instance.ToBeUpgradeEquipId != 0 && dataList[i].ViewEquip.id == EquipUpgradeFrame.Instance.ToBeUpgradeEquipId)
            {
                firstItem = dataList[i];
                firstIndex = i;
            }
        }

		// Hands the sorted items to the list view, starting at firstIndex so that a preselected
		// item is in view.
		populator.InitTableView(itemList,firstIndex);


        if (firstItem != null)
        {
            needShowAllGrid = true;
            ChooseEquip(firstItem);
            // For one second the model is drawn at 0.85 of its normal OnScaleUpdate scale, after
            // which ClearScaleParam restores 1.
            scaleParam = 0.85f;
            Invoke("ClearScaleParam", 1);
        }

        // Uses up the queued id. It becomes the current selection and the static selection, and it
        // is reset to 0 so the next build does not choose it again.
        selectEquipId = EquipUpgradeFrame.Instance.ToBeUpgradeEquipId;
        EquipUpgradeFrame.Instance.ToBeUpgradeEquipId = 0;
        EquipItem.currentSelectId = selectEquipId;
    }

    void ClearTableContent(GameObject Grid)
    {
        // Destroys every descendant of Grid except Grid itself, then resets the scroll view on
        // Grid's parent to its start position.
        Transform[] children = Grid.GetComponentsInChildren<Transform>();
        foreach (Transform ts in children)
        {
            if (ts.gameObject == Grid)
            {
                continue;
            }

            GameObject.Destroy(ts.gameObject);
        }

        Grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }
    public void CloseUI()
    {
        EquipItem.currentSelectId = 0;
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.EquipUpgradeFrame, false);
    }

    public void LoadBuildingModel()
    {
        // The model and its textures are taken from the level 0 upgrade entry of the forging shop
        // building. The lightmap name is the texture name plus "_lm".
        string model = App.Game.ConfigureMgr.GetBuildingUpgradeConf((int)GlobalType.Forgingshop, 0).model;
        string modelTexture = App.Game.ConfigureMgr.GetBuildingUpgradeConf((int)GlobalType.Forgingshop, 0).texture;
        string modelLMTexture = modelTexture+"_lm";

        // The three loads are asynchronous and may finish in any order. Each callback sets its
        // flag, and ResReadyNotify builds the model once all three are in.
        App.ResourceMgr.GetAsset(model + ".prefab", model + ".prefab", new ResListener(OnLoadMeshPrefab, string.Empty));
        App.ResourceMgr.GetAsset(modelTexture + ".png", modelTexture + "_tex", new ResListener(OnLoadTexture, string.Empty));
        App.ResourceMgr.GetAsset(modelLMTexture + ".png", modelTexture + "_tex", new ResListener(OnLoadlmTexture, string.Empty));
    }

    /// <summary>
    /// Multiplier used in OnScaleUpdate. It is 1 normally and 0.85 for one second after BuildTable
    /// preselects an item.
    /// </summary>
    float scaleParam = 1f;


    void ClearScaleParam()
    {
        scaleParam = 1f;
    }

    public void OnScaleUpdate(float scaleSize)
    {
        if (smithyClone!=null)
        {
            // The model scale moves inversely to the UI camera's GUIShowAnim scale. For example,
            // with scaleSize 2 and scaleParam 0.85, each axis is 1.2 / 2 × 0.85 = 0.51.
            smithyClone.transform.localScale = modelOrginScale /scaleSize* scaleParam;
        }
    }

    public void ChooseEquip(UIGameItem item)
    {
        upgradeController.SetEquip(item.ViewEquip);
        // The notice label is still visible only if nothing has been chosen since OnEnable. Only
        // that first choice runs the fade-in.
        if (NoticeLabel.activeSelf)
        {
            ShowUpradeUI();
        }
    }

    public void ChooseEquip(EquipItem equipItem)
    {
        selectEquipId = equipItem.Item.ViewEquip.id;
        RefreshSelected();
        // If a batch message is pending for different equipment, its enhance request is sent
        // before the controller switches to the new item.
        if (EquipUpgradeFrame.Instance.BatchViewEquip != equipItem.Item.ViewEquip && EquipUpgradeFrame.Instance.BoolBatchMessage)
        {
            EquipUpgradeFrame.Instance.SendEquipEnhanceRequest();
        }
        upgradeController.SetEquip(equipItem.Item.ViewEquip);
        if (NoticeLabel.activeSelf)
        {
            ShowUpradeUI();
        }
    }

    public void RefreshSelected()
    {
        // Tells every child of the visible grid which id is selected, using the same toggle order
        // as BuildOrShowTargetTable.
        if (AllToggle.value)
        {
            AllGrid.BroadcastMessage("SelectEquip", selectEquipId);
        }
        else if (WeaponToggle.value)
        {
            WeaponGrid.BroadcastMessage("SelectEquip", selectEquipId);
        }
        else if (ArmorToggle.value)
        {
            ArmorGrid.BroadcastMessage("SelectEquip", selectEquipId);
        }
        else if (DecorationToggle.value)
        {
            DecorationGrid.BroadcastMessage("SelectEquip", selectEquipId);
        }
    }

    public void OnUpgradeFromServer(PBViewEquip viewEquip)
    {
        DataSysItem itemdds = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
        // The entries are refreshed from the data system's copy of the equipment rather than from
        // the message itself.
        UpdateItem(itemdds.GetEquip(viewEquip.id));
    }
    public void OnUpgradeSuccess(PBViewEquip viewEquip)
    {
        DataSysItem itemdds = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
        UpdateItem(itemdds.GetEquip(viewEquip.id));

        upgradeController.RefreshTotal(viewEquip);

        PlayEffect();

        config.PBEquipConf equip = App.Game.ConfigureMgr.GetEquipConf(viewEquip.gid);
        // With no equipment config, the lists, totals and particle effect are still updated, but
        // no attribute lines are shown.
        if (equip == null)
        {
            return;
        }

        List<string> atts = new List<string>();
        foreach (PBEquipAttributeConf attr in equip.attrList)
        {
            string attline = MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(attr.attrType).nameId);
            attline += " +";
            // Percentage attributes are stored ×100. For example, a growth of 250 shows as
            // "+2.5%", while other types show the raw number.
            attline += DataSysUser.IsAbilityTypePercentageShow(attr.attrType) ? (attr.attrGrowth / 100.0).ToString() + "%" : attr.attrGrowth.ToString();
            atts.Add(attline);
        }
        ShowEquipUpgradeAtts(atts);
    }

    public void ShowUpradeUI()
    {
        NoticeLabel.SetActive(false);
        // Tweens a value from 0 to 1 over 0.2 s, after a 0.02 s delay, and feeds each step to
        // OnUpgradeUIFadeUpdate.
        iTween.ValueTo(base.gameObject, iTween.Hash("from", 0, "to", 1, "onupdate", "OnUpgradeUIFadeUpdate", "time", 0.2, "delay", 0.02f));
    }

    public void OnUpgradeUIFadeUpdate(float alpha)
    {
        upgradeController.GetComponent<UIPanel>().alpha = alpha;
        if (null != smithyClone)
        {
            // At alpha 1 the model is 1.2 × 0.85 = 1.02 in scale and sits at modelTargetPos. In
            // between, its position moves linearly from modelOrginPos.
            smithyClone.transform.localScale = modelOrginScale*(1 - 0.15f * alpha);
            smithyClone.transform.localPosition = (modelTargetPos - modelOrginPos) * alpha + modelOrginPos;
        }
    }

    public void PlayEffect()
    {
        for (int i = 0; i < particleSystem.Length; i++)
        {
            // Simulate(0) rewinds each system to its start, so a second success restarts the
            // effect instead of carrying on from the first.
            particleSystem[i].Simulate(0);
            particleSystem[i].Play();
        }
    }

    void ResReadyNotify()
    {
        // Nothing happens until all three assets have loaded. A load that returned null never sets
        // its flag, so the model is never built.
        if (meshLoaded && texLoaded && lmtexLoaded)
        {
            smithyClone = GameObject.Instantiate(meshObj) as GameObject;
            //显示模型纹理唯一，不需要资源管理器反射取资源
            Texture tex = textureObj as Texture;
            Texture lmtex = lmtexObj as Texture;
            MeshRenderer mr = smithyClone.GetComponentInChildren<MeshRenderer>();
            if (null != mr)
            {
                // This changes sharedMaterial, so the shader, textures and colour apply to every
                // renderer that uses that material.
                mr.sharedMaterial.shader = Shader.Find("Custom/Lightmapped/Diffuse");
                mr.sharedMaterial.SetTexture("_MainTex", tex);
                mr.sharedMaterial.SetTexture("_LightMap", lmtex);
                mr.sharedMaterial.SetColor("_Color", Color.white);
            }
            smithyClone.GetComponentInChildren<MeshRenderer>().gameObject.layer = LayerMask.NameToLayer("Default");
            smithyClone.GetComponent<Animation>()["Take 001"].wrapMode = WrapMode.Loop;
            // Parenting the model to the model camera makes the positions and scales used
            // elsewhere in this class relative to that camera.
            smithyClone.transform.parent = modelCamera.transform;

            smithyClone.transform.localPosition = modelOrginPos;
            smithyClone.transform.localScale = modelOrginScale;
            smithyClone.transform.localRotation = Quaternion.Euler(new Vector3(346.0605f, 16.60369f, 346.871f));

            config.PBBuildingUpgradeConf pb = App.Game.ConfigureMgr.GetBuildingUpgradeConf((int)GlobalType.Forgingshop, 0);
            // Loads the building effect named in the same upgrade config and attaches it to the
            // model, rotated -90 degrees on x.
            GameObject effectTemp = GameObject.Instantiate(App.ResourceMgr.LoadRes("building/" + pb.effect)) as GameObject;
            effectTemp.transform.parent = smithyClone.transform;
            effectTemp.transform.localPosition = Vector3.zero;
            effectTemp.transform.localScale = Vector3.one;
            effectTemp.transform.localRotation = Quaternion.Euler(new Vector3(-90, 0, 0));

            // From here on, scale updates from the UI camera's GUIShowAnim resize the model
            // through OnScaleUpdate.
            uiCamera.GetComponent<GUIShowAnim>().ScaleUpdateCallback += OnScaleUpdate;

            // The loaded references are released once the model has been built, while the flags
            // stay set.
            meshObj = null;
            textureObj = null;
            lmtexObj = null;
        }
    }

    void OnLoadMeshPrefab(Object Obj, string param)
    {
        if (null == Obj)
        {
            return;
        }
        meshObj = Obj;
        meshLoaded = true;
        ResReadyNotify();
    }
    void OnLoadTexture(Object Obj, string param)
    {
        if (null == Obj)
        {
            return;
        }

        textureObj = Obj;
        texLoaded = true;
        ResReadyNotify();
    }
    void OnLoadlmTexture(Object Obj, string param)
    {
        if (null == Obj)
        {
            return;
        }

        lmtexObj = Obj;
        lmtexLoaded = true;
        ResReadyNotify();
    }

	void Awake() {
		// If an XDataEquipUpgradeFrameWrapper sits on the same object, this component copies its
		// enabled state and references. Component-typed references are resolved on the referenced
		// object, and the component is added there if it is missing.
		XDataEquipUpgradeFrameWrapper instance = GetComponent<XDataEquipUpgradeFrameWrapper>();

		if(instance != null) {
			enabled = instance.enabled;
			AllGrid = instance.AllGrid;
			WeaponGrid = instance.WeaponGrid;
			ArmorGrid = instance.ArmorGrid;
			DecorationGrid = instance.DecorationGrid;
			if(instance.AllListPopulator != null) {
				AllListPopulator = instance.AllListPopulator.gameObject.GetComponent<InfiniteListPopulator>();
				if(AllListPopulator == null) {
					AllListPopulator = instance.AllListPopulator.gameObject.AddComponent<InfiniteListPopulator>();
				}
			}
			if(instance.WeaponListPopulator != null) {
				WeaponListPopulator = instance.WeaponListPopulator.gameObject.GetComponent<InfiniteListPopulator>();
				if(WeaponListPopulator == null) {
					WeaponListPopulator = instance.WeaponListPopulator.gameObject.AddComponent<InfiniteListPopulator>();
				}
			}
			if(instance.ArmorListPopulator != null) {
				ArmorListPopulator = instance.ArmorListPopulator.gameObject.GetComponent<InfiniteListPopulator>();
				if(ArmorListPopulator == null) {
					ArmorListPopulator = instance.ArmorListPopulator.gameObject.AddComponent<InfiniteListPopulator>();
				}
			}
			if(instance.DecorationListPopulator != null) {
				DecorationListPopulator = instance.DecorationListPopulator.gameObject.GetComponent<InfiniteListPopulator>();
				if(DecorationListPopulator == null) {
					DecorationListPopulator = instance.DecorationListPopulator.gameObject.AddComponent<InfiniteListPopulator>();
				}
			}
			AllToggle = instance.AllToggle;
			WeaponToggle = instance.WeaponToggle;
			ArmorToggle = instance.ArmorToggle;
			DecorationToggle = instance.DecorationToggle;
			NoticeLabel = instance.NoticeLabel;
			modelCamera = instance.modelCamera;
			uiCamera = instance.uiCamera;
			TemplateItem = instance.TemplateItem;
			smithyClone = instance.smithyClone;
			if(instance.upgradeController != null) {
				upgradeController = instance.upgradeController.gameObject.GetComponent<EquipUpgradeController>();
				if(upgradeController == null) {
					upgradeController = instance.upgradeController.gameObject.AddComponent<EquipUpgradeController>();
				}
			}
			effect = instance.effect;
			AttShowRoot = instance.AttShowRoot;
			AttShowLabel = instance.AttShowLabel;
		}
	}

    enum ETable
    {
        weapon,
        helmet,
        armor,
        decoration
    }
}
