/*
 * Shows one gem with its icon, name, owned count and attribute text. A click either changes how
 * many of that gem are selected or shows its info tips, depending on ClickBehavior. SetData fills
 * the widgets from config and localized text, and RefreshSelectUI drives the selected tween and
 * indicator from SelectCount. Awake copies widgets from a sibling XDataGemListItem, adding an
 * ItemBackground and ItemFrame where missing.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;

public class GemListItem : UnityEngine.MonoBehaviour
{
	public UISprite IconSprite;
	public ItemBackground IconBg;
	public ItemFrame IconFrame;

    public UILabel NameLabel = null;
    public UILabel CountLabel = null;
    public UILabel SelectLabel = null;
    public UILabel AttrLabel = null;

    public GameObject SelectIndicatorObj = null;
	public UITweener SelectedTween = null;
	public XDataGemListItem.ItemClickBehavior ClickBehavior = XDataGemListItem.ItemClickBehavior.Select;
	

    GemListController.GemItemData gemData;
    public void SetData(GemListController.GemItemData gemData)
    {
        // The GemItemData object is kept by reference, so the count written in OnClick changes the
        // same object the caller's row list holds.
        this.gemData = gemData;
        config.PBGemConf gemConf = App.Game.ConfigureMgr.GetGemConf(gemData.Gem.gid);
        IconSprite.spriteName = gemConf.icon;
		GlobalType gemType=(GlobalType)gemData.Gem.gid;
		IconBg.SetItemType(gemType);
		IconFrame.SetItemType(gemType);
        NameLabel.text = MultilanguageMgr.GetMutiText(gemConf.nameId);
        CountLabel.text = gemData.Gem.count.ToString();
        // Without SelectLabel, both the selection display and selection clicks are skipped.
        if (SelectLabel != null)
        {
            SelectLabel.text = gemData.SelectCount.ToString();
            RefreshSelectUI();
        }
        config.PBAttributeConf extraAttrConf = App.Game.ConfigureMgr.GetAttributeConf(gemConf.ability);
        // Percentage abilities divide the stored value by 100, e.g. 250 shows as "2.5%"; other
        // abilities show the raw value.
        AttrLabel.text = string.Format(MultilanguageMgr.GetMutiText("gem_020000"), MultilanguageMgr.GetMutiText(extraAttrConf.nameId), DataSysUser.IsAbilityTypePercentageShow(gemConf.ability) ? (gemConf.abilityValue / 100f) + "%" : gemConf.abilityValue.ToString());
    }

    void OnClick()
    {
		if (ClickBehavior == XDataGemListItem.ItemClickBehavior.Select)
        {
            if (SelectLabel != null)
            {
                // increase item select count
                int newSelect = (gemData.SelectCount + 1) % (gemData.Gem.count + 1);

                // The active GemSelectFrameWrapper decides whether the new count is accepted. On
                // refusal the count stays unchanged and a toast is shown.
                if (GemSelectFrameWrapper.ActiveInstance.TryUpdateItem((GlobalType)gemData.Gem.gid, newSelect))
                {
                    gemData.SelectCount = newSelect;
                    SelectLabel.text = gemData.SelectCount.ToString();
                    RefreshSelectUI();
                }
                else
                {
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_818"), 0);
                }
            }
        }
		else if (ClickBehavior == XDataGemListItem.ItemClickBehavior.ShowInfoPanel)
		{
			UIUtils.OnIconClickShowTips(gemData.Gem.gid);

		}
    }

    void RefreshSelectUI()
    {
        if (gemData.SelectCount > 0)
        {
            // The tween starts only on the change into the selected state, so further increments
            // do not restart it.
            if (!SelectedTween.enabled)
            {
                SelectedTween.enabled = true;
                SelectedTween.PlayForward();
            }
            SelectIndicatorObj.SetActive(true);
        }
        else
        {
            if (SelectedTween.enabled)
            {
                // Deselecting rewinds the tween and forces the transform's rotation back to
                // identity.
                SelectedTween.ResetToBeginning();
                SelectedTween.transform.localRotation = Quaternion.identity;
                SelectedTween.enabled = false;
            }
            SelectIndicatorObj.SetActive(false);
        }
    }

    #region implement interface   当快速方式时初始化行为

    void Awake()
    {
        XDataGemListItem xdata = GetComponent<XDataGemListItem>();

        if (null != xdata)
        {
            this.enabled = xdata.enabled;
		
            this.IconSprite = xdata.IconSprite;
            if (null != xdata.IconBg)
            {	
                    this.IconBg = xdata.IconBg.gameObject.GetComponent<ItemBackground>();
                    if(this.IconBg == null)
                        this.IconBg = xdata.IconBg.gameObject.AddComponent<ItemBackground>();
            }
            if (null != xdata.IconFrame)
            {	
                    this.IconFrame = xdata.IconFrame.gameObject.GetComponent<ItemFrame>();
                    if(this.IconFrame == null)
                        this.IconFrame = xdata.IconFrame.gameObject.AddComponent<ItemFrame>();
            }
            this.NameLabel = xdata.NameLabel;
            this.CountLabel = xdata.CountLabel;
            this.SelectLabel = xdata.SelectLabel;
            this.AttrLabel = xdata.AttrLabel;
            this.SelectIndicatorObj = xdata.SelectIndicatorObj;
            this.SelectedTween = xdata.SelectedTween;
            this.ClickBehavior = xdata.ClickBehavior;
        }
    }
    #endregion
}
