/*
 * Shows one artifact fragment as a clickable item with its icon and count. It is filled either
 * from the user's owned fragment record or, when the user has none, from a bare gid with a dark
 * mask over it. MoveToCenter makes a copy of the item and flies it along a curved path to the
 * parent's origin: iTween calls MoveUpdate every frame and OnMoveFinished at the end, which turns
 * the collider back on and destroys the copy. A click opens either the adventure list frame or the
 * fragment info frame, depending on the fragment config, and advances newbie guide steps whose
 * arrow points at these items. BuyStamina and UserItem send purchase and use requests for the beer
 * item after checking mojo, remaining sale count or owned count.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using System;
using UnityEngine;
using view;
using config;
using LittleEmpire2.GameLogic.DataSystem;
using App = LittleEmpire2.App;

public class LootFragmentItem : LotteryItem
{
    public int Index;
    public BoxCollider collider;
    public UISprite BlackMask;
    private float time;
    private GameObject moveCloneFragment;
    /// <summary>
    /// Null while the item shows a fragment the user does not own; dontHaveFragmentGid then
    /// supplies the gid.
    /// </summary>
    private PBViewArtifactFragment viewFragment;
    /// <summary>
    /// Set by both RefreshFragment overloads, so it holds the current gid whether the fragment is
    /// owned or not.
    /// </summary>
    private int dontHaveFragmentGid;
    /// <summary>
    /// Sideways offset, in local units, of the curve's middle control points away from the straight
    /// line to the center.
    /// </summary>
    private float bendCurve = 60f;
    /// <summary>
    /// Control points for iTween.PointOnPath: start, two bend points, center; filled by
    /// MoveToCenter.
    /// </summary>
    private Vector3[] path = new Vector3[4];

    protected override void Awake()
    {
        base.Awake();

        // A sibling XDataLootFragmentItem, when present, overrides the serialized fields and the
        // enabled state of this component.
        XDataLootFragmentItem xDataLootFragmentItem = GetComponent<XDataLootFragmentItem>();
        if (xDataLootFragmentItem != null)
        {
            enabled = xDataLootFragmentItem.enabled;
            Index = xDataLootFragmentItem.Index;
            collider = xDataLootFragmentItem.collider;
            BlackMask = xDataLootFragmentItem.BlackMask;
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Needs viewFragment to be non-null. It shows count minus showNeededNum: count 5 with 3 needed
    /// shows 2 with no mask, while count 3 shows 0 and turns the mask on. It returns whether more
    /// than one fragment was held, so count 1 returns false.
    /// </summary>
    public bool MoveToCenter(float time)
    {
        RefreshItemByGid(viewFragment.gid, 0, viewFragment.count - showNeededNum);

        if(viewFragment.count - showNeededNum <= 0)
        {
            BlackMask.gameObject.SetActive(true);
        }
        else
        {
            BlackMask.gameObject.SetActive(false);
        }

        this.time = time;

        path[0] = transform.localPosition;
        path[3] = Vector3.zero;

        // The cross product with forward gives the in-plane perpendicular. A position of (100,0,0)
        // gives (0,100,0), which normalizes to (0,1,0). Then path[1] is (50,60,0) and path[2] is
        // (0,30,0). At the origin the vector is zero, so the path is straight.
        Vector3 bendDirection = Vector3.Cross(Vector3.forward, transform.localPosition);
        bendDirection.Normalize();

        path[1] = transform.localPosition * 0.5f + bendDirection * bendCurve;
        path[2] = bendDirection * bendCurve * 0.5f;

        // The copy is created only once and reused while it exists. Its count text is cleared and
        // its collider disabled so it shows no number and takes no clicks. Its Deleter delay is
        // set to this move's time.
        if (null == moveCloneFragment)
        {
            moveCloneFragment = Instantiate(gameObject);
            moveCloneFragment.transform.parent = transform.parent;
            moveCloneFragment.transform.localScale = Vector3.one;
            moveCloneFragment.GetComponent<LootFragmentItem>().NumText.text = string.Empty;
            moveCloneFragment.GetComponent<BoxCollider>().enabled = false;

            moveCloneFragment.AddComponent<Deleter>().DelayTime = time;
        }

        moveCloneFragment.transform.localPosition = transform.localPosition;

        moveCloneFragment.SetActive(true);
        // Stays off until OnMoveFinished, so clicks during the flight are ignored.
        collider.enabled = false;

        // iTween finds the callbacks by method name on this object, so renaming MoveUpdate or
        // OnMoveFinished silently breaks the animation.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", time, "onupdate", "MoveUpdate", "oncomplete", "OnMoveFinished"));

        return viewFragment.count - 1 > 0;
    }

    /// <summary>
    /// Re-reads the user's record for the remembered gid and switches between the owned and unowned
    /// display. It returns true when the user owns the fragment.
    /// </summary>
    public bool RefreshFragmentData()
    {
        var dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        viewFragment = dataSysUser.GetArtifactFragment(dontHaveFragmentGid);
        if (viewFragment == null)
        {
            RefreshFragment(dontHaveFragmentGid, 0);
        }
        else
        {
            RefreshFragment(viewFragment);
        }
        return (null != viewFragment);
    }

    /// <summary>
    /// MoveToCenter subtracts showNeededNum from the owned count.
    /// </summary>
    public void SetNeededTotalNum(int total)
    {
        showNumModel = 1;
        showNeededNum = total;
    }

    void MoveUpdate(float percent)
    {
        // Guards against frames after the copy has already been destroyed.
        if (null == moveCloneFragment)
        {
            return;
        }
        moveCloneFragment.transform.localPosition = iTween.PointOnPath(path, percent);
    }

    void OnMoveFinished()
    {
        collider.enabled = true;
        Destroy(moveCloneFragment);
        // Clearing the reference lets the next MoveToCenter build a fresh copy.
        moveCloneFragment = null;
    }

    /// <summary>
    /// Owned case: the argument must be non-null because its gid and count are read.
    /// </summary>
    public void RefreshFragment( PBViewArtifactFragment viewFragment)
    {
        this.viewFragment = viewFragment;
        dontHaveFragmentGid = viewFragment.gid;
        RefreshItemByGid(viewFragment.gid, 0, viewFragment.count);
        BlackMask.gameObject.SetActive(false);
    }

    /// <summary>
    /// Unowned case: shows the given count under the mask and forgets any earlier record.
    /// </summary>
    public void RefreshFragment(int gid, int count)
    {
        dontHaveFragmentGid = gid;
        RefreshItemByGid(dontHaveFragmentGid, 0, count);
        BlackMask.gameObject.SetActive(true);
        viewFragment = null;
    }

    void OnClick()
    {
        App.SoundMgr.Play("clickbutton", false, 1f, false);

        int gid;
        if (viewFragment == null)
        {
            gid = dontHaveFragmentGid;
        }
        else
        {
            gid = viewFragment.gid;
        }

        PBArtifactFragmentConf artifactFragmentConfig = App.Game.ConfigureMgr.GetArtifactFragmentConf(gid);
        // Config type 2 goes straight to the adventure list; any other type goes through
        // ShowArtifactFragmentInfo.
        if(artifactFragmentConfig.type == 2)
        {
            OpenInstanceOutputMapUI(gid);
        }
        else
        {
            ShowArtifactFragmentInfo();
        }
    }

    void OpenInstanceOutputMapUI(int fragmentGid)
    {
        ArtifactAdventureListFrame frame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ArtifactAdventureListFrame) as ArtifactAdventureListFrame;
        frame.SetArtifactFragmentConfig(App.Game.ConfigureMgr.GetArtifactFragmentConf(fragmentGid));
        App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactAdventureListFrame);
    }

    void ShowArtifactFragmentInfo()
    {
        var dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        // For an unowned fragment, the adventure list opens only when the synthesis frame is
        // active. Otherwise the user's power must reach grabCostPower before the info frame opens
        // for the gid.
        if (viewFragment == null)
        {
            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ArtifactSynthesisFrame))
            {
                if ((App.Game.NewbieGuideMgr.ActiveNewbieGuide != null)
                    && (App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "middle/PanelCombine/ArtifactCombineItem/NewguideFragmentPiece2"))
                {
                    App.Game.NewbieGuideMgr.NextStep();
                }
                PBArtifactFragmentConf fragmentConf = App.Game.ConfigureMgr.GetArtifactFragmentConf(dontHaveFragmentGid);
                var frame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ArtifactAdventureListFrame) as ArtifactAdventureListFrame;
                frame.SetArtifactFragmentConfig(fragmentConf);
                App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactAdventureListFrame);
            }
            else
            {
                if (dataSysUser.ViewUser.power < App.Game.ConfigureMgr.Cfg.globalConf.grabCostPower)
                {
                    //体力不足
                    UICommon.ShowBuyStaminaDlg(UICommon.BuyPowerValueGid);
                    // Returning here also skips the guide advance at the end of the method.
                    return;
                }

                ArtifactFragmentInfoFrame.Instance.ViewFragment = null;
                ArtifactFragmentInfoFrame.Instance.Gid = dontHaveFragmentGid;
                App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactFragmentInfoFrame);
            }
        }
        else
        {
            // During that guide step, this gid is passed as a bare gid with a null record instead
            // of the owned record.
            if ((viewFragment.gid == 32100013)
                 && (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null)
                 && (App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "middle/ArtifactCombineItem/NewguideFragmentPiece2"))
            {
                ArtifactFragmentInfoFrame.Instance.ViewFragment = null;
                ArtifactFragmentInfoFrame.Instance.Gid = 32100013;
            }
            else
            {
                ArtifactFragmentInfoFrame.Instance.ViewFragment = viewFragment;
                ArtifactFragmentInfoFrame.Instance.Gid = 0;
            }
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactFragmentInfoFrame);
        }

        // Runs after either branch. It matches a different arrow target than the check inside the
        // synthesis branch.
        if ((App.Game.NewbieGuideMgr.ActiveNewbieGuide != null)
            && (App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "middle/ArtifactCombineItem/NewguideFragmentPiece2"))
        {
            App.Game.NewbieGuideMgr.NextStep();
        }
    }

    /// <summary>
    /// Acts only on confirmation, opening the info frame for the remembered gid as an unowned
    /// fragment.
    /// </summary>
    public void OnConfirmBattle(bool confirm)
    {
        if (confirm)
        {
            ArtifactFragmentInfoFrame.Instance.ViewFragment = null;
            ArtifactFragmentInfoFrame.Instance.Gid = dontHaveFragmentGid;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactFragmentInfoFrame);

            if ((App.Game.NewbieGuideMgr.ActiveNewbieGuide != null)
                && (App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "middle/ArtifactCombineItem/NewguideFragmentPiece2"))
            {
                App.Game.NewbieGuideMgr.NextStep();
            }
        }
    }

    public void BuyStamina()
    {
        var dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        PBStoreConf storeConf = App.Game.ConfigureMgr.GetStoreItemConf((int)GlobalType.BeerItem, 0);
        DataSysShop dataSysShop = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop;

        // The mojo price is checked before the remaining sale count, so a player short of mojo
        // never sees the sold-out toast.
        int pay = dataSysShop.CalSingleShopItemMojo((int)GlobalType.BeerItem);
        if (!ShopFrame.Instance.HasEnoughMojo(pay, null))
        {
            ShopFrame.Instance.DealInsufficientMojo();
            return;
        }

        int leftSaleCount = ShopFrame.Instance.GetMaxBuyNumber((int)GlobalType.BeerItem);
        if (leftSaleCount <= 0)
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1474"), 0f);
            return;
        }

        // Requests exactly one beer item.
        HttpItemSender.SendBuyItemRequset((int)GlobalType.BeerItem, 0, 1, 0L);
    }

    public void UserItem()
    {
        DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        PBViewItem item = dataSysUser.GetItem((int)GlobalType.BeerItem);
        // A missing item and a zero count are treated the same way: a toast and no request.
        if((item == null) || (item.count <= 0))
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_655"), 0f);
            return;
        }

        HttpItemSender.SendPBItemUseMessage(item.id, 1, 0L);
        // Closes the button list frame right after sending, without waiting for a reply.
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonBtnListFrame, false);
    }
}
