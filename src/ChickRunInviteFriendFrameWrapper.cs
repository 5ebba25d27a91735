/*
 * Lists the user's friends who have not yet been invited to the chicken run, grouped four to a row
 * in an infinite scrolling list. OnEnable finds the list populator among the children. InitUI
 * filters friends against the chicken-run data system's invited set, splits them into chunks and
 * hands the chunks to the populator, then defers a panel redraw. StartConfirm sends the invite
 * list kept on the ChickRunInviteFriendFrame instance, and CloseUI deactivates the frame and plays
 * a sound.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;

using view;
using config;
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.HttpMsgSender;

public class ChickRunInviteFriendFrameWrapper : MonoBehaviour
{
	public GameObject Grid;
	public GameObject FriendItemObj;
    public UILabel SelNum;

    private LittleEmpire2.Base.InfiniteList.InfiniteListPopulator listPopulator;

	void Awake()
	{
		XDataChickRunInviteFriendFrameWrapper XData = GetComponent<XDataChickRunInviteFriendFrameWrapper>();
		if(XData != null)
		{
			enabled = XData.enabled;
			Grid = XData.Grid;
			FriendItemObj = XData.FriendItemObj;
			SelNum = XData.SelNum;
		}
	}

    void OnEnable()
	{
        // Looked up again on each enable. InitUI uses it, so InitUI must run after OnEnable has
        // found it.
        listPopulator = gameObject.GetComponentInChildren<LittleEmpire2.Base.InfiniteList.InfiniteListPopulator>();
	}

    private void CloseUI()
    {
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ChickRunInviteFriendFrame, false);
        App.SoundMgr.Play(AudioResources.bubble, false);
	}

    private void StartConfirm()
    {
        HttpChickenRunSender.SendChickenRunInvite(ChickRunInviteFriendFrame.Instance.InviteFriends);
    }


    private void InitUI()
    {
		DataSysChickenRun dsChickenRun = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN) as DataSysChickenRun;
		DataSysUser dsUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		DataSysFriends dsFriends = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
		
        List<PBViewUserSimple> SortedList = new List<PBViewUserSimple>();
        
        foreach (var item in dsFriends.Friends.Values)
		{
            // A friend whose id is already in InvitedFriends is skipped and logged, so only
            // uninvited friends reach the list.
            if (dsChickenRun.InvitedFriends.Contains(item.User.id))
			{
                Logger.LogCyan("InvitedFriends.Contains:" + item.User.id);
                continue;
            }

			SortedList.Add( item.User );
        }

        ArrayList SourceData = new ArrayList();
        int i = 0, Count = SortedList.Count;
		List<PBViewUserSimple> Element = new List<PBViewUserSimple>();
        foreach(PBViewUserSimple SP in SortedList)
        {
			Element.Add(SP);
            i++;
            // A chunk closes at every fourth friend and at the last one, so 10 friends give rows
            // of 4, 4 and 2. No friends gives an empty SourceData.
            if(i % 4 == 0 || i == Count)
            {
                SourceData.Add(Element);
                // A new list is started only when more friends follow, so the last added chunk is
                // never replaced.
                if(i != Count )
                	Element = new List<PBViewUserSimple>();
            }
        }
        // SourceData holds one List<PBViewUserSimple> per row.
        listPopulator.InitTableView(SourceData, 0);
        InvalidatePanel();
	}
    void InvalidatePanel()
    {
		// The small delay lets the populator build its rows before the panel is marked for redraw.
		Invoke("InvalidatePanelImpl", 0.001f);
	}
	
	void InvalidatePanelImpl() 
	{
		gameObject.GetComponent<UIPanel>().SetDirty();
	}
}
