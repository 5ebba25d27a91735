/*
 * Fills an item detail popup for one reward. Icon, frame, name and description come from a shared
 * utility, and the count label depends on the reward's type. For most kinds the label shows how
 * many the player holds, looked up in the item data system or in a list on the user's view data.
 * Glyphs show their name instead, and heroes their level. RefreshHeroUpgrade and RefreshHeroStar
 * set hero frame and star sprites separately and skip any sprite that is not assigned. Awake
 * copies every reference from an XDataItemInteractionUIWrapper on the same object.
 */
using UnityEngine;
using App = LittleEmpire2.App;
using MultilanguageMgr = LittleEmpire2.MultilanguageMgr;
using DataSystem = LittleEmpire2.GameLogic.DataSystem;
using UICommon = LittleEmpire2.GameLogic.UI.UICommon;
using MessageBoxFrame = LittleEmpire2.GameLogic.UI.MessageBoxFrame;
using UtilsHelp = LittleEmpire2.GameLogic.UI.Utils.UIUtils;

public class ItemInteractionUIWrapper : MonoBehaviour 
{

	public UILabel LabelName;
	public UILabel LabelDescription;
	public UILabel LabelNum;
	public UISprite SpriteIcon;
	public UISprite SpriteIconFrame;
	public UISprite SpriteIconFrameBg;
	public UISprite IconDecoration;
	public UISprite HeroStar;

    public UISprite GlyphSpeBoard;
    public UISprite GlyphSpeIcon;

    public UIAtlas SkillAtlas;
	public GameObject ArtifactOutLine;
	public GameObject ArtifactFragment;
	public GameObject SoulFragment;

	public GameObject UIButtonClose;

	/// <summary>
	/// The type branches are tested in order, and only the first matching one sets the count label.
	/// The type id is cast to GlobalType only to classify it; lookups still use reward.type as the
	/// gid.
	/// </summary>
	public void InitUI(view.PBViewReward reward) 
	{
        SpriteIcon.spriteName = "test";

        var userData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER) as DataSystem.DataSysUser;
        var itemData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_ITEM) as DataSystem.DataSysItem;

        UtilsHelp.SetIconFrame(reward, SpriteIconFrame, SpriteIconFrameBg, SpriteIcon, LabelName, null,
            LabelDescription, ArtifactOutLine, ArtifactFragment, SoulFragment);

        if (GlobalTypeExtension.IsItem(((GlobalType)reward.type)))
            LabelNum.text = string.Format(MultilanguageMgr.GetMutiText("text_524"), itemData.GetItemCount(reward.type));
        else if (GlobalTypeExtension.IsArtifactFragment(((GlobalType)reward.type)))
        {
            // An entry missing from the player's list counts as zero held, so an unowned kind
            // shows 0.
            var viewItem = userData.ViewUser.heroArtFragments.Find(i => i.gid == reward.type);
            LabelNum.text = string.Format(MultilanguageMgr.GetMutiText("text_524"), (viewItem == null ? 0 : viewItem.count));
        }
        else if (GlobalTypeExtension.IsArtifact((GlobalType)reward.type))
        {
            var viewItem = userData.ViewUser.artifacts.Find(i => i.gid == reward.type);
            LabelNum.text = string.Format(MultilanguageMgr.GetMutiText("text_524"), (viewItem == null ? 0 : viewItem.count));
        }
        else if (GlobalTypeExtension.IsScroll(((GlobalType)reward.type)))
        {
            var viewItem = userData.ViewUser.scrolls.Find(i => i.gid == reward.type);
            LabelNum.text = string.Format(MultilanguageMgr.GetMutiText("text_524"), (viewItem == null ? 0 : viewItem.count));
        }
        else if (GlobalTypeExtension.IsGem(((GlobalType)reward.type)))
        {
            var viewItem = userData.ViewUser.gem.Find(i => i.gid == reward.type);
            LabelNum.text = string.Format(MultilanguageMgr.GetMutiText("text_524"), (viewItem == null ? 0 : viewItem.count));
        }
        else if (GlobalTypeExtension.IsGemFragment(((GlobalType)reward.type)))
        {
            var viewItem = userData.ViewUser.gemFragment.Find(i => i.gid == reward.type);
            LabelNum.text = string.Format(MultilanguageMgr.GetMutiText("text_524"), (viewItem == null ? 0 : viewItem.count));
        }
        else if (GlobalTypeExtension.IsGlyph(((GlobalType)reward.type)))
        {
            // Glyphs redraw the icon with their special board and icon sprites, and put the
            // glyph's localized name where the count would be.
            var glyphConf = App.Game.ConfigureMgr.GetGlyphConf(reward.type);
            UtilsHelp.SetGlyphIconInfo(glyphConf, SpriteIcon, GlyphSpeBoard, GlyphSpeIcon);
            LabelNum.text = MultilanguageMgr.GetMutiText(glyphConf.nameId);
        }
        else if (GlobalTypeExtension.IsGlyphFragment(((GlobalType)reward.type)))
        {
            // A glyph fragment draws the icon of the glyph named by its glyphId, clears the count
            // and turns on the fragment marker.
            var fragmentConf = App.Game.ConfigureMgr.GetGlyphFragmentConf(reward.type);
            var glyphConf = App.Game.ConfigureMgr.GetGlyphConf(fragmentConf.glyphId);
            UtilsHelp.SetGlyphIconInfo(glyphConf, SpriteIcon, GlyphSpeBoard, GlyphSpeIcon);
            LabelNum.text = string.Empty;
            ArtifactFragment.SetActive(true);
        }
        else if (GlobalTypeExtension.IsHeroSoul(((GlobalType)reward.type)))
        {
            var viewItem = userData.ViewUser.soulFragments.Find(i => i.gid == reward.type);
            LabelNum.text = string.Format(MultilanguageMgr.GetMutiText("text_524"), (viewItem == null ? 0 : viewItem.count));
        }
        else if (GlobalTypeExtension.IsHero(((GlobalType)reward.type)))
        {
            // The displayed level is one above the stored value, so level 1 shows "Lv.2". A level
            // of zero leaves the label empty.
            if (reward.level > 0)
            {
                LabelNum.gameObject.SetActive(true);
                LabelNum.text = "Lv." + (reward.level + 1);
            }
            else
            {
                LabelNum.text = string.Empty;
            }
        }
        else
        {
            LabelNum.text = string.Empty;
        }

        // Checked after the chain, so buff icons switch to the skill atlas whichever branch ran.
        if (GlobalTypeExtension.IsCursadeBuff(((GlobalType)reward.type)))
        {
            SpriteIcon.atlas = SkillAtlas;
        }

        // The power and stamina purchase gids hide the count label. Every other reward shows it,
        // which overrides any earlier activation or hiding.
        if (reward.type == LittleEmpire2.GameLogic.UI.UICommon.BuyPowerValueGid
            || reward.type == UICommon.BuyStaminValueGid)
        {
            LabelNum.gameObject.SetActive(false);
        }
        else
        {
            LabelNum.gameObject.SetActive(true);
        }

		// force texture refresh
		SpriteIcon.enabled = false;
		SpriteIcon.enabled = true;
		
		// Marks the panel to rebuild now. SetPanelDirty marks it again 0.1 seconds later, after
		// also toggling the icon's GameObject.
		GetComponent<UIPanel>().SetDirty();

		// Invoke finds the method by its string name, so renaming SetPanelDirty stops the delayed
		// refresh without a compile error.
		Invoke("SetPanelDirty", 0.1f);
	}
	
	/// <summary>
	/// The hero grade selects the frame, background and decoration sprites. The decoration is made
	/// visible whenever it is assigned.
	/// </summary>
	public void RefreshHeroUpgrade(int upgrade)
	{
		if(null != SpriteIconFrame)
		{
			SpriteIconFrame.spriteName = LittleEmpire2.GameLogic.UI.Utils.UIUtils.GetSpriteFrameNameByHeroGrade(upgrade);
		}
		if(null != SpriteIconFrameBg)
		{
			SpriteIconFrameBg.spriteName = LittleEmpire2.GameLogic.UI.Utils.UIUtils.GetSpriteBackgroundNameByHeroGrade(upgrade);
		}
		if(null != IconDecoration)
		{
			IconDecoration.gameObject.SetActive(true);
			IconDecoration.spriteName = LittleEmpire2.GameLogic.UI.Utils.UIUtils.GetFrameDecorationByHeroGrade(upgrade);
		}
	}
	
	/// <summary>
	/// The star count selects the star sprite, which is shown only when HeroStar is assigned.
	/// </summary>
	public void RefreshHeroStar(int star)
	{
		if(null != HeroStar)
		{
			HeroStar.gameObject.SetActive(true);
			HeroStar.spriteName = LittleEmpire2.GameLogic.UI.Utils.UIUtils.GetStarSpriteByHeroStar(star);
		}
	}

	/// <summary>
	/// Deactivating and reactivating the icon object makes it register with the panel again before
	/// the panel is marked dirty.
	/// </summary>
	private void SetPanelDirty() {
		SpriteIcon.gameObject.SetActive(false);
		SpriteIcon.gameObject.SetActive(true);
		GetComponent<UIPanel>().SetDirty();
	}


	/// <summary>
	///   Use this for initialization
	/// </summary>
	void Start() {

	}


	/// <summary>
	///   Update is called once per frame
	/// </summary>
	void Update() {
	}


	/// <summary>
	/// Every wrapper field is overwritten from the XData component, so inspector values apply only
	/// when that component is absent.
	/// </summary>
	void Awake() 
	{
		XDataItemInteractionUIWrapper TmpBaseType = GetComponent<XDataItemInteractionUIWrapper>();
		if(TmpBaseType != null)
		{
			enabled = TmpBaseType.enabled;
			LabelName = TmpBaseType.LabelName;
			LabelDescription = TmpBaseType.LabelDescription;
			LabelNum = TmpBaseType.LabelNum;
			SpriteIcon = TmpBaseType.SpriteIcon;
			SpriteIconFrame = TmpBaseType.SpriteIconFrame;
			SpriteIconFrameBg = TmpBaseType.SpriteIconFrameBg;
			SkillAtlas = TmpBaseType.SkillAtlas;
			ArtifactOutLine = TmpBaseType.ArtifactOutLine;
			ArtifactFragment = TmpBaseType.ArtifactFragment;
			SoulFragment = TmpBaseType.SoulFragment;
		    GlyphSpeBoard = TmpBaseType.GlyphSpeBoard;
		    GlyphSpeIcon = TmpBaseType.GlyphSpeIcon;
			UIButtonClose = TmpBaseType.UIButtonClose;
			IconDecoration = TmpBaseType.IconDecoration;
			HeroStar = TmpBaseType.HeroStar;
		}
	}
}
