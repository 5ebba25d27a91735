/*
 * Shows a battle's constraints either as a numbered description list in DescPanel or as live
 * counters in FightPanel. InitConstains chooses between them: the alliance embattle type gets two
 * fixed description lines. Other types read constraints from the active Battle3DState and keep
 * those other than eOwnCampHeroQuit and eOwnCampDie as ConstrainItem entries. Elite and raid
 * instances that are not yet fighting get the full description list, and all other cases get live
 * counters. Once battleManager is set, Update rewrites every counter label each frame through
 * GetConstrainInBattleLiveNum.
 */
using System;
using System.Text;

using UnityEngine;

using LittleEmpire2;
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI;
using LBE;
using LBE.Utils;

public class EliteInstanceInfoFrameWrapper : MonoBehaviour
{
    public GameObject FightPanel;

    public GameObject DescPanel;

    public GameObject ShowHideDescButton;

    public UILabel ButtonText;

    public GameObject ButtonMask;

    public UIGrid GridInBattle;

    public GameObject ConstainItem;

    public GameObject GridDesc;

    public GameObject DescItem;

    /// <summary>
    /// This stays null on the alliance embattle path and when no Battle3DState is active, in which
    /// case Update does nothing.
    /// </summary>
    private BattleManager battleManager;

    private BattleConstrains constains;

    /// <summary>
    /// Filled by InitConstains, but the desc and num labels are only created by InitInBattleItems.
    /// Until then num is null, and Update skips those entries.
    /// </summary>
    private CompactArray<ConstrainItem> constrainItems = new CompactArray<ConstrainItem>();

    /// <summary>
    /// Shared by every GetConstrainInBattleLiveNum call, which resets it first, so each returned
    /// string holds only that call's text.
    /// </summary>
    private StringBuilder sb = new StringBuilder();

    /// <summary>
    /// This starts true, matching the description panel being visible. The init methods show the
    /// panel without touching this flag.
    /// </summary>
    private bool isShow = true;

    public void ShowCloseDescPanel()
    {
        // The first toggle hides the description panel and shows the button mask, and the next
        // toggle reverses both.
        isShow = !isShow;
        ButtonMask.SetActive(!isShow);
        DescPanel.SetActive(isShow);
    }

    private void InitAllianceBattleLayoutDesc()
    {
        FightPanel.SetActive(false);
        DescPanel.SetActive(true);
        ShowHideDescButton.SetActive(true);
        ButtonMask.SetActive(false);
        // Destroy is deferred to the end of the frame. The new items are placed by explicit
        // offsets, so the old children still present do not shift them.
        foreach (Transform child in GridDesc.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
        ButtonText.text = MultilanguageMgr.GetMutiText("text_1234");
        // Stacks items downward: each one is placed at top, and then top drops by that label's
        // height. For example, heights of 40 and 60 put items at y 0 and y -40.
        int top = 0;
        for (int i = 0; i < 2; i++)
        {
            GameObject obj = Instantiate(DescItem);
            obj.SetActive(true);
            obj.transform.parent = GridDesc.transform;
            obj.transform.localPosition = new Vector3(0, top, 0);
            obj.transform.localScale = Vector3.one;
            obj.transform.FindChild("num").GetComponent<UILabel>().text = (i + 1).ToString();
            UILabel desc = obj.GetComponent<UILabel>();
            switch (i)
            {
                case 0:
                    {
                        desc.text = MultilanguageMgr.GetMutiText("text_1235");
                        break;
                    }
                case 1:
                    {
                        desc.text = MultilanguageMgr.GetMutiText("text_1307");
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            top -= desc.height;
        }
    }

    private void InitConstains()
    {
        // Returning here leaves battleManager unset, so Update does nothing for alliance
        // embattles.
        if (LittleEmpire2.GameLogic.GameState.Battle3DState.CurrentBattleType == LittleEmpire2.GameLogic.GameState.EBattle3DType.eAllianceEmbattle)
        {
            InitAllianceBattleLayoutDesc();
            return;
        }
        Battle3DState battle = LittleEmpire2.App.Game.GameStateMgr.ActiveState as Battle3DState;
        if (battle == null)
        {
            return;
        }
        constains = battle.GetConstrains();
        // The BoxCollider on this object, if any, is disabled only on the battle path.
        var boxCollider = gameObject.GetComponent<BoxCollider>();
        if (null != boxCollider)
        {
            boxCollider.enabled = false;
        }
        // Clearing first keeps a repeated InitConstains from doubling the entries.
        constrainItems.Clear();
        foreach (var con in constains.Constrans)
        {
            // Hero-quit and die constraints get no live counter.
            // RefreshInstranceAllDescBeforeFight walks the full Constrans array, so they still
            // appear in the description list.
            if (con.type != LBE.BattleConstrain.Type.eOwnCampHeroQuit && con.type != LBE.BattleConstrain.Type.eOwnCampDie)
            {
                ConstrainItem item = new ConstrainItem();
                item.constrain = con;
                constrainItems.Add(item);
            }
        }
        battleManager = (LittleEmpire2.App.Game.GameStateMgr.ActiveState as Battle3DState).GetBattleManager();
        // Elite and raid instances that are not yet fighting show descriptions. Every other type,
        // and any battle already fighting, shows live counters.
        if (!battleManager.IsFighting)
        {
            if (LittleEmpire2.GameLogic.GameState.Battle3DState.CurrentBattleType == LittleEmpire2.GameLogic.GameState.EBattle3DType.eEliteInstance || LittleEmpire2.GameLogic.GameState.Battle3DState.CurrentBattleType == LittleEmpire2.GameLogic.GameState.EBattle3DType.eRaidInstance)
            {
                RefreshInstranceAllDescBeforeFight();
            }
            else
            {
                InitInBattleItems();
            }
        }
        else
        {
            InitInBattleItems();
        }
    }

    private void RefreshInstranceAllDescBeforeFight()
    {
        FightPanel.SetActive(false);
        DescPanel.SetActive(true);
        ShowHideDescButton.SetActive(true);
        ButtonMask.SetActive(false);
        foreach (Transform child in GridDesc.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
        int top = 0;
        // Numbering is 1-based from the array index, so the labels read 1, 2, 3 in Constrans
        // order.
        for (int i = 0; i < constains.Constrans.Length; i++)
        {
            GameObject obj = Instantiate(DescItem);
            obj.SetActive(true);
            obj.transform.parent = GridDesc.transform;
            obj.transform.localPosition = new Vector3(0, top, 0);
            obj.transform.localScale = Vector3.one;
            obj.transform.FindChild("num").GetComponent<UILabel>().text = (i + 1).ToString();
            UILabel desc = obj.GetComponent<UILabel>();
            // GetConstrainDesc returns an empty string for types outside its switch, which gives
            // such an item a blank description.
            desc.text = GetConstrainDesc(constains.Constrans[i]);
            top -= desc.height;
        }
    }

    private void InitInBattleItems()
    {
        FightPanel.SetActive(true);
        DescPanel.SetActive(false);
        ShowHideDescButton.SetActive(false);
        ButtonMask.SetActive(false);
        foreach (Transform child in GridInBattle.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
        // Each Initiate call creates a fresh row and replaces the item's labels. The previous rows
        // were destroyed above.
        int count = constrainItems.Count;
        ConstrainItem item = null;
        for (int i = 0; i < count; i++)
        {
            item = constrainItems.Get(i);
            item.Initiate(ConstainItem, GridInBattle.transform);
            item.desc.text = GetConstrainInBattleName(item.constrain);
            item.num.text = GetConstrainInBattleLiveNum(item.constrain, battleManager);
        }
        // Every row is created at local position zero, so the grid must lay them out.
        GridInBattle.repositionNow = true;
    }

    void Update()
    {
        if (null != battleManager)
        {
            int count = constrainItems.Count;
            ConstrainItem item = null;
            for (int i = 0; i < count; i++)
            {
                item = constrainItems.Get(i);
                if (null != item.num)
                {
                    item.num.text = GetConstrainInBattleLiveNum(item.constrain, battleManager);
                }
            }
        }
    }

    /// <summary>
    /// Static, so it can be called without an instance. Most types insert constrain.count into the
    /// localized template, eOwnCampDie uses its text unformatted, and unlisted types yield an empty
    /// string.
    /// </summary>
    public static string GetConstrainDesc(LBE.BattleConstrain constrain)
    {
        string constainDesc = string.Empty;
        switch (constrain.type)
        {
            case LBE.BattleConstrain.Type.eOwnCampHeroLive:
                constainDesc = string.Format(MultilanguageMgr.GetMutiText("text_1056"), constrain.count);
                break;
            case LBE.BattleConstrain.Type.eOwnCampHeroQuit:
                constainDesc = string.Format(MultilanguageMgr.GetMutiText("text_1051"), constrain.count);
                break;
            case LBE.BattleConstrain.Type.eOwnCampSkillBreak:
                constainDesc = string.Format(MultilanguageMgr.GetMutiText("text_1053"), constrain.count);
                break;
            case LBE.BattleConstrain.Type.eOwnCampDie:
                constainDesc = MultilanguageMgr.GetMutiText("text_1052");
                break;
            case LBE.BattleConstrain.Type.eFightTime:
                constainDesc = string.Format(MultilanguageMgr.GetMutiText("text_1054"), constrain.count);
                break;
        }
        return constainDesc;
    }

    /// <summary>
    /// Only the three types that can have a counter get a name, and all others return an empty
    /// string.
    /// </summary>
    public string GetConstrainInBattleName(LBE.BattleConstrain constrain)
    {
        string descName = string.Empty;
        switch (constrain.type)
        {
            case LBE.BattleConstrain.Type.eOwnCampHeroLive:
                descName = MultilanguageMgr.GetMutiText("text_1058");
                break;
            case LBE.BattleConstrain.Type.eOwnCampSkillBreak:
                descName = MultilanguageMgr.GetMutiText("text_1057");
                break;
            case LBE.BattleConstrain.Type.eFightTime:
                descName = MultilanguageMgr.GetMutiText("text_631");
                break;
        }
        return descName;
    }

    public string GetConstrainInBattleLiveNum(LBE.BattleConstrain constrain, BattleManager battleManager)
    {
        sb.Length = 0;
        switch (constrain.type)
        {
            // Shows dead heroes over the constraint count with no colour tag, e.g. 1 dead of 3
            // gives "1/3".
            case LBE.BattleConstrain.Type.eOwnCampHeroLive:
                {
                    sb.Append(battleManager.LeftArmy.DeadHeros.Count);
                    sb.Append('/');
                    sb.Append(constrain.count);
                    break;
                }
            case LBE.BattleConstrain.Type.eOwnCampSkillBreak:
                {
                    // The green NGUI colour tag is added once the interrupt count reaches the
                    // target, e.g. 5 of 5 gives "[33FF00]5/5" and 4 of 5 gives "4/5".
                    if (battleManager.LeftArmy.SpellInterruptCount >= constrain.count)
                    {
                        sb.Append("[33FF00]");
                        sb.Append(battleManager.LeftArmy.SpellInterruptCount);
                        sb.Append('/');
                        sb.Append(constrain.count);
                    }
                    else
                    {
                        sb.Append(battleManager.LeftArmy.SpellInterruptCount);
                        sb.Append('/');
                        sb.Append(constrain.count);
                    }
                    break;
                }
            case LBE.BattleConstrain.Type.eFightTime:
                {
                    // Remaining whole seconds come from truncating the elapsed time. For example,
                    // a count of 90 with 25.7 elapsed gives 65, which is green because it is above
                    // 20 and shows as "1:5s", with seconds not zero-padded. Values from 11 to 20
                    // are yellow, and 10 or less is red, including negatives such as -3, which
                    // shows "-3s".
                    int time = constrain.count - (int)battleManager.FightingTotalTime;
                    if (time > 20)
                    {
                        sb.Append("[33FF00]");
                    }
                    else if (time > 10)
                    {
                        sb.Append("[FFFF33]");
                    }
                    else
                    {
                        sb.Append("[FF0000]");
                    }
                    // Minutes wrap at 60, so 3,605 seconds shows "0" minutes and falls through to
                    // just "5s".
                    int minute = time / 60 % 60;
                    int second = time % 60;
                    if (minute > 0)
                    {
                        sb.Append(minute);
                        sb.Append(':');
                        sb.Append(second);
                        sb.Append('s');
                    }
                    else
                    {
                        sb.Append(second);
                        sb.Append('s');
                    }
                    break;
                }
        }
        return sb.ToString();
    }

    /// <summary>
    /// Ties one constraint to its two row labels. Both labels stay null until Initiate runs.
    /// </summary>
    public class ConstrainItem
    {
        public LBE.BattleConstrain constrain;

        public UILabel desc;

        public UILabel num;

        /// <summary>
        /// Copies the template under the parent and looks up children named "desc" and "num". If
        /// either child is missing, FindChild returns null and the GetComponent call on it throws.
        /// </summary>
        public void Initiate(UnityEngine.Object ConstainItem, Transform parent)
        {
            GameObject obj = Instantiate(ConstainItem) as GameObject;
            obj.SetActive(true);
            obj.transform.parent = parent;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            desc = obj.transform.FindChild("desc").GetComponent<UILabel>();
            num = obj.transform.FindChild("num").GetComponent<UILabel>();
        }
    }

    void Awake()
    {
        XDataEliteInstanceInfoFrameWrapper data = GetComponent<XDataEliteInstanceInfoFrameWrapper>();
        // When no XData component is present, the inspector-assigned fields are kept.
        if (data != null)
        {
            enabled = data.enabled;
            this.FightPanel = data.FightPanel;
            this.DescPanel = data.DescPanel;
            this.ShowHideDescButton = data.ShowHideDescButton;
            this.ButtonText = data.ButtonText;
            this.ButtonMask = data.ButtonMask;
            this.GridInBattle = data.GridInBattle;
            this.ConstainItem = data.ConstainItem;
            this.GridDesc = data.GridDesc;
            this.DescItem = data.DescItem;
        }
    }
}
