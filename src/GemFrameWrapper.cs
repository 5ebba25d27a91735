/*
 * Drives the gem bag screen: it reads the bag's gems from the item data system, sorts them into
 * four tab grids (all, attack, defence, other), and reuses, destroys or clones GemItem rows to
 * match the data. Choosing a row records its id, highlights it in the visible grid, fades in the
 * synthesis panel if the notice is still showing, and passes the gem to GemSynthesisController. A
 * 3D gem factory model is either cloned from the scene or built once three async assets arrive,
 * then parented under the model camera, whose enabled state follows the UI camera. Awake may copy
 * the serialized references from XDataGemFrameWrapper, so it runs before the other callbacks use
 * them.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.UnityEx;
using LittleEmpire2.Base.ResMgr;
using view;
using config;
using LittleEmpire2.GameLogic.LogicObjs;

public class GemFrameWrapper : MonoBehaviour
{
   // 暂时放在UI结点上
    //宝石背包的几个button，ETable的tag
    public UIToggle All;
    public UIToggle Attack;
    public UIToggle Defence;
    public UIToggle Other;

    public GameObject NoticeLabel;

    public GameObject AllGrid;          //全部列表结点
    public GameObject AttackGrid;       //攻击列表结点
    public GameObject DefenceGrid;      //防御列表结点
    public GameObject OtherGrid;        //其他列表结点

    public GameObject TemplateItem;     //UIGameItem的模板，通过克隆制造新的item

    public GameObject gemFactoryClone; //宝石工坊建筑模型克隆品
	public GameObject firstTab;			// Default tab.

    public GameObject selectItem; //选中的ITEM

    public GameObject particle;

    public Camera modelCamera; //建筑模型相机

    public Camera uiCamera; //UI相机

    public GemSynthesisController synthesisController; //合成界面继承自InlayGemFrame,所以这里用合成类型

    public UnityEngine.GameObject effect;
    /// <summary>
    /// Filled in Start from the effect object's children, and used by PlayEffect, so PlayEffect
    /// must not run before Start.
    /// </summary>
    UnityEngine.ParticleSystem[] particleSystem;

    //GemFrame wrapper在屏幕内的表现，可以配置表格
    Vector3 modelTargetPos = new Vector3(-4, 1.2f, 22);
    /// <summary>
    /// The start and end points of the model's slide under the model camera.
    /// OnSynthesisUIFadeUpdate interpolates between them, and OnEnable resets the model to the
    /// origin.
    /// </summary>
    Vector3 modelOrginPos = new Vector3(-4, -0.2f, 22);

    ETable currentTable;    //当前表格
    List<UIGameItem> gemAllList;    //背包所有item的List
    bool dataLoaded; 
    
    bool meshLoaded = false;            //模型读取状态
    bool texLoaded  = false;            //贴图读取状态
    bool lmtexLoaded = false;           //其他贴图读取状态
    Object meshObj    = null;           //模型
    Object textureObj = null;           //贴图
    Object lmtexObj = null;             //光照贴图

    /// <summary>
    /// Instance id of the chosen gem (ViewGem.id, not gid), which RefreshSelected broadcasts to the
    /// rows. It is zero after OnEnable or OnDisable.
    /// </summary>
    long selectEquipId;        //选中的ID

    enum ETable    //对应UI的button，选中的CheckBox
    {
        all = 0,
	    attack,
        defence,
        other
    };
	

    void OnDisable()
    {
        selectEquipId = 0;
        // Clears the static selection on GemItem as well as this instance's copy.
        GemItem.currentSelectId = 0;
    }
	
	void Update () {
	    if(uiCamera.enabled != modelCamera.enabled)
	    {
	        // Checked every frame, so the model camera turns off and on together with the UI
	        // camera.
	        modelCamera.enabled = uiCamera.enabled;	
	    }
	}

    void Start()
    {
        // Stops every child particle system so that the effect shows only when PlayEffect is
        // called.
        particleSystem = effect.GetComponentsInChildren<UnityEngine.ParticleSystem>();
        for (int i = 0; i < particleSystem.Length; i++)
        {
            particleSystem[i].Stop();
        }

        //初始化合成界面的宝石模型
        LoadGemBuildingModel();
    }
    public void PlayEffect()
    {
        for (int i = 0; i < particleSystem.Length; i++)
        {
            // Simulate(0) rewinds each system to time zero before Play, so a repeat call restarts
            // the effect instead of continuing it.
            particleSystem[i].Simulate(0);
            particleSystem[i].Play();
        }
    }
    void OnEnable()
    {
        synthesisController.SetGem(null);  //初始化为null,通过调用InlayGemFrame中的SetGem函数

        //  显示界面：
        NoticeLabel.SetActive(true);
       
        if (gemFactoryClone != null)  
        {
            //复位建筑模型位置
            gemFactoryClone.transform.localPosition = modelOrginPos;
            gemFactoryClone.transform.localScale = Vector3.one;
        }
        // Alpha zero hides the synthesis panel until ShowSynthesisUI fades it in. NoticeLabel
        // being active is what tells ChooseGem to start that fade.
        synthesisController.GetComponent<UIPanel>().alpha = 0; //隐藏合成界面
        selectEquipId = 0;
    }
	
	
	/// <summary>
	/// Orders by count descending, then by gid descending. For example, counts 5 and 3 return -1,
	/// so the count-5 gem comes first. With equal counts, lhs gid 7 against gid 9 returns 1, so gid
	/// 9 comes first.
	/// </summary>
	private int DefaultComparator(UIGameItem lhs, UIGameItem rhs)
    {
        if (lhs.ViewGem.gid == rhs.ViewGem.gid && lhs.ViewGem.count == rhs.ViewGem.count)
        {
            return 0;
        }//如果gid和count相同则是相同的item
        else if (lhs.ViewGem.count < rhs.ViewGem.count ||
            (lhs.ViewGem.count == rhs.ViewGem.count && lhs.ViewGem.gid < rhs.ViewGem.gid))
        {//否则count多的排前面,count相等按gid排序,大的在前
            return 1; //返回1是降序排序
        }
        else return -1;  //排后面
    }//宝石排序函数
	
	//刷新背包列表
    //一次就创建所有的Item，在当前的情况是对列表的item进行刷新即创建新button或删除button
	public void RefreshAllTable(bool resetScroll) 
    {
        DataSysItem xData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
        xData.ReBuildBagList(); //获取背包里宝石数据
        gemAllList = xData.GetGemList();


        //按类型分类
        List<UIGameItem> allGem = new List<UIGameItem>();
        List<UIGameItem> attackGem = new List<UIGameItem>();
        List<UIGameItem> defenceGem = new List<UIGameItem>();
        List<UIGameItem> otherGem = new List<UIGameItem>();
        foreach (UIGameItem item in gemAllList)
        {
            allGem.Add(item);
            PBGemConf gemConf = App.Game.ConfigureMgr.GetGemConf(item.Gid);
            // Type 1 goes to attack, type 2 to defence, and any other value to other. Every gem
            // also goes into the all list.
            if (gemConf.type == 1)
            {
                attackGem.Add(item);
            }
            else if (gemConf.type == 2)
            {
                defenceGem.Add(item);
            }
            else
            {
                otherGem.Add(item);
            }
        }

        // Each list is sorted separately, so every tab keeps the same relative order as the all
        // tab.
        allGem.Sort(DefaultComparator);
        attackGem.Sort(DefaultComparator);
        defenceGem.Sort(DefaultComparator);
        otherGem.Sort(DefaultComparator);

        BuildTable(allGem, AllGrid, resetScroll); //创建背包button，更新背包
        BuildTable(attackGem, AttackGrid, resetScroll); 
        BuildTable(defenceGem, DefenceGrid, resetScroll);
        BuildTable(otherGem, OtherGrid, resetScroll);
    }


    public void Init()
    {
        RefreshAllTable(true);    //刷新列表
        dataLoaded = true;
		
		firstTab.GetComponent<UIToggle>().value = true;	// Force default tab "all".
		
        synthesisController.SetGem(null); //清理合成界面宝石信息
    }
	
	/// <summary>
	/// Only sets dataLoaded and rebuilds no list.
	/// </summary>
	public void NeedReloadData()
	{
		dataLoaded = true;
	}

    private void BuildTable(List<UIGameItem> dataList, GameObject Grid, bool resetScroll)
    {

        // Existing rows are gathered and de-duplicated so they can be reused in child order before
        // any are destroyed or cloned.
        GemItem[] itemArr = Grid.GetAllComponentsInChildren<GemItem>();
        List<GemItem> toolItemList = new List<GemItem>();
        foreach (GemItem toolItem in itemArr)
        {
            if (!toolItemList.Contains(toolItem))
            {
                toolItemList.Add(toolItem);
            }
        }//List包含窗口下所有GemItem

        // Rows are refreshed pairwise with the data, in order. For example, 5 rows and 3 gems
        // refresh rows 0 to 2 and destroy rows 3 and 4. With 2 rows and 4 gems, both rows are
        // refreshed and two more are cloned.
        int count = 0;
        //遍历所有GemItem刷新item,继续复用
        foreach (GemItem toolItemUI in toolItemList)
        {
            if (dataList.Count > count)
            {
                toolItemUI.RefreshItem(dataList[count]);
                count++;
            }
            else
            {
                break;
            }
        }
        if (toolItemList.Count > dataList.Count)    //原来的多，现在的少，削减
        {
            for (int i = dataList.Count; i < toolItemList.Count; i++)
            {
                // Object.Destroy is deferred to the end of the frame.
                Object.Destroy(toolItemList[i].gameObject);  //销毁item
            }
        }
        else           //原来的少，现在的多，复用+增加新建
        {
            for (int i = toolItemList.Count; i < dataList.Count; i++)
            {
                GameObject item = Object.Instantiate(TemplateItem);  //新建
                // New rows are localised, parented under the grid and given zero position and unit
                // scale. UIGrid places them once repositionNow is set.
                GUIFrameBuilder.TransformLanguage(item);
                item.transform.parent = Grid.transform;
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;

                item.GetComponent<GemItem>().RefreshItem(dataList[i]);
            }
        }
        Grid.GetComponent<UIGrid>().repositionNow = true;

        if (resetScroll)
        {
            // The grid's parent must carry a UIScrollView. OnSynthesisSuccess passes false, so the
            // list stays where the player left it.
            Grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        }

    }

    public void ChooseGem(GemItem itemUI)  //配合InlayGemCell的使用，显示合成界面
    {
        // The instance id is stored rather than the gid, so rows are matched per gem instance and
        // not per gem type.
        selectEquipId = itemUI.Item.ViewGem.id; //宝石ID
        RefreshSelected(); //更新表格

        DataSysUser xUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        PBGemConf GemConfig = App.Game.ConfigureMgr.GetGemConf(itemUI.Item.ViewGem.gid);

        this.selectItem = itemUI.gameObject;

        // OnEnable sets NoticeLabel active and ShowSynthesisUI turns it off, so the fade runs on
        // the first choice after the frame opens.
        if (NoticeLabel.activeSelf) //如果显示默认界面，那么选择宝石则显示合成界面
        {
            ShowSynthesisUI();
        }

        // SetGem runs after the fade has started. The panel is still near alpha 0 at that point
        // and becomes visible over the tween.
        synthesisController.SetGem(itemUI.Item.ViewGem); //设置合成界面数据
    }
    public void RefreshSelected()       //刷新表格的选中
    {
        //InlayGemCell中的SelectGeM的作用是SetActive(gid == selectId);
        if (All.value)
        {
            AllGrid.BroadcastMessage("SelectGem", selectEquipId);
        }
        else if (Attack.value)
        {
            AttackGrid.BroadcastMessage("SelectGem", selectEquipId);
        }
        else if (Defence.value)
        {
            DefenceGrid.BroadcastMessage("SelectGem", selectEquipId);
        }
        else if (Other.value)
        {
            OtherGrid.BroadcastMessage("SelectGem", selectEquipId);
        }
    }
    void ShowSynthesisUI()           //移动相机并调整，显示合成界面
    {
        NoticeLabel.SetActive(false);

        // iTween calls OnSynthesisUIFadeUpdate by name with values from 0 to 1 over 0.2 seconds,
        // so renaming that method breaks the fade.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "onupdate", "OnSynthesisUIFadeUpdate", "time", 0.2));
    }

    //0~1中间过度，透明度和尺寸和移动模型
    public void OnSynthesisUIFadeUpdate(float alpha)
    {
        // At alpha 0.5 the panel is half visible, the scale is 0.925, and y = 1.4 × 0.5 − 0.2 =
        // 0.5. At alpha 1 the model sits at the target point with scale 0.85.
        synthesisController.GetComponent<UIPanel>().alpha = alpha;

        gemFactoryClone.transform.localScale = Vector3.one * (1-0.15f*alpha);
        gemFactoryClone.transform.localPosition = (modelTargetPos - modelOrginPos) * alpha + modelOrginPos;
    }

    public void CloseUI()
    {
        // Closing goes through the frame manager with the GemFrame id rather than disabling this
        // object directly.
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.GemFrame, false);
    }

    public void LoadGemBuildingModel()
    {
        // Prefers cloning a gem factory that already exists in the scene. Otherwise the model and
        // textures from the level-0 upgrade config are loaded asynchronously.
        LogicObj factory = App.Game.LogicSceneMgr.GetFirstBuildingByType((int)GlobalType.GemFactory); //(int)PBBuildingType.PBBuilding_GemFactory=10000015
        if (factory != null)  //如果游戏当前场景里有宝石工坊，复制，改变层
        {
            // The clone gets the same fixed tilt that ResReadyNotify gives the loaded model.
            gemFactoryClone = Object.Instantiate(factory.Go, Vector3.zero, Quaternion.Euler(new Vector3(336, 300, 30))) as GameObject;
            gemFactoryClone.transform.parent = modelCamera.transform;
            gemFactoryClone.transform.localPosition = modelOrginPos;

            GUIShowAnim showAnim = uiCamera.GetComponent<GUIShowAnim>();
            // Subscribes OnScaleUpdate so the model can counter the scale of the UI camera's show
            // animation.
            showAnim.ScaleUpdateCallback += new GUIShowAnim.ScaleUpdateHandler(OnScaleUpdate);
        }
        else  //如果游戏当前场景里没有宝石工坊，直接异步创建加载
        {
            string strMeshName = App.Game.ConfigureMgr.GetBuildingUpgradeConf((int)GlobalType.GemFactory, 0).model;
            string strTextureName = App.Game.ConfigureMgr.GetBuildingUpgradeConf((int)GlobalType.GemFactory, 0).texture;

            // The lightmap name is the texture name with _lm appended. Each of the three loads
            // reports to its own callback, and the callbacks meet in ResReadyNotify.
            string strLightmapTexName = strTextureName + "_lm";

            ResListener listener = new ResListener(OnLoadMeshPrefab);   //异步启动下载资源
            App.ResourceMgr.GetAsset(strMeshName + ".prefab", strMeshName + ".prefab", listener, false);  //利用GetAsset的机制具有缓存
            App.ResourceMgr.GetAsset(strTextureName + ".png", strTextureName + "_tex", new ResListener(OnLoadTexture));  //异步启动下载资源贴图
            App.ResourceMgr.GetAsset(strLightmapTexName + ".png", strTextureName + "_tex", new ResListener(OnLoadlmTexture));  //异步启动下载光照贴图
        }
    }

    public void OnScaleUpdate(float scaleSize)  //调整大小
    {
        if (gemFactoryClone != null)
        {
            // Dividing cancels the animation scale: a scaleSize of 2 gives the model a scale of
            // 0.5.
            gemFactoryClone.transform.localScale = Vector3.one / scaleSize;
        }
    }

    public void OnSynthesisSuccess()
    {
        RefreshAllTable(false); //刷新背包列表
        if (synthesisController.ViewGem != null)  //如果当前宝石ID不为空
        {
            PBViewGem curGem = synthesisController.ViewGem;
            PBViewGem newGem = null;
            // Finds the same gem instance by id in the rebuilt list. If no gem matches, SetGem
            // receives null.
            foreach (UIGameItem gemItem in gemAllList)
            {
                if(gemItem.ViewGem.id == curGem.id)
                {
                    newGem = gemItem.ViewGem;
                }
            }
            synthesisController.SetGem(newGem);
            // The effect plays on every success while a gem is set, even when the lookup found
            // nothing.
            PlayEffect();
        }
    }

    public void CheckNewItem()
    {
        DataSysUser xUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        // If the user already owns a gem with this gid, no row is added. Otherwise a count-1 item
        // is appended, unsorted, only to the grid of the active tab.
        int newIndex = xUser.ViewUser.gem.FindIndex(gem => gem.gid == GemFrame.newGem.gid);

        if (newIndex !=-1)
        {
            return;
        }

        UIGameItem newGemItem = new UIGameItem(GemFrame.newGem, 1);
        if (newGemItem == null)
        {
            Logger.LogGreen("can't find new gem");
            return;
        }

        if (All.value)
        {
            GameObject item = Object.Instantiate(TemplateItem);
            GUIFrameBuilder.TransformLanguage(item);
            item.transform.parent = AllGrid.transform;
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            item.GetComponent<GemItem>().RefreshItem(newGemItem);

            AllGrid.GetComponent<UIGrid>().repositionNow = true;
        }
        else
        {
            GameObject item = Object.Instantiate(TemplateItem);
            GUIFrameBuilder.TransformLanguage(item);

            if (Attack.value)
            {
                item.transform.parent = AttackGrid.transform;
                AttackGrid.GetComponent<UIGrid>().repositionNow = true;
            }
            else if (Defence.value)
            {
                item.transform.parent = DefenceGrid.transform;
                DefenceGrid.GetComponent<UIGrid>().repositionNow = true;
            }
            else if (Other.value)
            {
                item.transform.parent = OtherGrid.transform;
                OtherGrid.GetComponent<UIGrid>().repositionNow = true;
            }
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            item.GetComponent<GemItem>().RefreshItem(newGemItem);
        }
    }

    private void Awake()
    {
        // Runs before OnEnable and Start, so the references copied here are the ones those
        // callbacks use. The enabled flag is copied too.
        XDataGemFrameWrapper xData = GetComponent<XDataGemFrameWrapper>();
        if (xData != null)
        {
            enabled = xData.enabled;
            All = xData.All;
            Attack = xData.Attack;
            Defence = xData.Defence;
            Other = xData.Other;
            NoticeLabel = xData.NoticeLabel;
            AllGrid = xData.AllGrid;
            AttackGrid = xData.AttackGrid;
            DefenceGrid = xData.DefenceGrid;
            OtherGrid = xData.OtherGrid;
            TemplateItem = xData.TemplateItem;
            gemFactoryClone = xData.gemFactoryClone;
            firstTab = xData.firstTab;
            selectItem = xData.selectItem;
            particle = xData.particle;
            modelCamera = xData.modelCamera;
            uiCamera = xData.uiCamera;
            if(xData.synthesisController != null)
            {
                // Reuses a GemSynthesisController already on the target object and adds one only
                // when none is there.
                synthesisController = xData.synthesisController.gameObject.GetComponent<GemSynthesisController>();
                if (synthesisController == null)
                {
                    synthesisController = xData.synthesisController.gameObject.AddComponent<GemSynthesisController>();
                }
            }
            effect = xData.effect;
        }
    }

    private void ShowNotice()
    {
        NoticeLabel.SetActive(true);
    }

    private void ResReadyNotify()   //加载模型
    {
        // Builds the model only after the mesh, texture and lightmap callbacks have all succeeded,
        // in whatever order they arrive.
        if (meshLoaded && texLoaded && lmtexLoaded)
        {
            Object obj = Object.Instantiate(meshObj);
            Texture tex = textureObj as Texture;
            Texture lmtex = lmtexObj as Texture;
            
            gemFactoryClone = obj as GameObject;
            
            MeshRenderer mesh = gemFactoryClone.GetComponentInChildren<MeshRenderer>();

            if (null != mesh)
            {
                // The first MeshRenderer's material is switched to a lightmapped shader and given
                // the loaded main and lightmap textures with a white tint.
                mesh.sharedMaterial.shader = Shader.Find("Custom/Lightmapped/Diffuse");
                mesh.sharedMaterial.SetTexture("_MainTex", tex);
                mesh.sharedMaterial.SetTexture("_LightMap", lmtex);
                mesh.sharedMaterial.SetColor("_Color", Color.white);
            }
            
            // The GUI layer is applied to the first MeshRenderer's object and the looped "Take
            // 001" clip to the root Animation, so the prefab must have both.
            gemFactoryClone.GetComponentInChildren<MeshRenderer>().gameObject.layer = LayerMask.NameToLayer("GUI");
            gemFactoryClone.GetComponent<Animation>()["Take 001"].wrapMode = WrapMode.Loop;
            
            gemFactoryClone.transform.parent = modelCamera.transform;
            gemFactoryClone.transform.localPosition = modelOrginPos;
            gemFactoryClone.transform.localRotation = Quaternion.Euler(new Vector3(336, 300, 30));

            PBBuildingUpgradeConf building = App.Game.ConfigureMgr.GetBuildingUpgradeConf((int)GlobalType.GemFactory, 0);
            // Loads the effect prefab named in the level-0 config from under building/ and
            // attaches it at the model's origin.
            GameObject effect = Instantiate(App.ResourceMgr.LoadRes("building/" + building.effect))as GameObject;
            effect.transform.parent = gemFactoryClone.transform;
            effect.transform.localPosition = Vector3.zero;
            effect.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));

            GUIShowAnim showAnim = uiCamera.GetComponent<GUIShowAnim>();
            showAnim.ScaleUpdateCallback += new GUIShowAnim.ScaleUpdateHandler(OnScaleUpdate);
        }
    }
    private void OnLoadMeshPrefab(Object Obj, string param)
    {
        // A null result is ignored and leaves meshLoaded false, so ResReadyNotify does not build
        // the model from this load.
        if (null == Obj)
        {
            return;
        }

        meshObj = Obj;
        meshLoaded = true;
        ResReadyNotify();
    }
    private void OnLoadTexture(Object Obj, string param)
    {
        if (null == Obj)
        {
            return;
        }

        textureObj = Obj;
        texLoaded = true;
        ResReadyNotify();
    }
    private void OnLoadlmTexture(Object Obj, string param)
    {
        if (null == Obj)
        {
            return;
        }

        lmtexObj = Obj;
        lmtexLoaded = true;
        ResReadyNotify();
    }

}
