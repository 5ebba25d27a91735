/*
 * Sends a request to collect a friend's gift when this object is clicked. The friend and gift ids
 * come from the FriendItem on the linked Item, and they are posted as a FriendGetPowerMsg through
 * the GUI message manager.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2;

public class FriendItemGet : MonoBehaviour
{
    public GameObject Item = null;
    // Use this for initialization
    void Start()
    {

    }


    // Update is called once per frame
    void Update()
    {
        
    }

    void OnClick()
    {
        FriendGetPowerMsg msg = new FriendGetPowerMsg("FriendGetPowerMsg");
        // Item must be set and must carry a FriendItem whose BInfo.Gift is filled. Otherwise these
        // lookups throw.
        msg.Id =Item.GetComponent<FriendItem>().BInfo.Gift.friendId;
        msg.GiftId = Item.GetComponent<FriendItem>().BInfo.Gift.giftId;
        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(msg);
    }
    #region implement interface   当快速方式时初始化行为

    void Awake()
    {
        XDataFriendItemGet xdata = GetComponent<XDataFriendItemGet>();

        if (null != xdata)
        {
            this.enabled = xdata.enabled;

            this.Item = xdata.Item;

            
        }
    }
    #endregion
}
