/*
 * Runs a castle panel with four grids of spawned entries: heroes, soldiers, sciences and items.
 * Each Add method clones a template, parents it under its grid, initialises it by SendMessage,
 * asks the grid to relayout and records the clone in a dictionary keyed by hero object or id.
 * CastleObjsClear destroys and empties all four dictionaries. Start shows the return-warrior
 * button only while the crusade frame is active and the user's crusade still has soldiers.
 * Pressing that button opens a confirm dialog whose callbacks either send a crusade status reset
 * and close the frames, or just close the dialog.
 */
using System.Collections.Generic;
using UnityEngine;

using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.UI;

using view;
using config;
using LittleEmpire2.GameLogic.HttpMsgSender;

using LittleEmpire2.Base;

using LittleEmpire2.Base.Util;

public class CastleFrameWrapper : MonoBehaviour
{
	public GameObject Desc;
	public GameObject GridHero;
	public GameObject GridSoldier;
	public GameObject GridScience;
	public GameObject GridItem;
	public GameObject CastleHero;
	public GameObject CastleSoldier;
	public GameObject CastleScience;
	public GameObject CastleItem;

    public GameObject ReturnWarriorButton;
    
	/// <summary>
	/// Keyed by the hero view object itself, so adding the same instance twice makes Add throw.
	/// </summary>
	public Dictionary<PBViewHero, GameObject> HeroObjs = new Dictionary<PBViewHero, GameObject>();
	public Dictionary<int, GameObject> SoldierObjs = new Dictionary<int, GameObject>();
	public Dictionary<int, GameObject> ScienceObjs = new Dictionary<int, GameObject>();
	public Dictionary<int, GameObject> ItemObjs = new Dictionary<int, GameObject>();
	
	void Awake()
	{
		// HeroObjs is not taken from XData, so it always remains the dictionary created on this
		// component.
		XDataCastleFrameWrapper XData = GetComponent<XDataCastleFrameWrapper>();
		if(XData != null)
		{
			enabled = XData.enabled;
			Desc = XData.Desc;
			SoldierObjs = XData.SoldierObjs;
			ScienceObjs = XData.ScienceObjs;
			ItemObjs = XData.ItemObjs;
			GridHero = XData.GridHero;
			GridSoldier = XData.GridSoldier;
			GridScience = XData.GridScience;
			GridItem = XData.GridItem;
			this.CastleHero = XData.CastleHero;
			this.CastleSoldier = XData.CastleSoldier;
			this.CastleScience = XData.CastleScience;
			this.CastleItem = XData.CastleItem;
			ReturnWarriorButton = XData.ReturnWarriorButton;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
        // The button is changed only when the crusade frame is active and a crusade exists.
        // Otherwise it keeps whatever state the scene gave it.
        if(App.Game.GUIFrameMgr.IsActive( (int)GameFrameID.CrusadeFrame) == true)
        {
            DataSysUser DataUser =  App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            PBViewCrusade Crusade = DataUser.ViewUser.crusade;
            if(Crusade != null)
            {
                if(Crusade.soldiers.Count > 0)
                    ReturnWarriorButton.SetActive(true);
                else
                    ReturnWarriorButton.SetActive(false);
            }
        }
	}
    
    void ReturnWarrior()
    {
        // Opens the shared common dialog with localized texts and passes ReturnWarriorConfirm and
        // CancelConfirm as its callbacks. The empty strings and null fill the remaining
        // parameters.
        UICommon.ShowCommonDlg(MultilanguageMgr.GetMutiText("text_1141"), false, string.Empty, string.Empty, string.Empty, string.Empty, 
		                       MultilanguageMgr.GetMutiText("text_173"), MultilanguageMgr.GetMutiText("text_98"),string.Empty, null, ReturnWarriorConfirm, CancelConfirm);    
    }
    
    public void ReturnWarriorConfirm()
    {
        // Sends the NOT_STARTED status with null extra arguments, then closes the dialog before
        // closing the castle frame.
        HttpCrusadeSender.SendPBCrusadeChangeStatusMessage( (int)ECrusadeStatus.ECrusadeStatus_NOT_STARTED, null, null);	
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame, false);
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CastleFrame, false);
	}
    
    public void CancelConfirm()
    {
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame, false);
    }
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	private void CastleObjsClear()
	{
		if(HeroObjs.Count != 0)
		{
			foreach(GameObject Elem in HeroObjs.Values)
			{
				Destroy(Elem);
			}
		}
		
		// Destroy is deferred to the end of the frame, so the cleared objects stay visible for the
		// rest of this frame.
		HeroObjs.Clear();
		
		if(SoldierObjs.Count != 0)
		{
			foreach(GameObject Elem in SoldierObjs.Values)
			{
				Destroy(Elem);
			}
		}

		SoldierObjs.Clear();		
		
		if(ScienceObjs.Count != 0)
		{
			foreach(GameObject Elem in ScienceObjs.Values)
			{
				Destroy(Elem);
			}
		}

		ScienceObjs.Clear();		
		
		if(ItemObjs.Count != 0)
		{
			foreach(GameObject Elem in ItemObjs.Values)
			{
				Destroy(Elem);
			}
		}

		ItemObjs.Clear();
		
	}

	
	private void AddHeroObjs( PBViewHero Hero)
	{
		GameObject NewItem = Instantiate(this.CastleHero);
		NewItem.SetActive(true);		
		
		NewItem.transform.parent = GridHero.transform;
		NewItem.transform.localPosition = Vector3.zero;
		NewItem.transform.localScale = Vector3.one;

		
		// SendMessage calls InitCastleHero by name on every component of the clone. With the
		// default options, a clone that has no receiver logs an error.
		NewItem.SendMessage("InitCastleHero", Hero);
		
		UIGrid GridCom = GridHero.GetComponent<UIGrid>();
		// repositionNow makes the grid lay out its children on its next update rather than
		// immediately.
		GridCom.repositionNow = true;
		
		HeroObjs.Add(Hero, NewItem );
		
		
		// Hero and soldier additions reset their scroll view to its start, while science and item
		// additions do not.
		GameObject GridParent = GridHero.transform.parent.gameObject;
		UIScrollView GridParentScroll   = GridParent.GetComponent<UIScrollView>();
		GridParentScroll.ResetPosition();
		
	}
	
	private void AddSoldierObjs( int SoldierId)
	{
		GameObject NewItem = Instantiate(this.CastleSoldier);
		NewItem.SetActive(true);		
		
		NewItem.transform.parent = GridSoldier.transform;
		NewItem.transform.localPosition = Vector3.zero;
		NewItem.transform.localScale = Vector3.one;

		
		NewItem.SendMessage("InitCastleSoldier", SoldierId);
		
		UIGrid GridCom = GridSoldier.GetComponent<UIGrid>();
		GridCom.repositionNow = true;
		
		// A duplicate soldier id makes Add throw after the clone has already been placed in the
		// grid. The same holds for science and item ids below.
		SoldierObjs.Add( SoldierId, NewItem );
		
		
		GameObject GridParent = GridSoldier.transform.parent.gameObject;
		UIScrollView GridParentScroll   = GridParent.GetComponent<UIScrollView>();
		GridParentScroll.ResetPosition();
	}
	
	private void AddScienceObjs( int ScienceId)
	{
		GameObject NewItem = Instantiate(this.CastleScience);
		NewItem.SetActive(true);		
		
		NewItem.transform.parent = GridScience.transform;
		NewItem.transform.localPosition = Vector3.zero;
		NewItem.transform.localScale = Vector3.one;

		
		NewItem.SendMessage("InitCastleScience", ScienceId);
		
		UIGrid GridCom = GridScience.GetComponent<UIGrid>();
		GridCom.repositionNow = true;
		
		ScienceObjs.Add( ScienceId, NewItem );
	}
	
	private void AddItemObjs( int ItemId)
	{
		GameObject NewItem = Instantiate(this.CastleItem);
		NewItem.SetActive(true);		
		
		NewItem.transform.parent = GridItem.transform;
		NewItem.transform.localPosition = Vector3.zero;
		NewItem.transform.localScale = Vector3.one;

		
		NewItem.SendMessage("InitCastleItem", ItemId);
		
		UIGrid GridCom = GridItem.GetComponent<UIGrid>();
		GridCom.repositionNow = true;
		
		ItemObjs.Add( ItemId, NewItem );
	}
}
