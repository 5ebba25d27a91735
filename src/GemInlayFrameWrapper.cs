/*
 * Fills an equipment detail panel for one item. InitUI looks up the item's configuration from a
 * PBViewEquip and uses it to drive the icon, name colour, level label, star row, attribute labels
 * and four gem slots. RefreshSlot is public, so a single slot can be redrawn on its own. Its gem
 * id argument selects the slot's state: -1 for hidden, 0 for empty, or a gem id for filled. Awake
 * copies every UI reference from an XDataGemInlayFrameWrapper on the same object when one is
 * present, so the references are set before any refresh runs. GemSlots, GemAtts, InlayButtons and
 * UnloadButtons are parallel arrays indexed by slot number.
 */
using System;
using UnityEngine;
using config;
using LittleEmpire2;
using view;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.DataSystem;

/// <summary>
/// 装备详情界面。
/// </summary>
public class GemInlayFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// 装备icon。
    /// </summary>
    public UISprite Icon;
    /// <summary>
    /// Frame sprite picked from the item's quality by UIUtils.GetSpriteNameByQuality.
    /// </summary>
    public UISprite IconBackGound;
    /// <summary>
    /// Second quality-driven background, set from UIUtils.GetBackgroundNameByQuality.
    /// </summary>
    public UISprite IconBackGoundTex;
    /// <summary>
    /// 装备名字。
    /// </summary>
    public UILabel EquipName;
    /// <summary>
    /// 装备等级。
    /// </summary>
    public UILabel Level;
    public UILabel User;
    /// <summary>
    /// Filled in the order of the equipment's attrList; labels past the end of that list are
    /// cleared.
    /// </summary>
    public UILabel[] Atts;

    /// <summary>
    /// Template cloned once per star by AddStar; each clone is activated, so the template itself
    /// can stay inactive.
    /// </summary>
    public UnityEngine.GameObject Star;
    /// <summary>
    /// Parent of the star clones; RefreshStar destroys all of its children before adding new ones.
    /// </summary>
    public UnityEngine.GameObject StarParent;

    /// <summary>
    /// One object per gem slot, indexed 0 to 3 as InitUI passes them; its first child holds the gem
    /// icon sprite that RefreshSlot shows or hides.
    /// </summary>
    public GameObject[] GemSlots;

    /// <summary>
    /// These arrays are indexed directly by the slot number, so each needs an entry for every index
    /// RefreshSlot receives.
    /// </summary>
    public UILabel[] GemAtts;
    public UnityEngine.GameObject[] InlayButtons;
    public UnityEngine.GameObject[] UnloadButtons;

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Each widget is null-checked, so the method works when only some of the icon widgets are
    /// assigned.
    /// </summary>
    private void RefreshIcon(string icon, string name, int quality)
    {
        if (null != Icon)
        {
            Icon.spriteName = icon;
        }

        if (null != IconBackGound)
        {
            IconBackGound.spriteName = UIUtils.GetSpriteNameByQuality(quality);
        }
        if (null != IconBackGoundTex)
        {
            IconBackGoundTex.spriteName = UIUtils.GetBackgroundNameByQuality(quality);
        }

        if (null != EquipName)
        {
            EquipName.text = (name);
            EquipName.color = UIUtils.GetQualityColor(quality);
        }
    }

    private void InitUI(PBViewEquip viewEquip)
    {
        PBEquipConf conf = App.Game.ConfigureMgr.GetEquipConf(viewEquip.gid);
        RefreshIcon(conf.icon, MultilanguageMgr.GetMutiText(conf.nameId), conf.quality);

        // The stored level is shown plus one, so a level of 0 appears as "Lv.1".
        Level.text = "Lv." + (viewEquip.level + 1);
        RefreshStar(conf.quality);
        RefreshEquipAtt(viewEquip.gid, viewEquip.level);

        // Each slot id goes straight to RefreshSlot, where -1, 0 or a gem id decides whether that
        // slot is hidden, empty or filled.
        RefreshSlot(0, viewEquip.slot0Gid);
        RefreshSlot(1, viewEquip.slot1Gid);
        RefreshSlot(2, viewEquip.slot2Gid);
        RefreshSlot(3, viewEquip.slot3Gid);
    }

    #region GetString
    /// <summary>
    /// Returns an empty string when heroID is 0; otherwise returns a localized label, a colon and
    /// the hero's localized name from the hero configuration.
    /// </summary>
    public static string GetWearerString(long heroID)
    {
        return heroID == 0 ? string.Empty :
            (MultilanguageMgr.GetMutiText("text_349") + ": " + MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetHeroConf(heroID).nameId));
    }
    #endregion			

    /// <summary>
    /// 刷新道具属性
    /// </summary>
    /// <param name="gid"></param>
    /// <param name="level"></param>
    private void RefreshEquipAtt(int gid, int level)
    {
        PBEquipConf conf = App.Game.ConfigureMgr.GetEquipConf(gid);
        // When the gid has no configuration, the attribute labels keep their previous text.
        if (null == conf)
            return;
        int i = 0;
        foreach (PBEquipAttributeConf info in conf.attrList)
        {
            // Attributes beyond the number of labels are dropped; returning here skips the
            // clearing loop, which is fine because every label has just been written.
            if (i >= this.Atts.Length)
                return;
            // The shown value is initValue plus level times attrGrowth. For example, initValue
            // 150, attrGrowth 20 and level 3 give 210, shown as "2.1%" for a percentage-type
            // attribute (divided by 100) or "210" otherwise.
            Atts[i].text = MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(info.attrType).nameId) + "+" + ((DataSysUser.IsAbilityTypePercentageShow(info.attrType) ? (((info.initValue + level * info.attrGrowth) / 100d).ToString() + "%") : (info.initValue + level * info.attrGrowth).ToString()));
            i++;
        }

        // Clears labels left over from a previous item that had more attributes.
        for (int j = i; j < Atts.Length; j++)
        {
            Atts[j].text = string.Empty;
        }
    }

    private void RefreshStar(int Quality)
    {
        // Clearing first keeps stars from piling up across refreshes.
        NGUITools.DestroyChildren(StarParent.transform);
        // Quality 1 gives 2 stars, 2 gives 3, 3 gives 4, and 4 or 5 give 5. Stars are 20 units
        // apart and centred on zero; any other quality leaves the row empty.
        switch (Quality)
        {
            case 1:
                AddStar(new Vector3(-10, 0, 0));
                AddStar(new Vector3(10, 0, 0));
                break;
            case 2:
                AddStar(new Vector3(-20, 0, 0));
                AddStar(new Vector3(0, 0, 0));
                AddStar(new Vector3(20, 0, 0));
                break;
            case 3:
                AddStar(new Vector3(-30, 0, 0));
                AddStar(new Vector3(-10, 0, 0));
                AddStar(new Vector3(10, 0, 0));
                AddStar(new Vector3(30, 0, 0));
                break;
            case 4:
            case 5:
                AddStar(new Vector3(-40, 0, 0));
                AddStar(new Vector3(-20, 0, 0));
                AddStar(new Vector3(0, 0, 0));
                AddStar(new Vector3(20, 0, 0));
                AddStar(new Vector3(40, 0, 0));
                break;
        }
    }

    private void AddStar(Vector3 pos)
    {
        GameObject go = Instantiate(Star);
        go.SetActive(true);
        go.transform.parent = StarParent.transform;
        go.transform.localScale = Vector3.one;
        // Only x is multiplied by GameItem.starDisRate, so that factor changes the spacing while
        // the row stays centred.
        go.transform.localPosition = new Vector3(pos.x * GameItem.starDisRate, pos.y, pos.z);
    }

    #region 刷新宝石孔
    public void RefreshSlot(int Index, int gemID)
    {
        Logger.Log("Index: " + Index + "  gmeid:" + gemID);
        // -1 clears the slot's text and hides the slot and both of its buttons.
        if (gemID == -1)
        {
            GemAtts[Index].text = string.Empty;
            GemSlots[Index].SetActive(false);
            UnloadButtons[Index].SetActive(false);
            InlayButtons[Index].SetActive(false);
        }
        else if (gemID == 0)
        {
            // 0 shows the slot frame with its gem icon child hidden, a localized no-gem text and
            // both buttons.
            GemSlots[Index].SetActive(true);
            GemSlots[Index].transform.GetChild(0).gameObject.SetActive(false);
            GemAtts[Index].text = MultilanguageMgr.GetMutiText("equip_gem_inlay_nogem");
            UnloadButtons[Index].SetActive(true);
            InlayButtons[Index].SetActive(true);
        }
        else
        {
            // The slot is activated before the config lookup, so an unknown gem id returns with
            // the slot visible and its text and buttons unchanged.
            GemSlots[Index].SetActive(true);
            PBGemConf gem = App.Game.ConfigureMgr.GetGemConf(gemID);
            if (null == gem)
                return;
            GemSlots[Index].transform.GetChild(0).gameObject.SetActive(true);
            GemSlots[Index].transform.GetChild(0).GetComponent<UISprite>().spriteName = gem.icon;
            // Uses the same format as the equipment attributes: percentage types divide
            // abilityValue by 100, so 250 is shown as "2.5%".
            GemAtts[Index].text = MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(gem.ability).nameId) + "+" + ((DataSysUser.IsAbilityTypePercentageShow(gem.ability) ? ((((float)gem.abilityValue) / 100f).ToString() + "%") : gem.abilityValue.ToString()));
            UnloadButtons[Index].SetActive(true);
            // The unload button's enabled state is set only in this branch; the empty-slot branch
            // only activates it.
            UnloadButtons[Index].GetComponent<UIButton>().isEnabled = true;
            InlayButtons[Index].SetActive(true);
        }
    }
    #endregion

    public void CloseUI()
    {
        // Hides this panel through GUIFrameMgr under the GemInlayFrame id.
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.GemInlayFrame, false);
    }

    #region unity
    /// <summary>
    /// Awake is used to initialize any variables or game state before the game starts. 
    /// Awake is only called once during the lifetime of the script instance.
    /// Awake is called after all objects are initialized so you can safely speak to other objects or query them using eg. GameObject.FindWithTag. 
    /// Each GameObject's Awake is called in a random order between objects. 
    /// Because of this, you should use Awake to set up references between scripts, and use Start to pass any information back and forth. 
    /// Awake is always called before any Start functions. 
    /// This allows you to order initialization of scripts.
    /// </summary>
    void Awake()
    {
        // Optional data component; when absent, the references assigned in the inspector are kept.
        XDataGemInlayFrameWrapper wrap = GetComponent<XDataGemInlayFrameWrapper>();
        if (null != wrap)
        {
            enabled = wrap.enabled;
            Icon = wrap.Icon;
            IconBackGound = wrap.IconBackGound;
            IconBackGoundTex = wrap.IconBackGoundTex;
            EquipName = wrap.EquipName;
            Level = wrap.Level;
            User = wrap.User;
            Atts = wrap.Atts;
            Star = wrap.Star;
            StarParent = wrap.StarParent;

            GemSlots = wrap.GemSlots;
            GemAtts = wrap.GemAtts;
            InlayButtons = wrap.InlayButtons;
            UnloadButtons = wrap.UnloadButtons;
        }
    }
    #endregion
}
