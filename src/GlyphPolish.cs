/*
 * Drives a glyph polish or recast panel. Start reads the glyph id and operation type from
 * HeroInformationFrame, fills the left column with the glyph's current affixes and computes the
 * cost for the current lock count. The player toggles up to maxLock affix locks, and each toggle
 * reruns CalcCost, which records the first short item and whether mojo is short. OnPolishReCast
 * re-reads user data, checks those flags, sends the request with the locked slot indices and shows
 * the returned affixes on the right. OnSave confirms that result and reloads the left column, and
 * needConfirm stays true in between so OnClose asks before leaving.
 */
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.HttpMsgSender;
using rpc;
using config;
using view;

public class GlyphPolish : MonoBehaviour
{
    public UIAtlas					iconAtlas;
    public UILabel					title;
    public UISprite[]				leftLock;
    public UILabel[]				leftTitle;
    public UISprite[]				leftIcon;
    public UILabel[]				leftDesc;
    public UILabel[]				leftVal;
    public GameObject				rightRoot;
    public UISprite[]				rightLock;
    public UILabel[]				rightTitle;
    public UISprite[]				rightIcon;
    public UILabel[]				rightDesc;
    public UILabel[]				rightVal;
    public UILabel[]				rightMax;
    public GameObject				costRoot;
    public UISprite[]				costIcon;
    public UILabel[]				costVal;
    public UIButton					btnSave;
    public UIButton					btnPolishReCast;

    /// <summary>
    /// Id of the glyph being edited; it is taken from HeroInformationFrame.operGlyphId in Start and
    /// sent with every polish, recast and confirm request.
    /// </summary>
    private long		glyphId;
    /// <summary>
    /// The user's glyph record for glyphId as returned by UserData.GetGlyph; InitLeftInfo reads it
    /// again after each successful save.
    /// </summary>
    private PBViewGlyph	oriGlyph;
    private PBGlyphConf	glyphConf;

    /// <summary>
    /// Reloaded by InitLeftInfo and RefreshCost so that CalcCost compares costs against current
    /// item counts and mojo.
    /// </summary>
    private DataSysUser UserData;

    // 品质(影响锁定消耗材料)
    private int quality;
    // 可以锁定的最大数量
    private int maxLock;
    // 开始合成/重铸后，需要保存或者放弃
    private bool needConfirm = false;
    // 材料不足判定
    private int notEnoughResGid = 0;
    // 魔晶不足判定
    private bool notEnoughMojo = false;

    /// <summary>
    /// Copies every serialized reference and the enabled flag from an XDataGlyphPolish on the same
    /// object when one exists; without it the fields keep their inspector values.
    /// </summary>
    private void Awake()
    {
        XDataGlyphPolish data = GetComponent<XDataGlyphPolish>();
        if (data != null)
        {
            enabled = data.enabled;
            iconAtlas = data.iconAtlas;
            title = data.title;
            leftLock = data.leftLock;
            leftTitle = data.leftTitle;
            leftIcon = data.leftIcon;
            leftDesc = data.leftDesc;
            leftVal = data.leftVal;
            rightRoot = data.rightRoot;
            rightLock = data.rightLock;
            rightTitle = data.rightTitle;
            rightIcon = data.rightIcon;
            rightDesc = data.rightDesc;
            rightVal = data.rightVal;
            rightMax = data.rightMax;
            costRoot = data.costRoot;
            costIcon = data.costIcon;
            costVal = data.costVal;
            btnSave = data.btnSave;
            btnPolishReCast = data.btnPolishReCast;
        }
    }

    // Use this for initialization
    private void Start ()
    {
        // Must be set before InitLeftInfo, which looks the glyph up by this id.
        glyphId = HeroInformationFrame.operGlyphId;

        SetTitle();
        InitLeftInfo();

        // CalcCost reads quality and UserData, both set by InitLeftInfo, so it has to run after
        // it.
        CalcCost();
    }

    private void SetTitle()
    {
        // Types 1 and 2 each pick their own localized string for both the title and the action
        // button label; any other value leaves both unchanged.
        if(HeroInformationFrame.operUpgradeGlyphType == 1)
        {
            title.text = MultilanguageMgr.GetMutiText("text_1816");
            btnPolishReCast.GetComponentInChildren<UILabel>().text = MultilanguageMgr.GetMutiText("text_1816");
        }
        else if(HeroInformationFrame.operUpgradeGlyphType == 2)
        {
            title.text = MultilanguageMgr.GetMutiText("text_1815");
            btnPolishReCast.GetComponentInChildren<UILabel>().text = MultilanguageMgr.GetMutiText("text_1815");
        }
    }

    private void InitLeftInfo()
    {
        UserData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        // 原始数据
        oriGlyph = UserData.GetGlyph(glyphId);
        // 固定属性
        glyphConf = App.Game.ConfigureMgr.GetGlyphConf(oriGlyph.gid);
        // 品质
        quality = glyphConf.quality;

        // Only affixes whose config is found are counted, and the count is then reduced by one, so
        // one affix stays unlocked: three known affixes give maxLock 2.
        maxLock = 0;
        // 随机属性
        for (int i=0; i<oriGlyph.affixGids.Count; i++)
        {
            PBGlyphAffixConf gfg = App.Game.ConfigureMgr.GetGlyphAffixConf(oriGlyph.affixGids[i]);
            if (gfg != null)
            {
                leftIcon[i].gameObject.SetActive(true);
                leftIcon[i].spriteName = App.Game.ConfigureMgr.GetAttributeConf(gfg.attrType).icon;
                leftTitle[i].text = MultilanguageMgr.GetMutiText(gfg.nameId);
                leftDesc[i].text = MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(gfg.attrType).nameId);
                leftVal[i].text = "+" + oriGlyph.affixValues[i];
                maxLock++;
            }
        }
        maxLock--;
    }

    /// <summary>
    /// Shows a server result in the right column; each right lock icon copies the state of the
    /// matching left lock, so the player can see which affixes were kept.
    /// </summary>
    private void InitRightInfo(List<int> affixGids, List<int> affixValues)
    {
        rightRoot.SetActive(true);
        btnSave.gameObject.SetActive(true);
        for (int i = 0; i < affixGids.Count; i++)
        {
            PBGlyphAffixConf gfg = App.Game.ConfigureMgr.GetGlyphAffixConf(affixGids[i]);
            if (gfg != null)
            {
                rightLock[i].gameObject.SetActive(leftLock[i].gameObject.activeSelf);
                rightIcon[i].gameObject.SetActive(true);
                rightIcon[i].spriteName = App.Game.ConfigureMgr.GetAttributeConf(gfg.attrType).icon;
                rightTitle[i].text = MultilanguageMgr.GetMutiText(gfg.nameId);
                rightDesc[i].text = MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(gfg.attrType).nameId);
                rightVal[i].text = "+" + affixValues[i];
                // The Max label shows the affix config's attrMax next to the rolled value.
                rightMax[i].text = "Max" + App.Game.ConfigureMgr.GetGlyphAffixConf(affixGids[i]).attrMax;
            }
        }
    }


    /// <summary>
    /// Reads the flags left by the last CalcCost. A short item shows a toast naming that item and
    /// is checked before mojo; short mojo opens the diamond purchase flow instead. Returns true
    /// only when neither flag is set.
    /// </summary>
    private bool CheckResourceEnough()
    {
        // 解析&&判定资源类型
        if (notEnoughResGid != 0)
        {
            UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_1829"), MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetItemConf(notEnoughResGid).nameId)), 0);
            return false;
        }

        if (notEnoughMojo)
        {
            UICommon.ToBuyDiamond();
            return false;
        }

        return true;
    }

    private void RefreshCost()
    {
        UserData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        CalcCost();
    }

    public void OnPolishReCast()
    {
        // Reloads user data and recomputes the cost first, so the check reflects items spent by an
        // earlier request.
        RefreshCost();

        if(!CheckResourceEnough())
        {
            return;
        }

        // Indices of the locked slots (0 to 2) are sent with the request.
        List<int> locks = GetLocks();

        if (HeroInformationFrame.operUpgradeGlyphType == 1)
        {
            Http_HeroManagemnet_Sender.SendHeroGlyphPolishRequest(glyphId, locks, delegate(PBBaseMessage req, PBBaseMessage resp)
            {
                if (resp != null)
                {
                    // Set before the result is shown so that OnClose asks for confirmation until
                    // OnSave succeeds.
                    needConfirm = true;

                    InitRightInfo(resp.glyphOperation.response.affixGids, resp.glyphOperation.response.affixValues);
                    // The request may have spent items, so the cost labels and shortage flags are
                    // recomputed.
                    RefreshCost();
                }
            });
        }
        else if (HeroInformationFrame.operUpgradeGlyphType == 2)
        {
            Http_HeroManagemnet_Sender.SendHeroGlyphReCastRequest(glyphId, locks, delegate (PBBaseMessage req, PBBaseMessage resp)
            {
                if (resp != null)
                {
                    needConfirm = true;

                    InitRightInfo(resp.glyphOperation.response.affixGids, resp.glyphOperation.response.affixValues);
                    RefreshCost();
                }
            });
        }
    }

    private void RefreshRightInfo()
    {

    }

    /// <summary>
    /// Confirms the pending result on the server. On a non-null reply it hides the right column and
    /// the save button and re-reads the glyph into the left column. Left lock icons keep their
    /// state.
    /// </summary>
    public void OnSave()
    {
        Http_HeroManagemnet_Sender.SendHeroGlyphConfirmRequest(glyphId, delegate (PBBaseMessage req, PBBaseMessage resp)
        {
            if (resp != null)
            {
                needConfirm = false;
                rightRoot.gameObject.SetActive(false);
                InitLeftInfo();
                btnSave.gameObject.SetActive(false);
            }
        });
    }

    public void OnClose()
    {
        // While a result is unconfirmed, closing waits for the dialog; declining keeps the panel
        // open.
        if(needConfirm)
        {
            UICommon.ShowCommonDlg(MultilanguageMgr.GetMutiText("text_1832"), delegate (bool confirm)
            {
                if (confirm)
                {
	                Close();
                }
            }, true);
        }
        else
        {
	        Close();
        }
    }

	private void Close()
	{
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.GlyphUpgradeFrame, false);
		App.SoundMgr.Play(AudioResources.bubble, false, false, 1f);
		// The refresh message is deferred through Invoke rather than sent inline during the
		// deactivation call.
		Invoke("RefreshGlyphInfoPanel", 0);
	}

	private void RefreshGlyphInfoPanel(){
		App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUIMsg("RefreshGlyphInfo"));
	}

    public void OnLock1Click()
    {
        SetLock(0);
    }

    public void OnLock2Click()
    {
        SetLock(1);
    }

    public void OnLock3Click()
    {
        SetLock(2);
    }

    /// <summary>
    /// Locking another slot is refused with a toast once the lock count equals maxLock, while
    /// unlocking always goes through. The cost is recomputed after a toggle because it depends on
    /// the lock count.
    /// </summary>
    private void SetLock(int index)
    {
        if(!leftLock[index].gameObject.activeSelf && maxLock == GetLocks().Count)
        {
            UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_1828"), maxLock), 0);
            return;
        }
        leftLock[index].gameObject.SetActive(!leftLock[index].gameObject.activeSelf);
        CalcCost();
    }

    /// <summary>
    /// Scans exactly three slots, so leftLock must hold at least three entries; indices come out in
    /// ascending order.
    /// </summary>
    private List<int> GetLocks()
    {
        List<int> index = new List<int>();
        for (int i=0; i<3; i++)
        {
            if (leftLock[i].gameObject.activeSelf)
            {
                index.Add(i);
            }
        }
        return index;
    }

	/// <summary>
	/// Looks up the cost row by quality and lock count for the current operation type. With no row,
	/// or a type other than 1 or 2, the labels keep their old values and both shortage flags stay
	/// cleared.
	/// </summary>
	private void CalcCost()
	{
        notEnoughMojo = false;
        notEnoughResGid = 0;

		PBGlyphCostConf conf = null;
		if(HeroInformationFrame.operUpgradeGlyphType == 1)
		{
			conf = App.Game.ConfigureMgr.GetPolishCostConf(quality, GetLocks().Count);
		}
		else if(HeroInformationFrame.operUpgradeGlyphType == 2)
		{
			conf = App.Game.ConfigureMgr.GetReCastCostConf(quality, GetLocks().Count);
		}
		if(conf != null)
		{
			int index = 0;
			// itemInfo is a flat list of item id and count pairs, and pair k fills costIcon[k] and
			// costVal[k]. For example, {a, 5, b, 2} with 3 of a owned shows "3/5" and records a as
			// the first short item.
			for(; index<conf.itemInfo.Count; index+=2)
			{
				costIcon[index/2].GetComponent<ItemIcon>().SetIconType((GlobalType)conf.itemInfo[index], 0);
				int costCount = conf.itemInfo[index+1];
				int currCount = UserData.GetItemCount(conf.itemInfo[index]);
				costVal[index/2].text = currCount + "/" + costCount;
                if (currCount < costCount && notEnoughResGid == 0)
                {
                    notEnoughResGid = conf.itemInfo[index];
                }
			}

			// With at most one item pair, the second cost slot shows mojo as "x" plus the amount,
			// or is hidden when the row has no mojo cost.
			if(conf.itemInfo.Count <= 2)
			{
				if(conf.mojo > 0)
				{
					costIcon[1].gameObject.SetActive(true);
					costIcon[1].GetComponent<ItemIcon>().SetIconType(GlobalType.Mojo, 0);
					costVal[1].text = "x" + conf.mojo;
                    if(UserData.ViewUser.mojo < conf.mojo)
                    {
                        notEnoughMojo = true;
                    }
				}
				else
					costIcon[1].gameObject.SetActive(false);
			}
		}
	}

	// Update is called once per frame
	private void Update ()
    {
	
	}
}
