/*
 * Fills a confirm dialog from the gem config picked by GemInlayConfirmFrame.GemGid, showing its
 * icon, quality sprites, name, ability bonus, held count and level text.
 * GemInlayConfirmFrame.InlayState decides whether the Inlay button or the Back button is shown.
 * InlayGem maps the selected gid to the id of the user's matching gem entry, sends an inlay
 * request for the equipment shown in EquipInformationFrame at GemInlayConfirmFrame.Slot, and then
 * closes the frame. Awake first takes the widget references from an
 * XDataGemInlayConfirmFrameWrapper on the same object when one exists.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using view;

/// <summary>
/// Confirm dialog for setting one gem into the equipment slot chosen in GemInlayConfirmFrame.
/// </summary>
public class GemInlayConfirmFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// Widget references; Awake replaces all of them with the XData component's references when
    /// that component is present.
    /// </summary>
    public UISprite Icon;
    public UISprite BackTex;
    public UISprite BackGround;
    public UISprite AttIcon;
    public UILabel NumLabel;
    public UILabel Name;
    public UILabel Att;
    public UILabel LevelNeedDesc;
    public GameObject  InlayButton;
    public GameObject  BackButton;
	
    void InitUI()
    {
        // This reads static selection state from GemInlayConfirmFrame, so GemGid must be set
        // before InitUI runs.
        config.PBGemConf GemConfig = App.Game.ConfigureMgr.GetGemConf(GemInlayConfirmFrame.GemGid);
        Icon.spriteName = GemConfig.icon;
        // The same quality value picks both the back texture and the frame sprite.
        BackTex.spriteName = LittleEmpire2.GameLogic.UI.Utils.UIUtils.GetBackgroundNameByQuality(GemConfig.quality);
        BackGround.spriteName = LittleEmpire2.GameLogic.UI.Utils.UIUtils.GetSpriteNameByQuality(GemConfig.quality);
        Name.text = MultilanguageMgr.GetMutiText(GemConfig.nameId);

        config.PBAttributeConf att = App.Game.ConfigureMgr.GetAttributeConf(GemConfig.ability);
        AttIcon.spriteName = att.icon;

        // Percentage abilities are stored times 100, so a value of 250 shows as "+2.5%"; other
        // abilities show the raw number.
        Att.text = MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(GemConfig.ability).nameId) + "+" + (DataSysUser.IsAbilityTypePercentageShow(GemConfig.ability) ? (GemConfig.abilityValue/100.0f).ToString() + "%" : GemConfig.abilityValue.ToString());
        
        LittleEmpire2.GameLogic.DataSystem.DataSysUser xUser = (LittleEmpire2.GameLogic.DataSystem.DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        // FindIndex returns the first entry with this gid, so the count comes from that entry
        // alone.
        int index = xUser.ViewUser.gem.FindIndex(Gem => Gem.gid == GemConfig.gid);
        // A gid that the user does not hold shows a count of 0 instead of failing.
        if (index == -1)
        {
            NumLabel.text = "0";
        }
        else
        {
            NumLabel.text = xUser.ViewUser.gem[index].count.ToString();
        }
        
        // Only eCanInlay offers the Inlay button; every other state shows the required level and a
        // Back button instead.
        if (GemInlayConfirmFrame.InlayState == XDataGemInlayItem.EGemSoltCurState.eCanInlay)
        {
            LevelNeedDesc.text = MultilanguageMgr.GetMutiText("text_1046");
            InlayButton.SetActive(true);
            BackButton.SetActive(false);
        }
        else
        {
            // The level shown is equipLevel + 1, and it turns red only in the eLevelNotEnough
            // state.
            LevelNeedDesc.text = string.Format(MultilanguageMgr.GetMutiText("text_1043"),GemConfig.equipLevel + 1);
            InlayButton.SetActive(false);
            BackButton.SetActive(true);
            if(GemInlayConfirmFrame.InlayState == XDataGemInlayItem.EGemSoltCurState.eLevelNotEnough)
                LevelNeedDesc.color = Color.red;
        }
    }

    void CloseUI()
    {
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.GemInlayConfirmFrame,false);
    }

    void InlayGem()
    {
        DataSysUser xUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        int index = xUser.ViewUser.gem.FindIndex(Gem => Gem.gid == GemInlayConfirmFrame.GemGid);
        // Sends the request only if the user still holds the gem; either way the dialog closes.
        if (index != -1)
        {
            // The request carries the held gem entry's id, not its gid, together with the viewed
            // equipment's id and the chosen slot.
            LittleEmpire2.GameLogic.HttpMsgSender.HttpItemSender.SendGemInlayRequset(EquipInformationFrame.viewEquip.id, xUser.ViewUser.gem[index].id,GemInlayConfirmFrame.Slot);
        }
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.GemInlayConfirmFrame,false);
    }

    private void Awake()
    {
        XDataGemInlayConfirmFrameWrapper xData = GetComponent<XDataGemInlayConfirmFrameWrapper>();
        if (xData != null)
        {
            // Copying enabled makes this wrapper active or inactive to match the data component.
            enabled = xData.enabled;
            Icon = xData.Icon;
            BackTex = xData.BackTex;
            BackGround = xData.BackGround;
            AttIcon = xData.AttIcon;
            NumLabel = xData.NumLabel;
            Name = xData.Name;
            Att = xData.Att;
            LevelNeedDesc = xData.LevelNeedDesc;
            InlayButton = xData.InlayButton;
            BackButton = xData.BackButton;
        }
    }
}
