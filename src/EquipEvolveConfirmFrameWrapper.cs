/*
 * Fills a confirmation panel that shows an equipment item before and after evolution, side by
 * side. InitUI reads the item id and level from static fields on EquipEvolveConfirmFrame and looks
 * up the item's config. It then sets the icon sprites, the quality-coloured name, the stars and
 * one attribute row per attribute, adding socketed gem bonuses to those rows. It does the same for
 * the config named by powerUpEquipGid, using the After widgets. Awake copies the widget references
 * from an XDataEquipEvolveConfirmFrameWrapper on the same GameObject when one exists, so those
 * references must be set before InitUI runs.
 */
using System.Collections.Generic;
using UnityEngine;

using config;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.UI;

public class EquipEvolveConfirmFrameWrapper : MonoBehaviour 
{

    public UISprite Icon;//图标
    public UISprite IconBackGound;//图标背景底
    public UISprite IconBackGoundTex;//图标背景图
    public UISprite IconDecoration;//图标装饰
    public UILabel EquipName;//装备名
    public Transform StarParent;//装备星级节点
    public UIGrid AttGrid;//属性Grid
    /// <summary>
    /// Template row cloned once per attribute line. Its children named name, icon, value and
    /// addValue are found by those exact names, so renaming them breaks InitUI.
    /// </summary>
    public GameObject AttItem; //属性条目

    /// <summary>
    /// A single star template serves both star rows: CreateStarsByQuality receives it for the
    /// current equip and for the evolved one.
    /// </summary>
    public GameObject Star;

    /// <summary>
    /// These After fields mirror the fields above and are filled from the evolved equip's config.
    /// Rows cloned from AttItemAfter never have their addValue label set.
    /// </summary>
    public UISprite IconAfter;
    public UISprite IconBackGoundAfter;
    public UISprite IconBackGoundTexAfter;
    public UISprite IconDecorationAfter;
    public UILabel EquipNameAfter;
    public Transform StarParentAfter;
    public UIGrid AttGridAfter;
    public GameObject AttItemAfter;

	#region private functions
	void OnClick()
	{
		//引导阶段点击进化装备图标进行进化确认界面不能关闭
		if(App.Game.NewbieGuideMgr.ActiveNewbieGuide == null)
		{
			CloseUI();
		}
	}

	void CloseUI()
	{
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.EquipEvolveConfirmFrame, false);
	}

	void InitUI()
	{
		// Icon, name, and stars of this equip
		int itemID = EquipEvolveConfirmFrame.UpgradeEquipGid;
		// Both values are static on EquipEvolveConfirmFrame and must be set before this runs. The
		// level is also used unchanged for the evolved equip's numbers further down.
		int itemLevel = EquipEvolveConfirmFrame.UpgradeEquipLevel;
		config.PBEquipConf pbUpgradeEquip = App.Game.ConfigureMgr.GetEquipConf(itemID);
        
		// Icon names
		Icon.spriteName = pbUpgradeEquip.icon;
		IconBackGound.spriteName = UIUtils.GetSpriteNameByQuality(pbUpgradeEquip.quality);
		IconBackGoundTex.spriteName = UIUtils.GetBackgroundNameByQuality(pbUpgradeEquip.quality);
		// The decoration depends on quality and distinctionLevel together, so two items of equal
		// quality can show different frames.
		IconDecoration.spriteName = UIUtils.GetFrameDecorationForEquip(pbUpgradeEquip.quality, pbUpgradeEquip.distinctionLevel);

		// name
		EquipName.text = MultilanguageMgr.GetMutiText(pbUpgradeEquip.nameId) + (pbUpgradeEquip.distinctionLevel > 0 ? "+" + pbUpgradeEquip.distinctionLevel.ToString() : string.Empty);
		// The name above gets a "+N" suffix only when distinctionLevel is above zero; for example,
		// level 2 appends "+2" and level 0 appends nothing.
		EquipName.color = UIUtils.GetQualityColor(pbUpgradeEquip.quality);

        // The star count is driven by quality alone, and the spacing is GameItem.starDisRate times
        // 3.
        UIUtils.CreateStarsByQuality(pbUpgradeEquip.quality, StarParent, Star, GameItem.starDisRate * 3f);

		// Attributes of this equip 
		Dictionary<string, float> gemDic = new Dictionary<string, float>();
		// Upgradable gems
		for (int i = 0; i < pbUpgradeEquip.gemSlot; i++)
		{
			// The first gemSlot entries of materialList are read as gem ids, so materialList must
			// hold at least gemSlot items. A gemSlot of 0 leaves gemDic empty.
			PBGemConf pbGemConfig = App.Game.ConfigureMgr.GetGemConf(pbUpgradeEquip.materialList[i]);

			// If there is already a key for the same ability, just add the value, otherwise, add a new element
			if (gemDic.ContainsKey(pbGemConfig.ability))
			{
				// Gems that share an ability sum into one entry; for example, gems worth 100 and
				// 50 for the same ability give 150.
				gemDic[pbGemConfig.ability] += pbGemConfig.abilityValue;
			}
			else
			{
				gemDic.Add(pbGemConfig.ability, pbGemConfig.abilityValue);
			}
		}

		// Items normalizing for the following display of combination of normal and powerup attributes.
		var allAttributesList = new List<PBEquipAttributeConf>();
		// Base attributes come first and powerup attributes after them, and that is the order in
		// which rows are added to the grid.
		allAttributesList.AddRange(pbUpgradeEquip.attrList);
		allAttributesList.AddRange(pbUpgradeEquip.powerupAttrList);

		// Display all attribute items
		foreach (PBEquipAttributeConf pbEquipAttrConfig in allAttributesList)
		{
			GameObject goAttrItem = Instantiate(AttItem);
			goAttrItem.SetActive(true);
			goAttrItem.transform.parent = AttGrid.transform;
			goAttrItem.transform.localScale = Vector3.one;
			// The row value is initValue + level × attrGrowth, and percentage types are divided by
			// 100. For example, initValue 500, growth 20 and level 3 give 560, shown as 5.6%.
			PBAttributeConf pbAttrConfig = App.Game.ConfigureMgr.GetAttributeConf(pbEquipAttrConfig.attrType);
			goAttrItem.transform.FindChild("name").GetComponent<UILabel>().text = MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(pbEquipAttrConfig.attrType).nameId);
			goAttrItem.transform.FindChild("icon").GetComponent<UISprite>().spriteName = pbAttrConfig.icon;
			// base value
			goAttrItem.transform.FindChild("value").GetComponent<UILabel>().text = DataSysUser.IsAbilityTypePercentageShow(pbEquipAttrConfig.attrType)
				? ((pbEquipAttrConfig.initValue + itemLevel * pbEquipAttrConfig.attrGrowth)/100d).ToString() + "%"
				: (pbEquipAttrConfig.initValue + itemLevel * pbEquipAttrConfig.attrGrowth).ToString();
			// Extra attributes from gems
			if (gemDic.ContainsKey(pbEquipAttrConfig.attrType))
			{
				// The gem bonus for this attribute goes into addValue using the same percentage
				// rule. The key is then removed, so the next loop only shows gems whose ability
				// matches none of the listed attributes.
				goAttrItem.transform.FindChild("addValue").GetComponent<UILabel>().text = "+" + (DataSysUser.IsAbilityTypePercentageShow(pbEquipAttrConfig.attrType) ? (gemDic[pbEquipAttrConfig.attrType] / 100f).ToString() + "%" : gemDic[pbEquipAttrConfig.attrType].ToString());
				gemDic.Remove(pbEquipAttrConfig.attrType);
			}
			else
			{
				goAttrItem.transform.FindChild("addValue").GetComponent<UILabel>().text = string.Empty;
			}
		}

		// Display other extra gem attributes
		foreach (string key in gemDic.Keys)
		{
			// Each leftover gem ability gets its own row with base value "0" and only the gem
			// bonus. The removal above ensures no ability appears twice.
			GameObject goAttrItem = Instantiate(AttItem);
			goAttrItem.SetActive(true);
			goAttrItem.transform.parent = AttGrid.transform;
			goAttrItem.transform.localScale = Vector3.one;
			PBAttributeConf pbAttrConfig = App.Game.ConfigureMgr.GetAttributeConf(key);
			goAttrItem.transform.FindChild("name").GetComponent<UILabel>().text = MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(key).nameId);
			goAttrItem.transform.FindChild("icon").GetComponent<UISprite>().spriteName = pbAttrConfig.icon;
			goAttrItem.transform.FindChild("value").GetComponent<UILabel>().text = "0";
			// Extra attributes from gems

			goAttrItem.transform.FindChild("addValue").GetComponent<UILabel>().text = "+" + (DataSysUser.IsAbilityTypePercentageShow(key) ? (gemDic[key] / 100f).ToString() + "%" : gemDic[key].ToString());
		}

		// Adjust the position of the attributes grid
		AttGrid.Reposition();

		// Up-graded equip
		PBEquipConf pbUpgradedEquip = App.Game.ConfigureMgr.GetEquipConf(pbUpgradeEquip.powerUpEquipGid);
		// Icon names
		IconAfter.spriteName = pbUpgradedEquip.icon;
		// The evolved equip comes from pbUpgradeEquip.powerUpEquipGid. Its rows use the same
		// itemLevel as the current equip and show no gem bonus.
		IconBackGoundAfter.spriteName = UIUtils.GetSpriteNameByQuality(pbUpgradedEquip.quality);
		IconBackGoundTexAfter.spriteName = UIUtils.GetBackgroundNameByQuality(pbUpgradedEquip.quality);
		IconDecorationAfter.spriteName = UIUtils.GetFrameDecorationForEquip(pbUpgradedEquip.quality, pbUpgradedEquip.distinctionLevel);

		// name
		EquipNameAfter.text = MultilanguageMgr.GetMutiText(pbUpgradedEquip.nameId) + (pbUpgradedEquip.distinctionLevel > 0 ? "+" + pbUpgradedEquip.distinctionLevel.ToString() : string.Empty);
		EquipNameAfter.color = UIUtils.GetQualityColor(pbUpgradedEquip.quality);

        UIUtils.CreateStarsByQuality(pbUpgradedEquip.quality, StarParentAfter, Star, GameItem.starDisRate * 3f);

		// Items merging for the following display of combination of normal and powerup attributes.
		var allUpgradedAttributesList = new List<PBEquipAttributeConf>();
		allUpgradedAttributesList.AddRange(pbUpgradedEquip.attrList);
		allUpgradedAttributesList.AddRange(pbUpgradedEquip.powerupAttrList);

		// Display all attribute items for upgraded equip
		foreach (PBEquipAttributeConf pbEquipAttrConfig in allUpgradedAttributesList)
		{
			GameObject goAttrItem = Instantiate(AttItemAfter);
			goAttrItem.SetActive(true);
			goAttrItem.transform.parent = AttGridAfter.transform;
			goAttrItem.transform.localScale = Vector3.one;
			PBAttributeConf pbAttrConfig = App.Game.ConfigureMgr.GetAttributeConf(pbEquipAttrConfig.attrType);
			goAttrItem.transform.FindChild("name").GetComponent<UILabel>().text = MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(pbEquipAttrConfig.attrType).nameId);
			goAttrItem.transform.FindChild("icon").GetComponent<UISprite>().spriteName = pbAttrConfig.icon;
			// base value
			goAttrItem.transform.FindChild("value").GetComponent<UILabel>().text = DataSysUser.IsAbilityTypePercentageShow(pbEquipAttrConfig.attrType)
				? ((pbEquipAttrConfig.initValue + itemLevel * pbEquipAttrConfig.attrGrowth)/100d).ToString() + "%"
				: (pbEquipAttrConfig.initValue + itemLevel * pbEquipAttrConfig.attrGrowth).ToString();
		}

		// Adjust the position of the attributes grid
		AttGridAfter.Reposition();
	}
	#endregion

	#region unity override functions 
	void Awake() 
	{
		// If an XData component sits on the same GameObject, every reference is taken from it.
		// Without one, all fields keep their inspector values.
		var oldCom = this.GetComponent<XDataEquipEvolveConfirmFrameWrapper>();
		if(oldCom != null)
		{
			this.enabled = oldCom.enabled;
			this.Icon = oldCom.Icon;
			this.IconBackGound = oldCom.IconBackGound;
			this.IconBackGoundTex = oldCom.IconBackGoundTex;
			this.IconDecoration = oldCom.IconDecoration;
			this.EquipName = oldCom.EquipName;
			this.StarParent = oldCom.StarParent;
			this.AttGrid = oldCom.AttGrid;
			this.AttItem = oldCom.AttItem;
			this.Star = oldCom.Star;
			this.IconAfter = oldCom.IconAfter;
			this.IconBackGoundAfter = oldCom.IconBackGoundAfter;
			this.IconBackGoundTexAfter = oldCom.IconBackGoundTexAfter;
			this.IconDecorationAfter = oldCom.IconDecorationAfter;
			this.EquipNameAfter = oldCom.EquipNameAfter;
			this.StarParentAfter = oldCom.StarParentAfter;
			this.AttGridAfter = oldCom.AttGridAfter;
			this.AttItemAfter = oldCom.AttItemAfter;
		}
	}
	#endregion
}
