using System;
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using view;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base;
using LBE;
#if SOCIAL_LIBRARY_DEFINED
using SocialLib;
#endif
using LittleEmpire2;

public class RequestListFrameWrapper : MonoBehaviour
{

    public GameObject Grid;
    private GameObject GridClone;
    public GameObject FriendItemObj;
    public Dictionary<InviteUserInfo, GameObject> ObjInviteUsers = new Dictionary<InviteUserInfo, GameObject>();

    // Use this for initialization
    void Start()
    {
    }
    private void ClearInviteUsers()
    {
        if (ObjInviteUsers.Count == 0)
        {
            return;
        }
        foreach (GameObject obj in ObjInviteUsers.Values)
        {
            UnityEngine.Object.Destroy(obj);
        }
        if (GridClone)
        {
            Destroy(GridClone);
            GridClone = null;
        }
        ObjInviteUsers.Clear();

    }

    private void InitFriendItemGrid()
    {
        if (GridClone == null)
        {
            GridClone = UnityEngine.Object.Instantiate(Grid);
            GridClone.transform.parent = Grid.transform.parent;
            GridClone.SetActive(true);
            GridClone.transform.localScale = Vector3.one;
            GridClone.transform.localPosition = Grid.transform.localPosition;
        }
    }

    private void AddInviteUserItem(InviteUserInfo Info)
    {
        InitFriendItemGrid();
        GridClone.gameObject.SetActive(true);

        GameObject UserItem = UnityEngine.Object.Instantiate(FriendItemObj);
        UserItem.SetActive(true);
        UserItem.transform.parent = GridClone.transform;
        UserItem.transform.localPosition = Vector3.zero;
        UserItem.transform.localScale = Vector3.one;
        UserItem.SendMessage("InitInviteUserItem", Info);

        UIGrid grid = GridClone.GetComponent<UIGrid>();
        grid.repositionNow = true;

        ObjInviteUsers.Add(Info, UserItem);

        InvalidatePanel();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void InvalidatePanel()
    {
        Invoke("InvalidatePanelImpl", 0.001f);
    }

    private void InvalidatePanelImpl()
    {
        UIPanel panel = this.GetComponent<UIPanel>();
        panel.SetDirty();
    }

    private void RefreshAllianceApplyList()
    {
        InitFriendItemGrid();
        GridClone.gameObject.SetActive(true);

        DataSysUser dataSysUser = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        foreach (PBViewUserSimple user in dataSysUser.ViewUser.alliance.applicant)
        {
            InviteUserInfo Info = new InviteUserInfo();
            Info.User = user;

            GameObject UserItem = UnityEngine.Object.Instantiate(this.FriendItemObj);
            UserItem.SetActive(true);
            UserItem.transform.parent = GridClone.transform;
            UserItem.transform.localPosition = Vector3.zero;
            UserItem.transform.localScale = Vector3.one;
            UserItem.SendMessage("InitAllianceApplyItem", user);

            UIGrid grid = GridClone.GetComponent<UIGrid>();
            grid.repositionNow = true;

            ObjInviteUsers.Add(Info, UserItem);

            InvalidatePanel();
        }
    }

    void Awake()
    {
        XDataRequestListFrameWrapper xData =
             this.gameObject.GetComponent<XDataRequestListFrameWrapper>();
        if (xData != null)
        {
            this.enabled = xData.enabled;
            Grid = xData.Grid;
            FriendItemObj = xData.FriendItemObj;
        }
        Grid.SetActive(false);
    }
}
