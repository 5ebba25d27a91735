/*
 * Displays one reward icon for any game id and handles taps and mastery-item counting.
 * InitVipRewardInfo classifies the id through DataSysUser checks, then fills the atlas, sprite,
 * name, quality backgrounds, count label and badges, and resets both counters. While the hero
 * information frame is active, god-fragment items act as a counter: OnClick hands one to the hero
 * frame wrapper and flies a shrinking clone toward a fixed point, and SubMasterItem takes one
 * back. Other taps open soul, artifact or tip views. Widget references come from an
 * XDataVipRewardItem, copied once by CopyField.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.UI.LogicFrame;

public class VipRewardItem : MonoBehaviour
{
    /// <summary>
    /// Atlas per id kind: HeadAtlas serves warriors, heroes, souls and glyphs; RalrorexAtlas serves
    /// items, currencies and unmatched ids; IconAtlas serves gems and equipment with their
    /// fragments; ArtifactAtlas serves artifacts, scrolls and artifact fragments.
    /// </summary>
    public UIAtlas HeadAtlas;
    public UIAtlas RalrorexAtlas;
    public UIAtlas IconAtlas;
    public UIAtlas ArtifactAtlas;
    public UILabel NumberLabel;
    public UISprite Icon;
    public UISprite IconBackGoundTex;
    public UISprite IconBackGound;
    public UILabel Name;
    /// <summary>
    /// Badge objects: Soul marks soul ids, and Fragment marks gem, equipment and artifact
    /// fragments. ArtView marks artifacts, scrolls and artifact fragments, and SumMasterItem shows
    /// while god fragments are handed to the hero frame.
    /// </summary>
    public GameObject Soul;
    public GameObject Fragment;
    public GameObject ArtView;
    public GameObject SumMasterItem;

    /// <summary>
    /// ItemCount is the count given to InitVipRewardInfo, and TempItemCount is how many remain
    /// here. NumberLabel shows ItemCount - TempItemCount as used over total.
    /// </summary>
    private int ItemId;
    private int ItemLevel;
    private int ItemCount;
    private int TempItemCount;
    /// <summary>
    /// Makes CopyField run its copy at most once, whether Awake or InitVipRewardInfo calls it
    /// first.
    /// </summary>
    private bool hasAssignField = false;
    private float time;


    /// <summary>
    /// Created on first use and destroyed when a move finishes, so the next move makes a fresh
    /// copy.
    /// </summary>
    private GameObject CloneGameObj;
    /// <summary>
    /// Two points for iTween.PointOnPath: this item's local position, then the fixed local point
    /// (170, 60, 0).
    /// </summary>
    private Vector3[] path = new Vector3[2];

	// Use this for initialization
	void Start () 
    {	
	}

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Takes one god fragment back from the hero frame. It acts only while HeroInformationFrame is
    /// active, the id is an ITEM_TYPE_GODFRAGMENT item and some are handed out. With ItemCount 5
    /// and TempItemCount 3, a successful call makes it 4 and changes the label from 2/5 to 1/5;
    /// reaching 5 hides SumMasterItem.
    /// </summary>
    public void SubMasterItem()
    {
        if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.HeroInformationFrame))
        {
            if (DataSysUser.IsItem(ItemId))
            {
                config.PBItemConf conf = App.Game.ConfigureMgr.GetItemConf(ItemId);
                if (conf.type == (int)config.PBItemType.ITEM_TYPE_GODFRAGMENT && TempItemCount < ItemCount)
                {
                    bool res = HeroInformationFrame.Instance.Root.GetComponent<HeroInformationFrameWapper>().SubMasterItem(ItemId);
                    if (res)
                    {
                        ++TempItemCount;
                        NumberLabel.text = (ItemCount - TempItemCount).ToString() + "/" + ItemCount.ToString();
                        if (TempItemCount == ItemCount)
                        {
                            SumMasterItem.SetActive(false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Flies a shrinking copy of this item to (170, 60, 0) over time seconds. This item's collider
    /// stays off until OnMoveFinished, so taps cannot start overlapping moves.
    /// </summary>
    public void MoveToCenter(float time)
    {
        this.time = time;
        path[0] = this.transform.localPosition;
        path[1] = new Vector3(170, 60, 0);

        if (null == CloneGameObj)
        {
            // Instantiate copies this component too. Sharing the parent and resetting the scale to
            // one puts the clone in the same local space as the path, and disabling its
            // BoxCollider keeps it from taking taps.
            CloneGameObj = GameObject.Instantiate(this.gameObject);
            CloneGameObj.transform.parent = this.transform.parent;
            CloneGameObj.transform.localScale = Vector3.one;
            CloneGameObj.GetComponent<BoxCollider>().enabled= false;
        }

        CloneGameObj.transform.localPosition = this.transform.localPosition;
        CloneGameObj.SetActive(true);

        GetComponent<Collider>().enabled = false;
        // iTween drives a value from 0 to 1, calling MoveUpdate each frame and OnMoveFinished at
        // the end. It finds both methods by name on this GameObject, so renaming them stops the
        // animation.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", 1, "time", time, "onupdate", "MoveUpdate", "oncomplete", "OnMoveFinished"));
    }

    /// <summary>
    /// At percent 0.5 the clone is halfway along the path at half scale; at 1 it reaches the end
    /// point with zero scale.
    /// </summary>
    private void MoveUpdate(float percent)
    {
        CloneGameObj.transform.localPosition = iTween.PointOnPath(path, percent);
        CloneGameObj.transform.localScale = new Vector3(1-percent,1-percent,1-percent);
    }
    private void OnMoveFinished()
    {
        // Destroying the clone makes the next MoveToCenter create a new one, and re-enabling the
        // collider accepts taps again.
        GameObject.DestroyImmediate(CloneGameObj);
        GetComponent<Collider>().enabled = true;
    }

    /// <summary>
    /// Routing depends on whether HeroInformationFrame is active. Inside it, souls open the
    /// adventure list, artifacts open synthesis, god-fragment items go to the hero frame, and
    /// anything else shows tips. Outside it, every id shows tips.
    /// </summary>
    void OnClick()
    {
        if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.HeroInformationFrame))
        {
            if (DataSysUser.IsSoul(ItemId))
            {
                config.PBSoulFragmentConf Conf = App.Game.ConfigureMgr.GetSoulConf(ItemId);
                ArtifactAdventureListFrame ArtifactFrame = (ArtifactAdventureListFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ArtifactAdventureListFrame);
                // The soul config is handed to the frame before it is activated.
                ArtifactFrame.SetSoulConfig(Conf);
                App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactAdventureListFrame);
            }
            else if (DataSysUser.IsArtifact(ItemId))
            {
                // The id reaches the synthesis frame through this static field, set before
                // activation.
                ArtifactSynthesisFrameWrapper.currentCombineGid = ItemId;
                App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactSynthesisFrame);
            }
            else
            {
                if (DataSysUser.IsItem(ItemId))
                {
                    config.PBItemConf conf = App.Game.ConfigureMgr.GetItemConf(ItemId);
                    if (conf.type == (int)config.PBItemType.ITEM_TYPE_GODFRAGMENT)
                    {
                        // Nothing happens when none remain here. The return below also keeps god
                        // fragments from falling through to the tips.
                        if (TempItemCount > 0)
                        {
                            // A toast refuses the tap when the wrapper's TempMasteryLv already
                            // exceeds the hero's level.
                            if (HeroInformationFrame.Instance.Root.GetComponent<HeroInformationFrameWapper>().TempMasteryLv > HeroInformationFrame.Hero.level)
                            {
                                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1379"), 0);
                                return;
                            }
                            bool res = HeroInformationFrame.Instance.Root.GetComponent<HeroInformationFrameWapper>().AddMasterItem(ItemId);
                            if (res)
                            {
                                // With 5 held and none used, a successful add makes TempItemCount
                                // 4 and the label 1/5, shows SumMasterItem and starts the 0.4 s
                                // fly-out.
                                --TempItemCount;
                                NumberLabel.text = (ItemCount - TempItemCount).ToString() + "/" + ItemCount.ToString();
                                SumMasterItem.SetActive(true);

                                MoveToCenter(0.4f);
                            }
                        }
                        return;
                    }
                }
                if (DataSysUser.IsHero(ItemId) && App.Game.GUIFrameMgr.IsActive((int)GameFrameID.HeroInformationFrame))
                {
                    // Heroes reach their soul fragment config through the warrior's sfId so the
                    // tips get its bornStar; other ids pass 0.
                    config.PBWarriorItemConf warrior = App.Game.ConfigureMgr.GetWarriorConf(ItemId);
                    config.PBSoulFragmentConf soul = App.Game.ConfigureMgr.GetSoulConf(warrior.sfId);
                    UIUtils.OnIconClickShowTips(ItemId, ItemLevel, false, 0, soul.bornStar);
                }
                else
                {
                    UIUtils.OnIconClickShowTips(ItemId, ItemLevel, false, 0, 0);
                }
            }
        }
        else
        {
            // Here HeroInformationFrame is inactive, so heroes get bornStar only while
            // HeroListFrame is active.
            if ((DataSysUser.IsHero(ItemId)) && (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.HeroInformationFrame) || App.Game.GUIFrameMgr.IsActive((int)GameFrameID.HeroListFrame)))
            {
                config.PBWarriorItemConf warrior = App.Game.ConfigureMgr.GetWarriorConf(ItemId);
                config.PBSoulFragmentConf soul = App.Game.ConfigureMgr.GetSoulConf(warrior.sfId);

                UIUtils.OnIconClickShowTips(ItemId, ItemLevel, false, 0, soul.bornStar);
            }
            else
            {
                UIUtils.OnIconClickShowTips(ItemId, ItemLevel, false, 0, 0);
            }
        }
    }

	/// <summary>
	/// Binds the item to a game id. Quality defaults to 1, and isShow is true on every branch, so
	/// present backgrounds are always enabled. The local Name shadows the Name field, which is
	/// reached through this.Name at the end.
	/// </summary>
	public void InitVipRewardInfo(int Gid, int Count, int Level, string Pro = "")
	{
        ItemId = Gid;
        ItemLevel = Level;
        bool isShow = true;
        int Quality = 1;
        string Name = string.Empty;
        // A null Soul is taken to mean the fields are not copied yet, so a call that arrives
        // before Awake copies them here.
        if (null == Soul)
        {
            CopyField();
        }
        // Every badge is hidden first, so a rebound item drops the badges of its earlier id; the
        // matching branch turns its own badges back on.
        if (null != Soul)
        {
            Soul.SetActive(false);
        }
        if (null != Fragment)
        {
            Fragment.SetActive(false);
        }
        if (null != ArtView)
        {
            ArtView.SetActive(false);
        }
        if (null != SumMasterItem)
        {
            SumMasterItem.SetActive(false);
        }
        // Checks run in order and the first match wins.
        if(DataSysUser.IsWarrior(Gid))
        {
            config.PBWarriorItemConf item = App.Game.ConfigureMgr.GetWarriorConf(Gid);
            if (item != null)
            {
                this.Icon.spriteName = item.icon;
                if (item != null)
                {
                    this.Icon.atlas = HeadAtlas;
                    Quality = item.quality;
                    Name = MultilanguageMgr.GetMutiText(item.nameId);
                }
            }
        }
        else if(DataSysUser.IsItem(Gid))
        {
            config.PBItemConf item = App.Game.ConfigureMgr.GetItemConf(Gid);
            if (item != null)
            {
                this.Icon.atlas = RalrorexAtlas;
                this.Icon.spriteName = item.icon;
                Name = MultilanguageMgr.GetMutiText(item.nameId);
                Quality = item.quality;
            }
        }
        else if(DataSysUser.IsGem(Gid))
        {
            config.PBGemConf item = App.Game.ConfigureMgr.GetGemConf(Gid);
            if (item != null)
            {
                this.Icon.atlas = IconAtlas;
                this.Icon.spriteName = item.icon;
                Quality = item.quality;
                Name = MultilanguageMgr.GetMutiText(item.nameId);
            }
        }
        else if (DataSysUser.IsGemFrag(Gid))
        {
            config.PBGemFragmentConf item = App.Game.ConfigureMgr.GetGemFragmentConf(Gid);
            // Gem fragments draw the icon and quality of the gem named by gemGid but keep their
            // own name.
            config.PBGemConf gemConf = App.Game.ConfigureMgr.GetGemConf(item.gemGid);
            if (item != null)
            {
                this.Icon.atlas = IconAtlas;
                this.Icon.spriteName = gemConf.icon;
                Name = MultilanguageMgr.GetMutiText(item.nameId);
                Quality = gemConf.quality;
            }
            Fragment.SetActive(true);
        }
        else if (DataSysUser.IsEquip(Gid))
        {
            config.PBEquipConf item = App.Game.ConfigureMgr.GetEquipConf(Gid);
            if (item != null)
            {
                this.Icon.atlas = IconAtlas;
                this.Icon.spriteName = item.icon;
                Quality = item.quality;
                Name = MultilanguageMgr.GetMutiText(item.nameId);
            }
        }
        else if (DataSysUser.IsSoul(Gid))
        {
            config.PBSoulFragmentConf item = App.Game.ConfigureMgr.GetSoulConf(Gid);
            if (item != null)
            {
                this.Icon.atlas = HeadAtlas;
                this.Icon.spriteName = item.icon;
                Quality = item.quality;
                Name = MultilanguageMgr.GetMutiText(item.nameId);
                Soul.SetActive(true);
            }
        }
        else if (DataSysUser.IsArtifact(Gid))
        {
            config.PBArtifactConf item = App.Game.ConfigureMgr.GetArtifactConf(Gid);
            if (item != null)
            {
                this.Icon.atlas = ArtifactAtlas;
                this.Icon.spriteName = item.icon;
                Quality = item.quality;
                Name = MultilanguageMgr.GetMutiText(item.nameId);
                ArtView.SetActive(true);
            }
        }
        else if (DataSysUser.IsScorll(Gid))
        {
            config.PBScrollConf item = App.Game.ConfigureMgr.GetScrollConf(Gid);
            if (item != null)
            {
                this.Icon.atlas = ArtifactAtlas;
                this.Icon.spriteName = item.icon;
                Quality = item.quality;
                Name = MultilanguageMgr.GetMutiText(item.nameId);
                ArtView.SetActive(true);
            }
        }
        else if (DataSysUser.IsHero(Gid))
        {
            config.PBWarriorItemConf item = App.Game.ConfigureMgr.GetWarriorConf(Gid);
            if (item != null)
            {
                this.Icon.atlas = HeadAtlas;
                this.Icon.spriteName = item.icon;
                // Hero ids always use quality 1, whatever their config says.
                Quality = 1;
                Name = MultilanguageMgr.GetMutiText(item.nameId);
            }
        }
        else if (DataSysUser.IsGlyph(Gid))
        {
            // The glyph and glyph fragment branches leave Name empty, so the name label is
            // cleared.
            config.PBGlyphConf item = App.Game.ConfigureMgr.GetGlyphConf(Gid);
            if (item != null)
            {
                this.Icon.atlas = HeadAtlas;
                this.Icon.spriteName = item.icon;
                Quality = item.quality;
            }
        }
        else if (DataSysUser.IsGlyphFrag(Gid))
        {
            config.PBGlyphPieceConf item = App.Game.ConfigureMgr.GetGlyphFragmentConf(Gid);
            config.PBGlyphConf glyphConf = App.Game.ConfigureMgr.GetGlyphConf(item.glyphId);
            if (item != null)
            {
                this.Icon.atlas = HeadAtlas;
                this.Icon.spriteName = glyphConf.icon;
                Quality = glyphConf.quality;
            }
        }
        else if (DataSysUser.IsArtifactFragment(Gid))
        {
            config.PBArtifactFragmentConf item = App.Game.ConfigureMgr.GetArtifactFragmentConf(Gid);
            // Quality comes from what the fragment synthesizes, either a scroll or an artifact.
            // cutId then adjusts the icon after the sprite is set.
            int qual = 0;
            if (DataSysUser.IsScorll(item.synthesisArtifactGid))
            {
                config.PBScrollConf temp = App.Game.ConfigureMgr.GetScrollConf(item.synthesisArtifactGid);
                qual = temp.quality;
            }
            else
            {
                config.PBArtifactConf temp = App.Game.ConfigureMgr.GetArtifactConf(item.synthesisArtifactGid);
                qual = temp.quality;
            }

            if (item != null)
            {
                this.Icon.atlas = ArtifactAtlas;
                this.Icon.spriteName = item.icon;
                Quality = qual;
                Name = MultilanguageMgr.GetMutiText(item.nameId);
                Fragment.SetActive(true);
                UIUtils.ChangeArtifactIconByIndex(ref this.Icon, item.cutId);
                ArtView.SetActive(true);
            }
        }
        else if (((GlobalType)Gid).IsEquipFragment())
        {
            // Equipment fragments use the icon and quality of the equipment named by equipGid.
            config.PBEquipFragmentConf item = App.Game.ConfigureMgr.GetEquipFragmentConf(Gid);
            config.PBEquipConf equipConfig = App.Game.ConfigureMgr.GetEquipConf(item.equipGid);
            this.Icon.atlas = IconAtlas;
            this.Icon.spriteName = equipConfig.icon;
            Name = MultilanguageMgr.GetMutiText(item.nameId);
            Quality = equipConfig.quality;
            Fragment.SetActive(true);
        }
        else if (Gid == (int)GlobalType.Gold)
        {
            // Fixed currencies use RalrorexAtlas sprites with fixed qualities: gold gets 2 and the
            // others get 4.
            this.Icon.atlas = RalrorexAtlas;
            this.Icon.spriteName = "icon_gold";
            isShow = true;
            Quality = 2;
        }
		else if (Gid == (int)GlobalType.PlayerXP)
        {
            this.Icon.atlas = RalrorexAtlas;
            this.Icon.spriteName = "icon_fatigue";
            isShow = true;
			Quality = 4;
        }
		else if (Gid == (int)GlobalType.Mojo || Gid == (int)GlobalType.BindMojo)
        {
            this.Icon.atlas = RalrorexAtlas;
			this.Icon.spriteName = "icon_mojo";
            isShow = true;
			Quality = 4;
        }
		else if (Gid == (int)GlobalType.ArenaScore)
        {
            this.Icon.atlas = RalrorexAtlas;
            this.Icon.spriteName = "icon_rank9";
            isShow = true;
			Quality = 4;
        }
		else if(Gid == 98000011)
		{
			this.Icon.atlas = RalrorexAtlas;
			this.Icon.spriteName = "icon_rank11";
			isShow = true;
			Quality = 4;
		}
		else if(Gid == (int)GlobalType.GemDust)
		{
			this.Icon.atlas = RalrorexAtlas;
			this.Icon.spriteName = "icon_rank12";
			isShow = true;
			Quality = 4;
		}
        else
        {
            // An unmatched id gets the icon_technology2 sprite, quality 1 and an empty name, and
            // its id is logged.
            this.Icon.atlas = RalrorexAtlas;
            this.Icon.spriteName = "icon_technology2";
            UnityEngine.Debug.Log(Gid);
        }
        if (null != IconBackGound)
        {
            // Both backgrounds derive from the same quality, so mojo, at quality 4, gets the
            // quality-4 frame and texture.
            IconBackGound.spriteName = UIUtils.GetSpriteNameByQuality(Quality);
            IconBackGound.enabled = isShow;
        }
        if (null != IconBackGoundTex)
        {
            IconBackGoundTex.spriteName = UIUtils.GetBackgroundNameByQuality(Quality);
            IconBackGoundTex.enabled = isShow;
        }
        if (this.Name != null)
        {
            this.Name.text = Name;
        }
		// A negative Count blanks the label but is still stored in both counters.
		if(Count < 0) 
		{
			NumberLabel.text = string.Empty;
		}
		else
		{
			NumberLabel.text = Count.ToString();
		}
        // Both counters reset to Count, so the used/total display starts at 0 used after every
        // bind.
        this.ItemCount = Count;
        this.TempItemCount = Count;
        // Pro replaces the label text but leaves the counters unchanged.
        if (!string.IsNullOrEmpty(Pro))
        {
            NumberLabel.text = Pro;
        }
		if (null != IconBackGound)
		{
			IconBackGound.MarkAsChanged();
		}
	}

    void Awake()
    {
        // Copies the XData fields at startup unless InitVipRewardInfo already did.
        CopyField();
    }

    /// <summary>
    /// hasAssignField is set even when no XDataVipRewardItem is attached, so the lookup happens
    /// once and later calls return at once.
    /// </summary>
    private void CopyField()
    {
        if (true == this.hasAssignField)
        {
            return;
        }
        XDataVipRewardItem data = GetComponent<XDataVipRewardItem>();
        if (data != null)
        {
            this.enabled = data.enabled;
            this.HeadAtlas = data.HeadAtlas;
            this.RalrorexAtlas = data.RalrorexAtlas;
            this.IconAtlas = data.IconAtlas;
            this.ArtifactAtlas = data.ArtifactAtlas;
            this.NumberLabel = data.NumberLabel;
            this.Icon = data.Icon;
            this.IconBackGoundTex = data.IconBackGoundTex;
            this.IconBackGound = data.IconBackGound;
            this.Name = data.Name;
            this.Soul = data.Soul;
            this.Fragment = data.Fragment;
            this.ArtView = data.ArtView;
            this.SumMasterItem = data.SumMasterItem;
        }
        this.hasAssignField = true;
    }
}
