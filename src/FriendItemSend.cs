/*
 * On click, sends a FriendSentPowerMsg carrying the user id from the linked FriendItem's FInfo.
 * Before sending, it stores that entry's Index as FriendsFrame's Offset.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2;

public class FriendItemSend : MonoBehaviour {

    public GameObject Item = null;
	// Use this for initialization
	void Start () {
	
	}


	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {

        FriendSentPowerMsg msg = new FriendSentPowerMsg("FriendSentPowerMsg");
        msg.Id=Item.GetComponent<FriendItem>().FInfo.User.id;
        // Offset is written before SendMsg, so it already holds the clicked entry's Index when the
        // message is sent.
        FriendsFrame.Instance.Offset = Item.GetComponent<FriendItem>().FInfo.Index;
        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(msg);
    }
    #region implement interface   当快速方式时初始化行为

    void Awake()
    {
        XDataFriendItemSend xdata = GetComponent<XDataFriendItemSend>();

        if (null != xdata)
        {
            this.enabled = xdata.enabled;

            this.Item = xdata.Item;
        }
    }
    #endregion
}
