/*
 * Shows one rune in a selection list with its name and quality color, icon, quality backgrounds,
 * attribute lines, stars and a selected hint. RefreshChooseItem does the work, and InitiateByData
 * is a wrapper that unboxes an int rune id. Rune data comes from the rune config, and the current
 * quality and equipped list come from DataSysRune. Clicking toggles the hint within the equip
 * limit and sends ChooseRune upward with the rune id. When an XDataRuneChooseItem is attached,
 * Awake takes the references, including the star template and parent, from it.
 */
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.DataSystem;
using config;

public class RuneChooseItem : UnityEngine.MonoBehaviour {
    public UILabel RuneName;
    public UISprite[] AttIcons;
    public UILabel[] RuneAttDesc;
    public UISprite RuneIcon;
    public UISprite RuneIconBack;
    public UISprite RuneIconBackTex;
    public UnityEngine.GameObject SelectedHint;
    public UnityEngine.GameObject starParent;
    public UnityEngine.GameObject star;
    private int currentRuneId;
    /// <summary>
    /// Filled once with three clones of the star template and reused on every refresh.
    /// </summary>
    private List<UnityEngine.GameObject> starObject = new List<UnityEngine.GameObject>();

    public void InitiateByData(object data) {
        RefreshChooseItem((int)data);
    }

    public void RefreshChooseItem(int gid) {
        // Stars are cloned only on the first refresh, so repeated refreshes never add more than
        // three.
        if (starObject.Count == 0) {
            for (int i = 0; i < 3; i++) {
                UnityEngine.GameObject starObj = UnityEngine.Object.Instantiate(star);
                starObj.SetActive(true);
                // Each clone is put under starParent with its local position and scale reset.
                // RefreshRuneStar then places the clones.
                starObj.transform.parent = starParent.transform;
                starObj.transform.localPosition = UnityEngine.Vector3.zero;
                starObj.transform.localScale = UnityEngine.Vector3.one;
                starObject.Add(starObj);
            }
        } 

       
        currentRuneId = gid;
        var runeConf = LittleEmpire2.App.Game.ConfigureMgr.GetRuneConf(currentRuneId);
        RuneIcon.spriteName = runeConf.icon;

        DataSysRune dataSysRune = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_RUNE) as DataSysRune;
        // The quality is used as is to index qualityConf and plus one for the UIUtils color and
        // sprite lookups. For example, quality 2 reads qualityConf[2] but asks for color 3.
        int currQuality = dataSysRune.GetCurrentRuneQuality(currentRuneId);
        if (null != RuneName) {
            RuneName.text = MultilanguageMgr.GetMutiText(runeConf.nameId);
            RuneName.color = UIUtils.GetQualityColor(currQuality + 1);
        }

        RuneIconBack.spriteName = UIUtils.GetSpriteNameByQuality(currQuality + 1);
        RuneIconBackTex.spriteName = UIUtils.GetBackgroundNameByQuality(currQuality + 1);

        if (RuneAttDesc != null && RuneAttDesc.Length > 0) {
            int indexToSetNull = 0;
            // Ability i takes its value from the current quality's values at index i. RuneAttDesc
            // and AttIcons must each hold at least as many entries as the rune has abilities.
            for (int i = 0; i < runeConf.ability.Count; i++) {
                PBAbilityType abType = runeConf.ability[i];
                int abValue = runeConf.qualityConf[currQuality].values[i];
                PBAttributeConf item = LittleEmpire2.App.Game.ConfigureMgr.GetAttributeConf(runeConf.ability[i]);
                string attributeText = string.Empty;
                attributeText += MultilanguageMgr.GetMutiText(item.nameId) + "+";
                attributeText += DataSysUser.IsAbilityTypePercentageShow(abType) ?
                (abValue / 100) + "%" : abValue.ToString();
                RuneAttDesc[i].text = attributeText;
                AttIcons[i].spriteName = item.icon;
                indexToSetNull++;
            }

            // Slots past the rune's abilities get empty text and the sprite name "null", so values
            // from a previously shown rune are cleared.
            for (int i = indexToSetNull; i < RuneAttDesc.Length; i++) {
                AttIcons[i].spriteName = "null";
                RuneAttDesc[i].text = string.Empty;
            }
        }

        if(null != SelectedHint) {
            SelectedHint.SetActive((dataSysRune.EquipedRune.Contains(gid)));
        }

        // The number of hero ids picks the star layout: 2 gives one star, 3 gives two and 5 gives
        // three. Any other count leaves the stars as the last refresh set them.
        RefreshRuneStar(runeConf.heroId.Count);

        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }


    /// <summary>
    /// Re-syncs the hint with the equipped list for the stored rune id without redrawing anything
    /// else.
    /// </summary>
    private void RefreshSelectedMask() {
        DataSysRune dataSysRune = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_RUNE) as DataSysRune;

        if(null != SelectedHint) {
            SelectedHint.SetActive(dataSysRune.EquipedRune.Contains(currentRuneId));
        }
    }

    private void RefreshRuneStar(int heroCount) {
        switch (heroCount) {
            case 2:
                starObject[0].SetActive(true);
                starObject[1].SetActive(false);
                starObject[2].SetActive(false);
                starObject[0].transform.localPosition = UnityEngine.Vector3.zero;
                break;
            case 3:
                starObject[0].SetActive(true);
                starObject[1].SetActive(true);
                starObject[2].SetActive(false);
                // Two stars sit 20 units either side of the centre. With three stars, the outer
                // two are 30 units out and the third is centred.
                starObject[0].transform.localPosition = 20f * UnityEngine.Vector3.left;
                starObject[1].transform.localPosition = 20f * UnityEngine.Vector3.right;
                break;
            case 5:
                starObject[0].SetActive(true);
                starObject[1].SetActive(true);
                starObject[2].SetActive(true);
                starObject[0].transform.localPosition = 30f * UnityEngine.Vector3.left;
                starObject[1].transform.localPosition = 30f * UnityEngine.Vector3.right;
                starObject[2].transform.localPosition = UnityEngine.Vector3.zero;
                break;
            default:
                break;
        }
    }

    private void OnClick() {
        if(null != SelectedHint) {
            DataSysRune dataSysRune = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_RUNE) as DataSysRune;
            DataSysUser dataSysUser = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            // Selecting a new rune is refused when no more can be equipped. An already equipped
            // rune can always be toggled off. A refused click returns before the message is sent.
            if (!dataSysRune.CanEquipedMoreRune() && !dataSysRune.EquipedRune.Contains(currentRuneId)) {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1406"));
                return;
            }

            SelectedHint.SetActive(!SelectedHint.activeSelf);
        }

        // The message is sent even when SelectedHint is null. The hint only mirrors the selection
        // locally.
        LittleEmpire2.App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUISendUpwardsMsg(this.gameObject, "ChooseRune", currentRuneId));
    }

    private void Awake() {
        var orign = GetComponent<XDataRuneChooseItem>();
        if (orign != null) {
            enabled = orign.enabled;
            AttIcons = orign.AttIcons;
            RuneAttDesc = orign.RuneAttDesc;
            RuneName = orign.RuneName;
            RuneIcon = orign.RuneIcon;
            RuneIconBack = orign.RuneIconBack;
            RuneIconBackTex = orign.RuneIconBackTex;
            SelectedHint = orign.SelectedHint;
            starParent = orign.starParent;
            star = orign.star;
        }
    }
}
