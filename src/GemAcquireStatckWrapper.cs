/*
 * Drives a gem-acquisition panel that follows a chain of gem or fragment gids, from the gem a slot
 * needs down to the material the player is looking at. Each selected gid is pushed onto
 * artGidStack and gets a row object in stackGidToObjectDic, laid out left to right. RefreshUI(gid)
 * shows either where the item can be obtained (instance levels or a hint text) or what is needed
 * to synthesize it, and sets canSyn from the player's stock. SynGem sends the synthesis request
 * for currentGid. OnSynthesisSuccess pops the finished item and either returns to the next gid
 * down or closes and opens the inlay confirmation. The static cachedGidStack lets the chain be
 * rebuilt when the panel is initialised again.
 */
using Assets.Scripts.GameLogic.UI.Components;
using config;
using LittleEmpire2;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.UnityEx;
using System;
using System.Collections.Generic;
using UnityEngine;
using view;

public class GemAcquireStatckWrapper : MonoBehaviour
{
    public GameObject SynthesisButton;
    public GameObject InlayButton;
    public GameObject GoBackButton;
    public GemItemFrame gemItemFrame;

    public UIScrollView ScrollView;
    public UIGrid Grid;
    public GameObject ItemObj;
    public UILabel CenterShowTextLable;
    public UILabel GoldCost;
    public GameObject NomarSynText;
    /// <summary>
    /// Frame countdown set by RefreshUI and consumed by Update; when it falls from 1 to 0, the
    /// scroll view position is reset.
    /// </summary>
    int resetScrollViewInFrame;

    public GameObject StackParent;
    public GameObject StackItem;
    public GameObject GemSynPanel;
    public GameObject InstancePanel;
    public GameObject GemSynItem;
    public GameObject GemsCenter;
    public UILabel focusGameLabel;

    /// <summary>
    /// Gid that SynGem acts on; set by AddStackItem, ForceChooseStackItem and ChooseStackItem.
    /// </summary>
    int currentGid = 0;
    /// <summary>
    /// Horizontal spacing, in local units, between neighbouring stack row objects in RelayoutStack.
    /// </summary>
    int StackItemDistance = 110;
    /// <summary>
    /// Chain of selected gids with the most recently added one on top; the bottom entry is the
    /// first gid pushed.
    /// </summary>
    private Stack<int> artGidStack = new Stack<int>();
    /// <summary>
    /// Row object for each gid in the stack, keyed by gid, so a gid can never have two rows.
    /// </summary>
    private Dictionary<int, GameObject> stackGidToObjectDic = new Dictionary<int, GameObject>();
    /// <summary>
    /// Set by RefreshMainGemCount when the player owns at least one main gem; RefreshUI reads it to
    /// show the inlay button instead of the synthesis button.
    /// </summary>
    bool canInlay = false;
    /// <summary>
    /// True when the player holds enough of every material shown for the current gid; SynGem only
    /// sends a request when it is set.
    /// </summary>
    public bool canSyn;

    /// <summary>
    /// 为了让宝石栈的内容更好地保留，所以要立即消耗当前的栈
    /// </summary>
    public void CacheGidStack()
    {
        // Popping top-first reverses the order, so the bottom gid of artGidStack ends up on top of
        // cachedGidStack, ready for RestoreStack to push it first. The row objects stay in
        // stackGidToObjectDic.
        cachedGidStack.Clear();
        while (artGidStack.Count > 0)
        {
            cachedGidStack.Push(artGidStack.Pop());
        }
    }

    /// <summary>
    /// 恢复到消耗栈之前的状态
    /// </summary>
    public void RestoreStack()
    {
        // Each pop yields the next gid from the original bottom upward, so AddStackItem rebuilds
        // the chain in its original order. Any leftover row for the same gid is replaced inside
        // AddStackItem.
        while (cachedGidStack.Count > 0)
        {
            AddStackItem(cachedGidStack.Pop());
        }
        cachedGidStack.Clear();
    }
    /// <summary>
    /// Static, so a chain cached by one instance can be restored by whichever instance calls
    /// InitMainGem next.
    /// </summary>
    public static Stack<int> cachedGidStack = new Stack<int>();
    /// <summary>
    /// 回退
    /// </summary>
    public void GoBack()
    {
        // Drops the top gid. An emptied chain closes the panel; otherwise the new top is shown,
        // which refreshes the UI even though the stack is already in that state.
        RemoveOneStackItem();
        if (artGidStack.Count == 0)
        {
            CloseUI();
        }
        else
        {
            ForceChooseStackItem(artGidStack.Peek());
        }
    }

    public void CloseUI()
    {
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.GemAcquireStatckFrame);
    }

    public void InlayGem()
    {
        // When the slot can't take the gem because the equipment level is too low, the toast shows
        // the gem's equipLevel plus one. For example, equipLevel 9 displays 10.
        if (GemAcquireStatckFrame.CurrentSoltState == XDataGemInlayItem.EGemSoltCurState.eCanSynThesisButLevelNotEnough ||
            GemAcquireStatckFrame.CurrentSoltState == XDataGemInlayItem.EGemSoltCurState.eNoGemFitAndLevelNotEnough)
        {
            var gemConf = App.Game.ConfigureMgr.GetGemConf(GemAcquireStatckFrame.GemGid);
            UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_1043"), gemConf.equipLevel + 1));
            return;
        }
        // The inlay request needs the instance id of an owned gem of the required gid. If the
        // player owns none, no request is sent, but the panel still closes.
        var gemSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        int idx = gemSys.ViewUser.gem.FindIndex(Gem => Gem.gid == GemAcquireStatckFrame.GemGid);
        if (idx != -1)
        {
            HttpItemSender.SendGemInlayRequset(EquipInformationFrame.viewEquip.id, gemSys.ViewUser.gem[idx].id, GemAcquireStatckFrame.Slot);
        }
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.GemAcquireStatckFrame);
    }

    public void SynGem()
    {
        // Without enough materials, the first shown material that can itself be made from
        // fragments gets a guide. If none can, a toast is shown instead.
        if (!canSyn)
        {
            var gemIcons = GemsCenter.GetComponentsInChildren<GemSynItem>();
            for (int i = 0; i < gemIcons.Length; i++)
            {
                if (gemIcons[i].CanSynThisGemByGemFragment())
                {
                    gemIcons[i].ShowSynGuide();
                    return;
                }
            }
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1047"));
            return;
        }
        // A gid that has a fragment recipe is synthesized from fragments, with that recipe's gold
        // cost. Otherwise the gem recipe and its costGold are used.
        var currentGemFragment = App.Game.ConfigureMgr.GetGemFragmentConfByGemID(currentGid);
        var gemSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        // Gold is checked here so the shop's insufficient-gold handling runs instead of sending a
        // request the player can't pay for.
        if (currentGemFragment == null)
        {
            var gemConfig = App.Game.ConfigureMgr.GetGemConf(currentGid);
            if (gemConfig.costGold > gemSys.ViewUser.gold)
            {
                ShopFrame.Instance.DealInsufficientGold();
                return;
            }
            HttpItemSender.SendGemSynthesisRequset(currentGid);
        }
        else
        {
            if (currentGemFragment.costGold > gemSys.ViewUser.gold)
            {
                ShopFrame.Instance.DealInsufficientGold();
                return;
            }
            HttpItemSender.SendGemFragmentSynthesisRequset(currentGid);
        }
    }

    public void OnSynthesisSuccess()
    {
        UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1049"));
        // The finished item is the top of the chain, so it is removed and the item that needed it
        // becomes visible again.
        RemoveOneStackItem();
        if (artGidStack.Count == 0)
        {
            CloseUI();

            // With the chain empty, the main gem itself was made, so the slot and gid move to the
            // confirmation frame. States that meant "must synthesize first" become eCanInlay, or
            // eLevelNotEnough when only the level blocks it.
            GemInlayConfirmFrame.GemGid = GemAcquireStatckFrame.GemGid;
            GemInlayConfirmFrame.Slot = GemAcquireStatckFrame.Slot;
            if (GemInlayConfirmFrame.InlayState == XDataGemInlayItem.EGemSoltCurState.eCanSynThesis ||
                GemInlayConfirmFrame.InlayState == XDataGemInlayItem.EGemSoltCurState.eNoGemFit)
            {
                GemInlayConfirmFrame.InlayState = XDataGemInlayItem.EGemSoltCurState.eCanInlay;
            }
            else if (GemInlayConfirmFrame.InlayState == XDataGemInlayItem.EGemSoltCurState.eCanSynThesisButLevelNotEnough)
            {
                GemInlayConfirmFrame.InlayState = XDataGemInlayItem.EGemSoltCurState.eLevelNotEnough;
            }
            App.Game.GUIFrameMgr.Active((int)GameFrameID.GemInlayConfirmFrame);
        }
        else
        {
            // Moves to the gid below the one just made and rebuilds its material view with the new
            // counts.
            ForceChooseStackItem(artGidStack.Peek());
        }
        // Runs after either branch so that a main gem the player now owns switches the buttons to
        // inlay.
        RefreshMainGemCount();
    }

    public void RefreshMainGemCount()
    {

        // Reads the player's count of the main gem from GemAcquireStatckFrame.GemGid, not the
        // current stack gid. A missing entry counts as zero.
        DataSysUser gemSys = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        int idx = gemSys.ViewUser.gem.FindIndex(Gem => Gem.gid == GemAcquireStatckFrame.GemGid);
        int count = 0;
        if (idx == -1)
        {
            count = 0;
        }
        else
        {
            count = gemSys.ViewUser.gem[idx].count;
        }
        gemItemFrame.countLabel.text = count.ToString();
        // Only a positive count changes the buttons and canInlay. A count of zero leaves them as
        // RefreshUI set them.
        if (count > 0)
        {
            InlayButton.SetActive(true);
            SynthesisButton.SetActive(false);
            GoBackButton.SetActive(false);
            canInlay = true;
        }

    }

    /// <summary>
    /// 强制选择某个节点    跳出直到出现指定的gid
    /// </summary>
    /// <param name="gid"></param>
    public void ForceChooseStackItem(int gid)
    {
        // Pops rows until the top equals gid, then always refreshes. The gid is expected to be
        // somewhere in the stack. For example, with a chain A, B, C and gid A, C and B are
        // removed.
        currentGid = gid;
        int peekGid = artGidStack.Peek();
        //一直消耗直接发现指定gid
        while (peekGid != gid && artGidStack.Count > 0)
        {
            RemoveOneStackItem();

            peekGid = artGidStack.Peek();
            if (peekGid == gid)
            {
                break;
            }
        }
        RefreshUI(peekGid);
    }

    public void ChooseStackItem(int gid)
    {
        // Unlike ForceChooseStackItem, this does nothing when gid is already on top, so clicking
        // the current row causes no refresh.
        int peekGid = artGidStack.Peek();
        if (peekGid == gid)
        {
            return;
        }
        currentGid = gid;
        while (peekGid != gid && artGidStack.Count > 0)
        {
            RemoveOneStackItem();

            peekGid = artGidStack.Peek();
            if (peekGid == gid)
            {
                break;
            }
        }
        RefreshUI(peekGid);
    }

    /// <summary>
    /// 把当前的选择入栈
    /// </summary>
    /// <param name="gid"></param>
    public void AddStackItem(int gid)
    {
        currentGid = gid;
        // A gid already in the chain is ignored, although currentGid still changes, which stops a
        // material from being pushed twice.
        if (!artGidStack.Contains(gid))
        {
            artGidStack.Push(gid);

            GameObject go = Instantiate(StackItem);
            // Every row after the first shows its arrow, linking it to the row on its left.
            if (stackGidToObjectDic.Count > 0)
            {
                var trasArrow = go.transform.FindChild("Arrow");
                trasArrow.gameObject.SetActive(true);
            }
            go.SetActive(true);
            go.transform.parent = StackParent.transform;
            go.transform.localScale = Vector3.one;
            go.GetComponent<LotteryItem>().RefreshItemByGid(gid, 0, 0);
            var mes = go.GetComponent<QuickIntMessage>();
            mes.param = gid;

            // A row left in the dictionary for this gid, for example after CacheGidStack emptied
            // only the stack, is destroyed before the new row takes its key.
            if (stackGidToObjectDic.ContainsKey(gid))
            {
                GameObject targetGO = stackGidToObjectDic[gid];
                Destroy(targetGO);
                stackGidToObjectDic[gid] = go;
            }
            else
            {
                stackGidToObjectDic.Add(gid, go);
            }

            RelayoutStack();
            RefreshUI(gid);
        }
    }

    /// <summary>
    /// 对栈进行新的布局
    /// </summary>
    private void RelayoutStack()
    {
        int count = artGidStack.Count;
        if (count > 0)
        {
            // Rows are centred on StackParent, and a Stack enumerates from the top. With 3 rows
            // and a spacing of 110, startPos is 110, so the top row sits at 110, the next at 0 and
            // the bottom at -110.
            float startPos = (StackItemDistance * (count - 1)) * 0.5f;
            foreach (var gid in artGidStack)
            {
                GameObject go = stackGidToObjectDic[gid];
                go.transform.localPosition = new Vector3(startPos, 0, 0);
                startPos -= StackItemDistance;
                go.GetComponent<LotteryItem>().Select(false);
            }
            // Only the top row is drawn as selected; the loop first clears the selection on every
            // row.
            stackGidToObjectDic[artGidStack.Peek()].GetComponent<LotteryItem>().Select(true);
        }
    }

    /// <summary>
    /// 删除一个栈节点
    /// </summary>
    public void RemoveOneStackItem()
    {
        // Popping an empty stack is skipped, and the layout is still refreshed.
        if (artGidStack.Count > 0)
        {
            int gid = artGidStack.Pop();
            if (stackGidToObjectDic.ContainsKey(gid))
            {
                Destroy(stackGidToObjectDic[gid]);
                stackGidToObjectDic.Remove(gid);
            }
        }
        RelayoutStack();
    }

    /// <summary>
    /// 清空堆栈，并 销毁游戏体
    /// </summary>
    public void ClearStack()
    {
        // Destroys every row object and empties both collections, leaving no stale rows for
        // AddStackItem to replace.
        artGidStack.Clear();
        foreach (var gid in stackGidToObjectDic.Keys)
        {
            Destroy(stackGidToObjectDic[gid]);
        }
        stackGidToObjectDic.Clear();
    }

    void Update()
    {
        // Counts down once per frame. With 2 set by RefreshUI, the reset happens on the second
        // Update after the grid was flagged for repositioning.
        if (resetScrollViewInFrame > 0)
        {
            if (--resetScrollViewInFrame == 0)
            {
                ScrollView.ResetPosition();
            }
        }
    }

    private void InitMainGem(int gid)
    {
        canInlay = false;
        PBGemConf gemconf = App.Game.ConfigureMgr.GetGemConf(gid);

        string titleName = MultilanguageMgr.GetMutiText(gemconf.nameId);
        // Percentage-type abilities store hundredths. For example, an abilityValue of 250 shows as
        // 2.5%, while other types show the raw integer.
        string attributeValue = MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(gemconf.ability).nameId) + "+" + (DataSysUser.IsAbilityTypePercentageShow(gemconf.ability) ? (gemconf.abilityValue / 100.0f) + "%" : gemconf.abilityValue.ToString());

        var pbAttributeConf = App.Game.ConfigureMgr.GetAttributeConf(gemconf.ability);

        DataSysUser gemSys = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        int idx = gemSys.ViewUser.gem.FindIndex(Gem => Gem.gid == gid);
        int count = 0;
        if (idx == -1)
        {
            count = 0;
        }
        else
        {
            count = gemSys.ViewUser.gem[idx].count;
        }
        gemItemFrame.SetItemType(titleName, attributeValue, pbAttributeConf.icon, count);

        // A cached chain takes priority: the previous path is restored rather than starting again
        // from gid alone.
        if (cachedGidStack.Count > 0)
        {
            RestoreStack();
        }
        else
        {
            AddStackItem(gid);
        }

        RefreshMainGemCount();
    }

    private void RefreshUI(int gid)
    {
        // The gid itself is cast to GlobalType to tell a gem from a gem fragment. Only gems carry
        // a material list.
        GlobalType pbType = (GlobalType)gid;
        int getType;
        List<int> conductGid, conductDiff;

        List<PBConfReward> gemMaterial = null;
        if (pbType.IsGem())
        {
            var gemconf = App.Game.ConfigureMgr.GetGemConf(gid);
            getType = gemconf.getType;
            conductGid = gemconf.flopGuideInstance;
            conductDiff = gemconf.flopGuideDifficuty;
            gemMaterial = gemconf.material;

        }
        else
        {
            var gemFrag = App.Game.ConfigureMgr.GetGemFragmentConf(gid);
            getType = gemFrag.getType;
            conductGid = gemFrag.flopGuideInstance;
            conductDiff = gemFrag.flopGuideDifficuty;

        }
        DataSysUser gemSys = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);

        focusGameLabel.text = pbType.GetName();
        // Moves the name label horizontally over the top row, keeping the label's own height and
        // depth.
        focusGameLabel.transform.position = new Vector3(stackGidToObjectDic[artGidStack.Peek()].transform.position.x, focusGameLabel.transform.position.y, focusGameLabel.transform.position.z);

        Grid.gameObject.RemoveAllChildren();

        // Null when no fragment recipe produces this gid. Together with gemMaterial, this decides
        // between the obtain-path view and the synthesis view.
        var gemFragConfList = App.Game.ConfigureMgr.GetGemFragmentConfByGemID(gid);

        List<GameObject> focusPanels = new List<GameObject>();
        bool toChild = false;

        // Only an item with no material list and no fragment recipe is treated as obtained from
        // content instead of synthesized.
        if (gemMaterial == null || gemMaterial.Count == 0)
        {

            if (gemFragConfList == null)
            {
                //普通宝石
                SynthesisButton.SetActive(false);
                InlayButton.SetActive(false);
                GoBackButton.SetActive(true);
                canSyn = false;

                //获得途径
                GemSynPanel.SetActive(false);
                InstancePanel.SetActive(true);
                // getType 1 lists the configured instance levels. Any other type hides the list
                // and shows the hint text for that type.
                CenterShowTextLable.gameObject.SetActive(getType != 1);

                List<int> paths, difficultys;
                if (getType == 1)
                {
                    paths = conductGid;
                    difficultys = conductDiff;
                }
                else
                {
                    paths = new List<int>();
                    difficultys = new List<int>();
                    CenterShowTextLable.text = GetIndicatorTextByType(getType);
                }
                for (int i = 0; i < paths.Count; i++)
                {
                    int id = paths[i];

                    // Every listed level is shown with a difficulty of 7, whatever the configured
                    // difficulty list holds, and i % 2 alternates the row style.
                    int diffuclty = 7;

                    InstanceLevelConfig instConfig = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceLevelConfig(id);

                    GameObject listItem = NGUITools.AddChild(Grid.gameObject, ItemObj);
                    listItem.SetActive(true);

                    listItem.GetComponent<AdventureListItem>().SetData(instConfig, diffuclty, i % 2);
                }

                Grid.repositionNow = true;
                resetScrollViewInFrame = 2;

                focusPanels.Add(InstancePanel.gameObject);
                toChild = true;
                // Skips the synthesis setup and links the focus label to the instance panel, with
                // toChild set to true.
                goto set_focus;
            }
        }


        GemSynPanel.SetActive(true);
        InstancePanel.SetActive(false);

        // Old material items are deactivated before being destroyed, so they are hidden at once.
        Radical.DeactivateChildren(GemsCenter.transform);
        GemsCenter.transform.DestroyChildren();

        float offset = 100f;
        bool canSynthesisThisConduct = true;

        // A fragment recipe takes precedence, so gem materials are laid out only when none exists.
        // Material slots are centred 100 apart; for three materials they sit at -100, 0 and 100.
        if (gemFragConfList == null)
        {

            PBGemConf gemConf = App.Game.ConfigureMgr.GetGemConf(gid);
            GoldCost.gameObject.SetActive(true);
            NomarSynText.SetActive(false);
            GoldCost.text = gemConf.costGold.ToString();

            float itemPosX = -offset * (gemMaterial.Count - 1) * 0.5f;
            for (int i = 0; i < gemMaterial.Count; ++i)
            {
                GameObject synItem;
                // Any material the player holds too few of makes the whole recipe unaffordable,
                // but every item is still drawn.
                if (!CreateGemItem(gemMaterial[i].type, gemMaterial[i].count, gemSys, itemPosX, out synItem))
                {
                    canSynthesisThisConduct = false;
                }
                itemPosX += offset;
                focusPanels.Add(synItem);
            }
        }
        else
        {
            GoldCost.gameObject.SetActive(true);
            NomarSynText.SetActive(false);
            // A fragment recipe shows a single item at the centre, needing needCount of the
            // fragment gid.
            GoldCost.text = gemFragConfList.costGold.ToString();
            GameObject synItem;
            if (!CreateGemItem(gemFragConfList.gid, gemFragConfList.needCount, gemSys, 0, out synItem))
            {
                canSynthesisThisConduct = false;
            }
            focusPanels.Add(synItem);
        }


        // Inlay replaces synthesis only at the bottom of the chain and once the main gem is owned.
        if (artGidStack.Count == 1 && canInlay)
        {
            SynthesisButton.SetActive(false);
            InlayButton.SetActive(true);
            GoBackButton.SetActive(false);
        }
        else
        {

            SynthesisButton.SetActive(true);
            InlayButton.SetActive(false);
            GoBackButton.SetActive(false);
        }

        this.canSyn = canSynthesisThisConduct;
    // Both views end here, so the label is always linked to the panels built in this call.
    set_focus:
        focusGameLabel.GetComponent<FocusGem>().Connect(focusPanels.ToArray(), toChild);

    }

    /// <summary>
    /// Creates a material item at local x and returns whether the player holds at least count of
    /// it, looking in the fragment list for fragment gids and in the gem list otherwise. A missing
    /// entry counts as not enough.
    /// </summary>
    private bool CreateGemItem(int type, int count, DataSysUser userData, float x, out GameObject itemGo)
    {
        itemGo = NGUITools.AddChild(GemsCenter, GemSynItem);
        itemGo.transform.localPosition = new Vector3(x, 0f);
        itemGo.SetActive(true);
        itemGo.GetComponent<GemSynItem>().RefreshItem(type, count);

        //是否用够
        if (GlobalTypeExtension.IsGemFragment((GlobalType)type))
        {
            int idx = userData.ViewUser.gemFragment.FindIndex(Gem => Gem.gid == type);
            if (idx == -1 || userData.ViewUser.gemFragment[idx].count < count)
            {
                return false;
            }
        }
        else
        {
            int idx = userData.ViewUser.gem.FindIndex(Gem => Gem.gid == type);
            if (idx == -1 || userData.ViewUser.gem[idx].count < count)
            {
                return false;
            }
        }
        return true;
    }

    private static string GetIndicatorTextByType(int indicatorType)
    {
        // Maps an obtain type to a text key; index 1 is never used, because type 1 shows the
        // instance list. Types beyond the table fall back to an empty key.
        string[] texts = new string[] { string.Empty, null, "text_903", "text_904", "text_906", "text_907", "text_908" };
        string indText = string.Empty;
        if (indicatorType < texts.Length)
        {
            indText = texts[indicatorType];
        }
        return MultilanguageMgr.GetMutiText(indText);
    }

    //XUI
    private void Awake()
    {
        // Copies every scene reference and the enabled flag from the companion data component when
        // it exists; otherwise the serialized fields stay as they are.
        XDataGemAcquireStatckWrapper data = this.GetComponent<XDataGemAcquireStatckWrapper>();
        if (data != null)
        {
            this.enabled = data.enabled;
            this.SynthesisButton = data.SynthesisButton;
            this.InlayButton = data.InlayButton;
            this.GoBackButton = data.GoBackButton;

            if (data.gemItemFrame != null)
            {
                // Reuses a GemItemFrame on the referenced object, or adds one when it has none.
                this.gemItemFrame = data.gemItemFrame.gameObject.GetComponent<GemItemFrame>();
                if (this.gemItemFrame == null)
                {
                    this.gemItemFrame = data.gemItemFrame.gameObject.AddComponent<GemItemFrame>();
                }
            }

            this.ScrollView = data.ScrollView;
            this.Grid = data.Grid;
            this.ItemObj = data.ItemObj;
            this.CenterShowTextLable = data.CenterShowTextLable;
            this.GoldCost = data.GoldCost;
            this.NomarSynText = data.NomarSynText;

            this.StackParent = data.StackParent;
            this.StackItem = data.StackItem;
            this.GemSynPanel = data.GemSynPanel;
            this.InstancePanel = data.InstancePanel;
            this.GemSynItem = data.GemSynItem;
            this.GemsCenter = data.GemsCenter;
            this.focusGameLabel = data.focusGameLabel;
            this.canSyn = data.canSyn;
        }

    }
}
