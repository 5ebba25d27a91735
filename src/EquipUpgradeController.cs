/*
 * Shows one piece of equipment on its upgrade panel and performs the upgrade. SetEquip stores the
 * equipment and calls RefreshTotal. RefreshTotal fills in the icon, name, current and next level,
 * attribute values and gold cost from configuration and the user's data. UpgradeEquip checks the
 * enhance cost and the user's level, raises the stored equipment's level, takes the gold and hands
 * the equipment to EquipUpgradeFrame. Stored levels sit one below the shown ones: stored level 0
 * is shown as Lv.1.
 */
using System;
using LittleEmpire2;
using config;
using view;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI.Utils;
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;

public class EquipUpgradeController : MonoBehaviour 
{
	public UISprite Icon;
	public UISprite IconBackGound;
	public UISprite IconBackGoundTex;
	public UISprite IconDecoration;
	public UILabel EquipName;
	public UILabel MaxLevel;
	public GameObject Star;
	public GameObject StarParent;
	public GameObject[] Atts;
	
	public UILabel BeforeLevel;
	public UILabel AfterLevel;
	public UILabel Gold;
	
	public UILabel[] AttNames;
	public UILabel[] AttBefore;
	public UILabel[] AttAfter;
	
	/// <summary>
	/// UpgradeEquip changes this object in place, and it is the same object passed to
	/// EquipUpgradeFrame.
	/// </summary>
	private PBViewEquip viewEquip;
    /// <summary>
    /// Set at the start of every UpgradeEquip press, and cleared by CloseIgnore 0.2 seconds later.
    /// </summary>
    private bool ignoreMessage;
	
	public PBViewEquip ViewEquip
	{
		get
		{
			return viewEquip;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	private void RefreshIcon(string icon,string name,int quality,int distinctionLevel)
	{
		if(null != Icon)
		{
			Icon.spriteName = icon;
		}
		
		if(null != IconBackGound)
		{
			IconBackGound.spriteName = UIUtils.GetSpriteNameByQuality(quality);
		}

		if (null != IconBackGoundTex)
		{
			IconBackGoundTex.spriteName = UIUtils.GetBackgroundNameByQuality(quality);
		}
		
		if(null != IconDecoration)
		{
			IconDecoration.spriteName = UIUtils.GetFrameDecorationForEquip(quality, distinctionLevel);
		}
		
		if (null != EquipName)
		{
			// The suffix appears only above distinction 0, so distinction 2 gives "name+2".
			EquipName.text = name + (distinctionLevel>0? "+" + distinctionLevel.ToString() : string.Empty);
			EquipName.color = UIUtils.GetQualityColor(quality);
		}
	}
	
	public void SetEquip(PBViewEquip equip)
	{
		viewEquip = equip;
		// A null equipment is still stored, but the panel keeps what it showed before.
		if (equip != null)
		{
			RefreshTotal(viewEquip);			
		}
	}
	
	public void RefreshTotal(PBViewEquip pbViewEquip)
	{
		PBEquipConf conf = App.Game.ConfigureMgr.GetEquipConf( pbViewEquip.gid );
		DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys( DataSysID.DS_USER ) as DataSysUser;
		
		RefreshIcon(conf.icon,MultilanguageMgr.GetMutiText(conf.nameId),conf.quality,conf.distinctionLevel);
		
		// The attributes and gold use the stored viewEquip rather than the argument, so the panel
		// matches the argument when it is the stored equipment, as SetEquip arranges.
		RefreshEquipAtt( viewEquip.gid , viewEquip.level );
		
		RefreshGold(dataSysUser.ViewUser.gold,conf.type, conf.quality, viewEquip.level);
	}
	
	
	private void RefreshGold(int totalGold,int type, int quality, int level)
	{
		PBEquipEnhanceConf pbEquipEnhanceConf = App.Game.ConfigureMgr.Cfg.equipEnhanceConfs;
		if (pbEquipEnhanceConf != null)
		{
			// enhanceGold is indexed by the current stored level, giving the cost of the next
			// upgrade. Gold below that cost turns the label orange-red.
			if (totalGold < pbEquipEnhanceConf.enhanceGold[level])
			{
				Gold.color = new Color(1.0f,64.0f/255.0f,0.0f);
			}
			else
			{
				Gold.color = Color.white;
			}
			Gold.text = pbEquipEnhanceConf.enhanceGold[level].ToString();
		}
		else
		{
			// With no enhance table loaded, the cost label is blanked.
			Gold.text = string.Empty;	
		}
	}
	

	private void RefreshEquipAtt(int gid, int level)
	{
		PBEquipConf conf = App.Game.ConfigureMgr.GetEquipConf(gid);
		if (conf == null)
		{
			return;	
		}

		// The equipment counts as capped once its level reaches the user's level. UpgradeEquip
		// refuses with the same test.
		bool maxed = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser).ViewUser.level <=
                viewEquip.level;

		// 设置等级信息
		BeforeLevel.text = "Lv." + (level + 1);
		if (maxed)
		{
			MaxLevel.text = MultilanguageMgr.GetMutiText("text_209");
			AfterLevel.gameObject.SetActive(false);
		}
		else
		{
			MaxLevel.text = string.Empty;
			// The next level is one above the shown one: stored level 3 shows Lv.4 to Lv.5.
			AfterLevel.text = "Lv." + (level+2);
			AfterLevel.gameObject.SetActive(true);
		}
		
		// 设置属性
		int i= 0;
		// Attributes fill the slots in config order. Any attribute past AttNames.Length is not
		// shown.
		foreach(PBEquipAttributeConf attConf in conf.attrList)
		{
			if ( i >= AttNames.Length)
			{
				break;
			}
			Atts[i].SetActive(true);

			PBAttributeConf attType = App.Game.ConfigureMgr.GetAttributeConf(attConf.attrType);
			Atts[i].GetComponent<UISprite>().spriteName = attType.icon;
			AttNames[i].text = MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(attConf.attrType).nameId);
			// The value is initValue + level*attrGrowth. Percentage types divide it by 100, so 250
			// + 3*50 = 400 shows "+4%".
			AttBefore[i].text = "+" + (DataSysUser.IsAbilityTypePercentageShow(attConf.attrType)?((double)(attConf.initValue+level*attConf.attrGrowth)/100.0).ToString() + "%" : (attConf.initValue+level*attConf.attrGrowth).ToString());
			if (maxed)
			{
				AttAfter[i].text = string.Empty;
			}
			else
			{
			// The same formula one level up. With the numbers above, 250 + 4*50 = 450 shows
			// "+4.5%".
			AttAfter[i].text = "+" + (DataSysUser.IsAbilityTypePercentageShow(attConf.attrType) ? ((double)(attConf.initValue + (level + 1) * attConf.attrGrowth) / 100.0).ToString() + "%" : (attConf.initValue + (level + 1) * attConf.attrGrowth).ToString());
			}
			i++;
		}
		
		// Slots left over after the attributes are blanked and hidden, so stale values from a
		// previous equipment do not remain.
		for (int j=i;j<AttNames.Length;j++)
		{
			AttNames[j].text = string.Empty;
			AttBefore[j].text = string.Empty;
			AttAfter[j].text = string.Empty;
			Atts[j].SetActive(false);
		}
	}


    /// <summary>
    /// Rebuilds the star row centred on StarParent with 20 units between stars. A Quality outside 1
    /// to 5 leaves the row empty.
    /// </summary>
    private void RefreshStar(int Quality)
    {
        //先删除旧的星星
        NGUITools.DestroyChildren(StarParent.transform);

        switch (Quality)
        {
            case 1:
                //白装 显示2颗星 
                AddStar(new Vector3(-10.0f, 0f, 0f));
                AddStar(new Vector3(10.0f, 0f, 0f));
                break;
            case 2:
                //蓝装 显示3颗星
                AddStar(new Vector3(-20.0f, 0f, 0f));
                AddStar(new Vector3(0.0f, 0f, 0f));
                AddStar(new Vector3(20.0f, 0f, 0f));
                break;
            case 3:
                //紫色装备 显示4颗星
                AddStar(new Vector3(-30.0f, 0f, 0f));
                AddStar(new Vector3(-10.0f, 0f, 0f));
                AddStar(new Vector3(10.0f, 0f, 0f));
                AddStar(new Vector3(30.0f, 0f, 0f));
                break;
            case 4:
            case 5:
                //橙色和红色装备 显示5颗星
                AddStar(new Vector3(-40.0f, 0f, 0f));
                AddStar(new Vector3(-20.0f, 0f, 0f));
                AddStar(new Vector3(0.0f, 0f, 0f));
                AddStar(new Vector3(20.0f, 0f, 0f));
                AddStar(new Vector3(40.0f, 0f, 0f));
                break;
        }
    }
	
	/// <summary>
	/// Adds the star.
	/// </summary>
	/// <param name='pos'>
	/// Position.
	/// </param>
	private void AddStar(Vector3 pos)
	{
		GameObject tempStar = UnityEngine.Object.Instantiate(Star);
		// A clone keeps the template's active state, so it is switched on explicitly.
		tempStar.SetActive(true);
		tempStar.transform.parent = StarParent.transform;
		// Setting transform.parent keeps the world scale, so the local scale is reset to one under
		// StarParent.
		tempStar.transform.localScale = Vector3.one;
		tempStar.transform.localPosition = pos;
    }

    private void CloseIgnore()
    {
        ignoreMessage = false;
    }

    public void UpgradeEquip()
    {
        if (ignoreMessage)
        {
            return;
        }

        ignoreMessage = true;
        // The block lifts after 0.2 seconds even when a check below returns early, because the
        // Invoke is scheduled first.
        Invoke("CloseIgnore", 0.2f);

        DataSysUser dataSystemUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        PBEquipConf conf = App.Game.ConfigureMgr.GetEquipConf(viewEquip.gid);
        PBEquipEnhanceConf pbEquipEnhanceConf = App.Game.ConfigureMgr.Cfg.equipEnhanceConfs;

        //金钱不够
        if (pbEquipEnhanceConf.enhanceGold[viewEquip.level] > dataSystemUser.ViewUser.gold)
        {
            // The cost at the current stored level exceeds the user's gold, and the shop handles
            // the shortfall. Nothing changes in that case.
            ShopFrame.Instance.DealInsufficientGold();
            return;
        }

        //等级不够
        if (ViewEquip.level >= dataSystemUser.ViewUser.level)
        {
            // The equipment level may not reach the user's level. This matches the cap shown by
            // RefreshEquipAtt.
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_966"), 0f);
            return;
        }

        // The level rises before the gold is deducted, so the deduction below reads the table at
        // the level before, the cost checked above.
        viewEquip.level += 1;
        // The static field and the wrapper call below both receive the same raised object.
        EquipUpgradeFrame.viewEquip = viewEquip;

        dataSystemUser.ViewUser.gold -= pbEquipEnhanceConf.enhanceGold[viewEquip.level - 1];
        if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.MainUIFrame))
            MainUIFrame.Instance.UpdateGold();
        // Only the first upgrade of a batch records the start level and the equipment. While
        // BoolBatchMessage stays true, later presses leave them alone, so upgrading from stored
        // level 4 records 4.
        if (!EquipUpgradeFrame.Instance.BoolBatchMessage)
        {
            EquipUpgradeFrame.Instance.BoolBatchMessage = true;
            EquipUpgradeFrame.Instance.BatchOriginalLv = viewEquip.level - 1;
            EquipUpgradeFrame.Instance.BatchViewEquip = viewEquip;
        }

        EquipUpgradeFrame frame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.EquipUpgradeFrame) as EquipUpgradeFrame;
        // Calls OnUpgradeSuccess by name through the frame's wrapper, passing the already raised
        // equipment.
        frame.CallWapperFunction("OnUpgradeSuccess", EquipUpgradeFrame.viewEquip);

        App.SoundMgr.Play(AudioResources.technology, false, false, 1f);
    }

    private void Awake()
    {
        // When the data component is present, its references replace any values set in the
        // inspector.
        XDataEquipUpgradeController xData = GetComponent<XDataEquipUpgradeController>();
        if (xData != null)
        {
            enabled = xData.enabled;
            Icon = xData.Icon;
            IconBackGound = xData.IconBackGound;
            IconBackGoundTex = xData.IconBackGoundTex;
            IconDecoration = xData.IconDecoration;
            EquipName = xData.EquipName;
            MaxLevel = xData.MaxLevel;
            Star = xData.Star;
            StarParent = xData.StarParent;
            Atts = xData.Atts;
            BeforeLevel = xData.BeforeLevel;
            AfterLevel = xData.AfterLevel;
            Gold = xData.Gold;
            AttNames = xData.AttNames;
            AttBefore = xData.AttBefore;
            AttAfter = xData.AttAfter;
        }
    }
}
