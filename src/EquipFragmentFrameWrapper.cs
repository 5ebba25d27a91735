/*
 * Lists the user's gem fragments as cloned rows and handles actions on them.
 * ShowEquipFragmentFrame clears the old rows, clones GOItem once per entry in
 * ViewUser.gemFragment, and records each row and count by gid. FragmentBarClick asks for synthesis
 * when enough fragments are held, and DropListClick hands the fragment config to
 * ArtifactAdventureListFrame. EquipFragmentSynthesisSuccess opens the new equip's detail frame and
 * then rebuilds the list.
 */
using System.Collections.Generic;

using UnityEngine;

using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.UnityEx;


public class EquipFragmentFrameWrapper : MonoBehaviour 
{
    public UIGrid Grid;
    public GameObject GOItem;
    public GameObject NoEquipDesc;
    /// <summary>
    /// Both dictionaries are keyed by fragment gid and are refilled together. fragNumberDic is the
    /// count snapshot that GetSuccessFragGid compares against.
    /// </summary>
    public Dictionary<int, GameObject> fragGODic = new Dictionary<int, GameObject>();
    public Dictionary<int, int> fragNumberDic = new Dictionary<int, int>();

    void Start() {}

    void Clear()
    {
        // Destroy takes effect at the end of the frame. Clearing both dictionaries here keeps a
        // rebuild from throwing on Add for gids that are already present.
        foreach(GameObject go in fragGODic.Values)
        {
            Destroy(go);
        }
        fragGODic.Clear();
        fragNumberDic.Clear();
    }
    /// <summary>
    /// 根据上次和这次碎片数量的对比，返回合成成功的碎片ID
    /// </summary>
    /// <returns>The successful frag G id.</returns>
    private int GetSuccessFragGid()
    {
        DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        var viewFraList =  userData.ViewUser.equipFragments;
        // Returns the first recorded gid, in dictionary order, whose count differs or which is
        // missing from ViewUser.equipFragments. For example, a recorded {101:10} with a current
        // count of 0, or no entry at all, yields 101. Returns -1 when every recorded count still
        // matches.
        foreach(var gidAndcoount in fragNumberDic)
        {
            int gid = -1;
            foreach(var viewFra in viewFraList)
            {
                if(viewFra.gid == gidAndcoount.Key)
                {
                    gid = gidAndcoount.Key;
                    if(viewFra.count != gidAndcoount.Value)
                    {
                        return gidAndcoount.Key;
                    }
                }
            }
            if(gid == -1)
                return gidAndcoount.Key;
        }
        return -1;
    }

    private void EquipFragmentSynthesisSuccess(long id)
    {
        DataSysUser userData = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        
        // FindLast picks the last equip with this id, or null if there is none. The static fields
        // must be set before Active so the detail frame reads them when it opens.
        var viewEquip = userData.ViewUser.equips.FindLast(equip => (equip.id == id));
        EquipInformationFrame.viewEquip = viewEquip;
        EquipInformationFrame.OpenModel = EquipInformationFrame.OpenModeOnlyStrength;
        EquipInformationFrame.NeedPlayEffect = true;
        // 打开装备详细页
        App.Game.GUIFrameMgr.Active((int)GameFrameID.EquipInformationFrame);
        // 刷新装备碎片页
        this.ShowEquipFragmentFrame();
    }

    private void ShowEquipFragmentFrame()
    {
        Clear();
        DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        var listEquipFragment = userData.ViewUser.gemFragment;
        // The empty-list description shows only when there are no fragments. A gid that appears
        // twice would make Add throw.
        NoEquipDesc.SetActive(listEquipFragment.Count == 0);
        foreach (var pbFragment in listEquipFragment)
        {
            GameObject go = Instantiate(GOItem);
            go.SetActive(true);
            go.transform.parent = GOItem.transform.parent;
            go.transform.ResetLocalTRS();
            fragGODic.Add(pbFragment.gid, go);
            fragNumberDic.Add(pbFragment.gid, pbFragment.count);
            EquipFragmentItem item = go.GetComponent<EquipFragmentItem>();
            item.InitItem(pbFragment);
        }
        // The scroll view is taken from the Grid's parent, and repositionNow defers the grid
        // layout to its next update.
        UIScrollView scrollView = Grid.transform.parent.gameObject.GetComponent<UIScrollView>();
        scrollView.ResetPosition();
        Grid.repositionNow = true;
    }

    void DropListClick(view.PBViewGemFragment pbFragment)
    {
		config.PBGemFragmentConf conf = App.Game.ConfigureMgr.GetGemFragmentConf(pbFragment.gid);

		// The config is pushed before activation so the list frame already has it when shown.
		var swapFrame = (ArtifactAdventureListFrame) App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ArtifactAdventureListFrame);
		swapFrame.SetGemFragmentConfig(conf);
		App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactAdventureListFrame);
    }

    void FragmentBarClick(view.PBViewGemFragment pbFragment)
    {
        config.PBGemFragmentConf conf = App.Game.ConfigureMgr.GetGemFragmentConf(pbFragment.gid);
        int haveNumber = pbFragment.count;
        int needNumber = conf.needCount;
        // The request is sent only when count ≥ needCount (for example, 10 of 10); otherwise the
        // click does nothing.
        if (haveNumber >= needNumber)
        {
            HttpItemSender.SendGemFragmentSynthesisRequset(conf.gemGid, null);
        }
       

        return;
    }

    private int FragmentComparison(view.PBViewEquipFragment pbView1, view.PBViewEquipFragment pbView2)
    {
        config.PBEquipFragmentConf pb1 = App.Game.ConfigureMgr.GetEquipFragmentConf(pbView1.gid);
        config.PBEquipFragmentConf pb2 = App.Game.ConfigureMgr.GetEquipFragmentConf(pbView2.gid);
        config.PBEquipConf pbEquip1 = App.Game.ConfigureMgr.GetEquipConf(pb1.equipGid);
        config.PBEquipConf pbEquip2 = App.Game.ConfigureMgr.GetEquipConf(pb2.equipGid);
        // Sort order is synthesizable first, then higher quality, then lower type, then higher
        // gid. The method never returns 0: equal gids give 1.
        bool is1 = pbView1.count >= pb1.synthesisCount;
        bool is2 = pbView2.count >= pb2.synthesisCount;
        if (is1 != is2)
        {
            return is1 ? -1 : 1;
        }
        if (pbEquip1.quality != pbEquip2.quality)
        {
            return (pbEquip1.quality > pbEquip2.quality) ? -1 : 1;
        }
        if (pbEquip1.type != pbEquip2.type)    
        {
            return (pbEquip1.type < pbEquip2.type) ? -1 : 1;
        }
        return (pbEquip1.gid > pbEquip2.gid) ? -1 : 1;
    }

    void Update()
    {
    }
    #region unity override functions 
    void Awake() 
    {
		var oldCom = this.GetComponent<XDataEquipFragmentFrameWrapper>();
		if(oldCom != null)
		{
			this.enabled = oldCom.enabled;
			this.Grid = oldCom.Grid;
			this.GOItem = oldCom.GOItem;
			this.NoEquipDesc = oldCom.NoEquipDesc;
			// Dictionaries are reference types, so after this both components share the same
			// instances.
			this.fragGODic = oldCom.fragGODic;
			this.fragNumberDic = oldCom.fragNumberDic;
		}
    }
    #endregion
}
