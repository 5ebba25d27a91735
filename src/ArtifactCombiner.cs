/*
 * Builds a ring of synthesis pieces around a central artifact icon. InitiateByData clears the
 * previous pieces and, depending on the model, lays out one fragment or artifact piece per recipe
 * entry, evenly spaced on a circle. While doing so it counts in alreadyHaveComponents how many
 * entries the player already covers, and CanSynthesis compares that count with totalComponents.
 * When a synthesis for the shown gid is reported, SynthesisArtifact animates the pieces to the
 * centre and blocks the collider for moveToCenterTime; MoveComplete then opens the scroll info
 * frame or the artifact tips. combineComponents holds the spawned pieces, and every init path
 * destroys and refills it.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using view;
using LittleEmpire2.GameLogic.DataSystem;
using System.Collections.Generic;
using config;
using System;
using ProtoBuf;
using LittleEmpire2;

public class ArtifactCombiner : MonoBehaviour
{
    public UISprite MainArtifact;
    public UISprite BackGround;
    public UILabel ArtifactName;
    public GameObject Fragment;
    public GameObject ArtifactItem;
    public BoxCollider collider;
    public GameObject GoToInstanceButton;
    /// <summary>
    /// Input for InitiateByData: model 0 reads fragmentList, model 1 reads artOrfragmentList as
    /// PBViewArtifactFragment items, model 2 reads it as PBViewHeroArtifact items; any other model
    /// only clears the old pieces.
    /// </summary>
    public class CombinerInfinitInitItem
    {
        public int model;
        public int index;
        public int artifactGid;
        public List<PBViewArtifactFragment> fragmentList;
        public List<IExtensible> artOrfragmentList;
    }

    /// <summary>
    /// Angle in degrees of the first piece; with 0, sin gives x = 0 and cos gives y = Radius, so
    /// piece 0 sits straight above the centre and later pieces go clockwise.
    /// </summary>
    private float StartAngel = 0;
    private float Radius = 150.0f;
    /// <summary>
    /// TotalNum and AngleInterval are recomputed by each init path from the recipe size, so these
    /// defaults only matter before the first init.
    /// </summary>
    private float AngleInterval = 60f;
    private int TotalNum = 6;
    private int totalComponents = 6;
    /// <summary>
    /// Number of recipe entries the player currently satisfies; it is reset by each init path and
    /// recounted by FragmentMoveToCenter.
    /// </summary>
    private int alreadyHaveComponents = 0;
    private float pie = 3.14f;

    /// <summary>
    /// Owns every piece instantiated under this transform; each init destroys the listed objects
    /// and clears the list before spawning new ones.
    /// </summary>
    private List<GameObject> combineComponents = new List<GameObject>();
    private float moveToCenterTime = 1.0f;
    private int artifactGid;
    private bool isFragmentModel = true;

    /// <summary>
    /// Copies serialized references from an XDataArtifactCombiner on the same object when present,
    /// overriding inspector values including this component's enabled flag.
    /// </summary>
    void Awake()
    {
        XDataArtifactCombiner xData = GetComponent<XDataArtifactCombiner>();
        if (xData != null)
        {
            this.enabled = xData.enabled;
            MainArtifact = xData.MainArtifact;
            BackGround = xData.BackGround;
            ArtifactName = xData.ArtifactName;
            Fragment = xData.Fragment;
            ArtifactItem = xData.ArtifactItem;
            collider = xData.collider;
            GoToInstanceButton = xData.GoToInstanceButton;
        }
    }

    /// <summary>
    /// Dispatches on model after clearing the old pieces; Destroy is deferred by Unity to the end
    /// of the frame, so clearing the list is what stops later loops from touching them.
    /// </summary>
    public void InitiateByData(CombinerInfinitInitItem combineItemData)
    {
        foreach (var item in combineComponents)
        {
            UnityEngine.Object.Destroy(item);
        }
        combineComponents.Clear();
        artifactGid = combineItemData.artifactGid;
        switch (combineItemData.model)
        {
            case 0:
                InitCombiner(combineItemData.artifactGid, combineItemData.fragmentList);
                break;
            case 1:
                InitCombinerForFragment(combineItemData.artifactGid, combineItemData.artOrfragmentList);
                break;
            case 2:
                InitCombinerForArt(combineItemData.artifactGid, combineItemData.artOrfragmentList);
                break;

            default:
                break;
        }
        // Toggling the object off and on re-runs OnDisable/OnEnable on it and its children after
        // the rebuild.
        this.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// 初始化合成界面
    /// </summary>
    public void InitCombiner(int artifactGid, List<PBViewArtifactFragment> fragmentList)
    {
        foreach (var item in combineComponents)
        {
            GameObject.Destroy(item);
        }
        combineComponents.Clear();
        GoToInstanceButton.SetActive(false);
        isFragmentModel = true;
        this.artifactGid = artifactGid;
        Dictionary<int, PBViewArtifactFragment> fragments = new Dictionary<int, PBViewArtifactFragment>();
        // Keeps only the first fragment for each gid, so a duplicated gid in fragmentList is
        // ignored rather than failing.
        foreach (var currFragment in fragmentList)
        {
            if (!fragments.ContainsKey(currFragment.gid))
            {
                fragments.Add(currFragment.gid, currFragment);
            }
        }

        List<PBArtifactSynthesisConf> combinerComponents =null;
        List<PBScrollConf.PBScrollConfSynthesisConf> combinerScrollComponents= null;
        // A scroll gid takes its icon, quality, name and recipe from the scroll config; otherwise
        // the artifact config's synConf is the recipe.
        if (((GlobalType)artifactGid).IsScroll())
        {
            PBScrollConf scrollConf = LittleEmpire2.App.Game.ConfigureMgr.GetScrollConf(artifactGid);
            MainArtifact.spriteName = scrollConf.icon;
            BackGround.spriteName = UIUtils.GetSpriteNameByQuality(scrollConf.quality);
            ArtifactName.text = MultilanguageMgr.GetMutiText(scrollConf.nameId);
            combinerScrollComponents = scrollConf.synthesisMaterialMap;
            totalComponents = combinerScrollComponents.Count;
        }
        else
        {
			PBArtifactConf artifactConf = LittleEmpire2.App.Game.ConfigureMgr.GetArtifactConf(artifactGid);
			MainArtifact.spriteName = artifactConf.icon;
			BackGround.spriteName = UIUtils.GetSpriteNameByQuality(artifactConf.quality);
			ArtifactName.text = MultilanguageMgr.GetMutiText(artifactConf.nameId);
			combinerComponents = artifactConf.synConf;
            totalComponents = combinerComponents.Count;
        }

        TotalNum = totalComponents;
        // Splits the full circle evenly; for example 6 entries give 60° steps.
        AngleInterval = 360f / TotalNum;
        alreadyHaveComponents = 0;

        for (int i = 0; i < totalComponents; i++)
        {
            var fragment = Instantiate(this.Fragment);
            fragment.name = "NewguideFragmentPiece" + i.ToString();
            fragment.SetActive(true);
            fragment.transform.parent = this.transform;
            fragment.transform.localScale = Vector3.one;
            // Places piece i on a circle of Radius 150 by converting degrees to radians with pie;
            // with 6 entries, piece 1 at 60° lands near (130, 75) and piece 3 at 180° near (0,
            // -150).
            fragment.transform.localPosition = new Vector3(this.Radius * Mathf.Sin((StartAngel +
                 i * AngleInterval) * pie / 180f), this.Radius * Mathf.Cos((StartAngel + i * AngleInterval) * pie / 180f), 0.0f);

            LootFragmentItem fragmentScript = fragment.GetComponent<LootFragmentItem>();
            fragmentScript.Index = i;
            int gid = 0;
            if (((GlobalType)artifactGid).IsScroll())
            {
                gid = combinerScrollComponents[i].gid;
                fragmentScript.SetNeededTotalNum(combinerScrollComponents[i].count);
            }
            else
            {
                gid = combinerComponents[i].gid;
                fragmentScript.SetNeededTotalNum(combinerComponents[i].count);
            }
            
            // In this model a component counts as owned whenever any fragment with that gid
            // exists, regardless of its count versus the needed amount.
            if (fragments.ContainsKey(gid))
            {
                fragmentScript.RefreshFragment(fragments[gid]);
                alreadyHaveComponents++;
            }
            else
            {
                fragmentScript.RefreshFragment(gid, 0);
            }
            combineComponents.Add(fragment);
        }
    }

    public void InitCombinerForFragment(int artifactGid, List<IExtensible> fragmentList)
    {
        foreach (var item in combineComponents)
        {
            GameObject.Destroy(item);
        }
        combineComponents.Clear();
        isFragmentModel = true;
        this.artifactGid = artifactGid;
        Dictionary<int, PBViewArtifactFragment> fragments = new Dictionary<int, PBViewArtifactFragment>();
        foreach (IExtensible back in fragmentList)
        {
            PBViewArtifactFragment currFragment = (PBViewArtifactFragment)back;
            // Dictionary.Add throws on a repeated gid, so this path expects each fragment gid at
            // most once in the list.
            fragments.Add(currFragment.gid, currFragment);
        }

        PBArtifactConf artifactConf = LittleEmpire2.App.Game.ConfigureMgr.GetArtifactConf(artifactGid);
        MainArtifact.spriteName = artifactConf.icon;
        BackGround.spriteName = UIUtils.GetSpriteNameByQuality(artifactConf.quality);
        ArtifactName.text = MultilanguageMgr.GetMutiText(artifactConf.nameId);
        List<PBArtifactSynthesisConf> combinerComponents = artifactConf.synConf;
        totalComponents = combinerComponents.Count;
        // The go-to-instance button appears only when the artifact has no synthesis entries.
        GoToInstanceButton.SetActive(totalComponents == 0);
        TotalNum = totalComponents;
        AngleInterval = 360f / TotalNum;
        alreadyHaveComponents = 0;

        for (int i = 0; i < totalComponents; i++)
        {
            var fragment = Instantiate(this.Fragment);
            fragment.name = "NewguideFragmentPiece" + i.ToString();
            fragment.SetActive(true);
            fragment.transform.parent = this.transform;
            fragment.transform.localScale = Vector3.one;
            fragment.transform.localPosition = new Vector3(this.Radius * Mathf.Sin((StartAngel +
                i * AngleInterval) * pie / 180f), this.Radius * Mathf.Cos((StartAngel + i * AngleInterval) * pie / 180f), 0.0f);

            LootFragmentItem fragmentScript = fragment.GetComponent<LootFragmentItem>();
            fragmentScript.Index = i;
            fragmentScript.SetNeededTotalNum(combinerComponents[i].count);
            int gid = combinerComponents[i].gid;
            // Unlike InitCombiner, a component counts as owned only when the held count reaches
            // the needed count; a partial stack still shows its current count but is not counted.
            if (fragments.ContainsKey(gid) && fragments[gid].count >= combinerComponents[i].count)
            {
                fragmentScript.RefreshFragment(fragments[gid]);
                alreadyHaveComponents++;
            }
            else if (fragments.ContainsKey(gid))
            {
                fragmentScript.RefreshFragment(gid, fragments[gid].count);
            }
            else
            {
                fragmentScript.RefreshFragment(gid, 0);
            }
            combineComponents.Add(fragment);
        }
    }

    public void InitCombinerForArt(int artifactGid, List<IExtensible> artifactList)
    {
        foreach (var item in combineComponents)
        {
            GameObject.Destroy(item);
        }
        combineComponents.Clear();
        GoToInstanceButton.SetActive(false);
        isFragmentModel = false;
        this.artifactGid = artifactGid;
        // Holds the hero artifacts that can fill slots; each slot looks up its gid here.
        List<PBViewHeroArtifact> Artifacts = new List<PBViewHeroArtifact>();
        foreach (IExtensible back in artifactList)
        {
            PBViewHeroArtifact currArtifact = (PBViewHeroArtifact)back;
            Artifacts.Add(currArtifact);
        }

        PBArtifactConf artifactConf = LittleEmpire2.App.Game.ConfigureMgr.GetArtifactConf(artifactGid);
        MainArtifact.spriteName = artifactConf.icon;
        BackGround.spriteName = UIUtils.GetSpriteNameByQuality(artifactConf.quality);
        totalComponents = artifactConf.synConf.Count;
        alreadyHaveComponents = 0;

        // 需要特殊处理图标和名字
        var userDataSys = (DataSysUser)LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        // An artifact that is not in chartArtGid, whose showLevel is above the user's level, and
        // for which no scroll fragment exists is shown greyed with a level hint instead of pieces.
        // This path returns before any piece is built.
        if (!userDataSys.ViewUser.chartArtGid.Contains(artifactConf.gid)
            && artifactConf.showLevel > userDataSys.ViewUser.level
            && !GameLogicUtil.HaveScrollFragmentForArtifact(artifactConf))
        {
            MainArtifact.color = new Color(0.5f, 0.5f, 0.5f);
            // The hint shows showLevel + 1, e.g. showLevel 29 displays 30.
            ArtifactName.text = string.Format(MultilanguageMgr.GetMutiText("text_1069"), (artifactConf.showLevel + 1).ToString());
            return;
        }
        else
        {
            MainArtifact.color = Color.white;
        }

        ArtifactName.text = MultilanguageMgr.GetMutiText(artifactConf.nameId);
        List<PBArtifactSynthesisConf> combinerComponents = artifactConf.synConf;
        TotalNum = totalComponents;
        AngleInterval = 360f / TotalNum;
        alreadyHaveComponents = 0;

        // Tracks the remaining owned count per gid so a recipe that lists the same artifact in
        // several slots consumes one owned copy per slot; for example, two slots needing gid X
        // with count 1 held fill the first slot and leave the second empty.
        var countMap = new Dictionary<int, int>();

        for (int i = 0; i < totalComponents; i++)
        {
            // Artifact slots use the ArtifactItem prefab with an ArtSynItem script, while the
            // fragment paths use Fragment with LootFragmentItem.
            var fragment = Instantiate(this.ArtifactItem);
            fragment.name = "NewguideFragmentPiece" + i.ToString();
            fragment.SetActive(true);
            fragment.transform.parent = this.transform;
            fragment.transform.localScale = Vector3.one;
            fragment.transform.localPosition = new Vector3(this.Radius * Mathf.Sin((StartAngel +
                i * AngleInterval) * pie / 180f), this.Radius * Mathf.Cos((StartAngel + i * AngleInterval) * pie / 180f), 0.0f);

            ArtSynItem fragmentScript = fragment.GetComponent<ArtSynItem>();
            fragmentScript.Index = i;
            fragmentScript.SetNeededTotalNum(combinerComponents[i].count);
            int gid = combinerComponents[i].gid;

            PBViewHeroArtifact currArtifact = null;
            currArtifact = Artifacts.Find(artifact => artifact.gid == gid);

            if (currArtifact != null && !countMap.ContainsKey(currArtifact.gid))
            {
                countMap.Add(currArtifact.gid, currArtifact.count);
            }

            if (currArtifact != null && countMap[currArtifact.gid] > 0)
            {
                countMap[currArtifact.gid]--;
                fragmentScript.RefreshFragment(currArtifact);
                alreadyHaveComponents++;
            }
            else
            {
                fragmentScript.RefreshFragment(gid, 0);
            }
            combineComponents.Add(fragment);
        }
    }

    /// <summary>
    /// Starts each piece's move and recounts alreadyHaveComponents from the pieces whose
    /// MoveToCenter reports true. The collider is disabled for the animation, and MoveComplete runs
    /// after moveToCenterTime through Invoke by method name, so renaming MoveComplete breaks the
    /// callback without a compile error.
    /// </summary>
    public void FragmentMoveToCenter()
    {
        alreadyHaveComponents = 0;
        foreach (var item in combineComponents)
        {
            LootFragmentItem lootFramgment = item.GetComponent<LootFragmentItem>();
            if (null != lootFramgment)
            {
                if (lootFramgment.MoveToCenter(moveToCenterTime))
                {
                    alreadyHaveComponents++;
                }
            }
            else
            {
                ArtSynItem artSyn = item.GetComponent<ArtSynItem>();
                if (null != artSyn && artSyn.MoveToCenter(moveToCenterTime))
                {
                    alreadyHaveComponents++;
                }
            }
        }
        collider.enabled = false;
        Invoke("MoveComplete", moveToCenterTime);
    }

    /// <summary>
    /// Any piece without a LootFragmentItem is expected to carry an ArtSynItem.
    /// </summary>
    public void RefreshFragmentsElements()
    {
        foreach (var item in combineComponents)
        {
            if (null != item.GetComponent<LootFragmentItem>())
            {
                item.GetComponent<LootFragmentItem>().RefreshFragmentData();
            }
            else
            {
                item.GetComponent<ArtSynItem>().RefreshFragmentData();
            }
        }
    }

    /// <summary>
    /// Re-enables input disabled in FragmentMoveToCenter before showing the result.
    /// </summary>
    void MoveComplete()
    {
        collider.enabled = true;
        ShowArtifactInfo();
    }

    /// <summary>
    /// 当前组件是否满足合成条件
    /// </summary>
    public bool CanSynthesis()
    {
        // Uses the count from the last init or move; for example, 4 of 6 entries covered gives
        // false.
        return alreadyHaveComponents >= totalComponents;
    }


    /// <summary>
    /// 该神器合成了
    /// </summary>
    public void SynthesisArtifact(int gid)
    {
        // Ignores synthesis notices for other gids so only the artifact currently displayed
        // animates.
        if (artifactGid == gid)
        {
            FragmentMoveToCenter();
        }
    }

    void OnClick()
    {
        UIUtils.OnIconClickShowTips(artifactGid, 0, true);
    }

    void ShowArtifactInfo()
    {
        // Returns when the gid has neither an artifact nor a scroll config.
        if (LittleEmpire2.App.Game.ConfigureMgr.GetArtifactConf(artifactGid) == null
            && LittleEmpire2.App.Game.ConfigureMgr.GetScrollConf(artifactGid) == null)
        {
            return;
        }
        var artifactConf = LittleEmpire2.App.Game.ConfigureMgr.GetArtifactConf(artifactGid);
        // Treated as a scroll when the gid type is a scroll or the artifact config's type is
        // SCROLL; because of short-circuiting, artifactConf is read only when the gid is not a
        // scroll.
        if (((GlobalType)artifactGid).IsScroll() || artifactConf.type == (int)PBArtifactConf.PBArtifactType.SCROLL)
        {
            ScrollShowInfoFrame.ScrollView = new PBViewHeroArtifact { gid = artifactGid, userId = 0 };
            LittleEmpire2.App.Game.GUIFrameMgr.Active((int)GameFrameID.ScrollShowInfoFrame);
        }
        else
        {
            UIUtils.OnIconClickShowTips(artifactGid, 0, true);
        }
    }

    /// <summary>
    /// The config is handed to the adventure list frame before activation so the frame has it when
    /// it opens.
    /// </summary>
    public void ShowInstanceGuide()
    {
        var artifactConfig = LittleEmpire2.App.Game.ConfigureMgr.GetArtifactConf(artifactGid);
        var frame = (ArtifactAdventureListFrame)LittleEmpire2.App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ArtifactAdventureListFrame);
        frame.SetArtifactConfig(artifactConfig);
        LittleEmpire2.App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactAdventureListFrame);
    }
}
