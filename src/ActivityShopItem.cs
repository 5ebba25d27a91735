/*
 * Shows one limited-purchase offer of an activity shop and handles buying it. InitActivityShopItem
 * reads the rule config: the first reward in its package is the displayed item and value4 is the
 * mojo price. The remaining purchase count comes from the user's activity entries, or else from
 * value1 or value2 depending on the activity type. OnBuy checks that count and the user's mojo,
 * then asks for confirmation, and SureToBuy sends the purchase request. GetDesc builds the item's
 * description by asking DataSysUser which kind of id it is.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;

public class ActivityShopItem : MonoBehaviour {
    public GameObject ClickIcon;
	public UILabel Desc;
	public ShopItemInfo Info;
	public UILabel LeftBuyTimes;
	public UILabel labelItemCost;	
	public GameObject nameLabel;	
	public GameObject textureUI;	
	public UISprite BackIcon;
	public UISprite FrmIcon;
	public UILabel LabelItemCount;
	private userconfigs.PBActivityRuleConf RConf;
	private view.PBViewUserActivity Activity;
	private int LeftTimes;

	public ActivityShopItem()
	{
	}

	void OnIconClick(GameObject go)
	{

	}

	public void InitActivityShopItem(userconfigs.PBActivityRuleConf RConf,view.PBViewUserActivity Activity,int Type)
	{
		this.RConf = RConf;
		this.Activity = Activity;
		// Only the first reward of the package is shown, so the rule must carry at least one
		// reward.
		int Gid = RConf.packageMessage.rewards[0].type;
		// value4 is parsed and printed back, so 050 displays as 50, and a non-numeric value throws
		// a FormatException here.
		labelItemCost.text = int.Parse(RConf.value4).ToString();
		LeftBuyTimes.text = "0";
		bool found = false;
		if(Activity != null && Activity.data != null && Activity.data.entry != null && Activity.data.entry.Count > 0 && Activity.data.entry[0] != null)
		{
			for(int i = 0;i < Activity.data.entry.Count; i++)
			{
                // Each entry whose key equals the rule id as text overwrites LeftTimes, so the
                // last match wins.
                if (Activity.data.entry[i].key ==  RConf.id.ToString())
                {
                    LeftTimes = Activity.data.entry[i].valueIntArray[0];
                    found = true;
					LeftBuyTimes.text = LeftTimes.ToString();
				}
			}
		}
		// Without a stored entry, type 1019 starts from value1 and type 1020 from value2. Any
		// other type keeps whatever LeftTimes held before, which is 0 on a fresh component.
		if(!found)
		{
			if(Type == 1019)
			{
				LeftTimes = int.Parse(RConf.value1);
			}
			else if(Type == 1020)
			{
				LeftTimes = int.Parse(RConf.value2);
			}
			LeftBuyTimes.text = LeftTimes.ToString();
		}
		LabelItemCount.text = RConf.packageMessage.rewards[0].count.ToString();
		UISprite  TextureItemCost = textureUI.GetComponent<UISprite>();

        // Assigning onClick replaces any earlier handler, so calling this method again does not
        // stack listeners.
        UIEventListener.Get(ClickIcon).onClick = OnIconClick;

		// Requires a VipRewardItem among this object's children; the first one found shows the
		// item at level 0.
		gameObject.GetComponentInChildren<VipRewardItem>().InitVipRewardInfo(Gid,RConf.packageMessage.rewards[0].count,0,string.Empty);

        Desc.text = GetDesc(Gid);
	}

	/// <summary>
	/// The checks run in order, and the first kind that matches decides the text. An id that
	/// matches no listed kind yields an empty string.
	/// </summary>
	string GetDesc(int Gid)
	{
        string Text = string.Empty;
        if (DataSysUser.IsWarrior(Gid))
        {
            config.PBWarriorItemConf warriorConf = LittleEmpire2.App.Game.ConfigureMgr.GetWarriorConf(Gid);
            if (warriorConf != null)
            {
                Text = LittleEmpire2.MultilanguageMgr.GetMutiText(warriorConf.descId);
            }
        }
        else if (DataSysUser.IsItem(Gid))
        {
            config.PBItemConf itemConf = LittleEmpire2.App.Game.ConfigureMgr.GetItemConf(Gid);
            if (itemConf != null)
            {
                Text = LittleEmpire2.MultilanguageMgr.GetMutiText(itemConf.descId);
            }
        }
        else if (DataSysUser.IsGem(Gid))
        {
            config.PBGemConf gemConf = LittleEmpire2.App.Game.ConfigureMgr.GetGemConf(Gid);
            if (gemConf != null)
            {
                config.PBAttributeConf attrConf = LittleEmpire2.App.Game.ConfigureMgr.GetAttributeConf(gemConf.ability);
                // Percentage abilities are stored in hundredths, so an abilityValue of 1250 shows
                // as 12.5%. Other abilities show the raw value.
                Text = string.Format(LittleEmpire2.MultilanguageMgr.GetMutiText("gem_020000"), LittleEmpire2.MultilanguageMgr.GetMutiText(attrConf.nameId), DataSysUser.IsAbilityTypePercentageShow(gemConf.ability) ? (gemConf.abilityValue / 100.0f).ToString() + "%" : gemConf.abilityValue.ToString());
            }
        }
        else if (DataSysUser.IsGemFrag(Gid))
        {
            config.PBGemFragmentConf fragConf = LittleEmpire2.App.Game.ConfigureMgr.GetGemFragmentConf(Gid);
            config.PBGemConf gemConf = LittleEmpire2.App.Game.ConfigureMgr.GetGemConf(fragConf.gemGid);
            if (gemConf != null)
            {
                config.PBAttributeConf itemConf = LittleEmpire2.App.Game.ConfigureMgr.GetAttributeConf(gemConf.ability);
                // The fragment text gives how many fragments are needed and the name of the gem
                // they form.
                Text = string.Format(LittleEmpire2.MultilanguageMgr.GetMutiText("text_1125"), fragConf.needCount, LittleEmpire2.MultilanguageMgr.GetMutiText(LittleEmpire2.App.Game.ConfigureMgr.GetGemConf(fragConf.gemGid).nameId));
            }
        }
        else if (DataSysUser.IsEquip(Gid))
        {
            config.PBEquipConf equipConf = LittleEmpire2.App.Game.ConfigureMgr.GetEquipConf(Gid);
            if (equipConf != null)
            {
                Text = LittleEmpire2.MultilanguageMgr.GetMutiText(equipConf.information);
            }
        }
        else if (DataSysUser.IsSoul(Gid))
        {
            config.PBSoulFragmentConf soulConf = LittleEmpire2.App.Game.ConfigureMgr.GetSoulConf(Gid);
            if (soulConf != null)
            {
            }
        }
        else if (DataSysUser.IsArtifact(Gid))
        {
            config.PBArtifactConf artifactConf = LittleEmpire2.App.Game.ConfigureMgr.GetArtifactConf(Gid);
            if (artifactConf != null)
            {
                Text = LittleEmpire2.MultilanguageMgr.GetMutiText(artifactConf.info);
            }
        }
        else if (DataSysUser.IsScorll(Gid))
        {
            config.PBScrollConf scrollConf = LittleEmpire2.App.Game.ConfigureMgr.GetScrollConf(Gid);
            if (scrollConf != null)
            {
                Text = LittleEmpire2.MultilanguageMgr.GetMutiText(scrollConf.info);
            }
        }
        else if (DataSysUser.IsArtifactFragment(Gid))
        {
            // An artifact fragment is described by what it combines into: the scroll's info when
            // the target id is a scroll, otherwise the artifact's info.
            config.PBArtifactFragmentConf artifactFragConf = LittleEmpire2.App.Game.ConfigureMgr.GetArtifactFragmentConf(Gid);
            int needCount = 0;
            if (DataSysUser.IsScorll(artifactFragConf.synthesisArtifactGid))
            {
                config.PBScrollConf scrollConf = LittleEmpire2.App.Game.ConfigureMgr.GetScrollConf(artifactFragConf.synthesisArtifactGid);
                Text = LittleEmpire2.MultilanguageMgr.GetMutiText(scrollConf.info);
            }
            else
            {
                config.PBArtifactConf artifactConf = LittleEmpire2.App.Game.ConfigureMgr.GetArtifactConf(artifactFragConf.synthesisArtifactGid);
                Text = LittleEmpire2.MultilanguageMgr.GetMutiText(artifactConf.info);
            }
        }
        else if (GlobalTypeExtension.IsEquipFragment((GlobalType)Gid))
        {
            config.PBEquipFragmentConf equipFragConf = LittleEmpire2.App.Game.ConfigureMgr.GetEquipFragmentConf(Gid);
            config.PBEquipConf equipConf = LittleEmpire2.App.Game.ConfigureMgr.GetEquipConf(equipFragConf.equipGid);
        }
        return Text;
	}

    public void OnBuy()
    {
        // LeftTimes comes from the last InitActivityShopItem call, and zero or less stops here
        // with a toast.
        if (LeftTimes <= 0)
        {
            LittleEmpire2.GameLogic.UI.UICommon.ShowToast(LittleEmpire2.MultilanguageMgr.GetMutiText("text_577"));
            return;
        }
        DataSysUser user = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        int mojo = int.Parse(RConf.value4);
        // The same value4 price shown on the label is compared with the user's mojo. For example,
        // a price of 200 against 150 mojo goes to the shop's insufficient-mojo handling.
        if (user.ViewUser.mojo < mojo)
        {
            LittleEmpire2.GameLogic.UI.ShopFrame.Instance.DealInsufficientMojo();
            return;
        }
        string strContent = LittleEmpire2.MultilanguageMgr.GetMutiText("text_1301");
        string strRight = LittleEmpire2.MultilanguageMgr.GetMutiText("text_173");
        // Only the content, a flag and the right button text are filled in. The purchase waits for
        // SureToBuy to be called with the dialog's answer.
        LittleEmpire2.GameLogic.UI.UICommon.ShowCommonDlg(
            strContent,  true, 
            string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, 
            strRight,
            new LittleEmpire2.GameLogic.UI.DialogEventHandler(SureToBuy), null, null);
    }

    void SureToBuy(bool confirm)
    {
        if (confirm)
        {
            // The request names the activity and the rule id, and nothing is sent when the dialog
            // is declined.
            HttpShopSender.OnSaleBuyRequest(RConf.activityId, RConf.id);
        }
    }

    void Awake()
    {
        // The XData component supplies the widget references; Info is not among them.
        XDataActivityShopItem baseType = this.GetComponent<XDataActivityShopItem>();
        if (baseType != null)
        {
            this.enabled = baseType.enabled;
            ClickIcon = baseType.ClickIcon;
            Desc = baseType.Desc;
            LeftBuyTimes = baseType.LeftBuyTimes;
            labelItemCost = baseType.labelItemCost;
            nameLabel = baseType.nameLabel;
            textureUI = baseType.textureUI;
            BackIcon = baseType.BackIcon;
            FrmIcon = baseType.FrmIcon;
            LabelItemCount = baseType.LabelItemCount;
        }
    }

}
