/*
 * Delete button for a row. On click it sends a DelRequestMsg with the user id read from IInfo of
 * the FriendItem on Item. IInfo is set only by the invite and alliance-applicant initializers.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2;

public class FriendItemDel : MonoBehaviour
{
    public GameObject Item;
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
        DelRequestMsg msg = new DelRequestMsg("DelRequestMsg");
        msg.Id = Item.GetComponent<FriendItem>().IInfo.User.id;
        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(msg);
    }


    void Awake()
    {
        XDataFriendItemDel config = GetComponent<XDataFriendItemDel>();
        if (config != null)
        {
            enabled = config.enabled;
		
            Item = config.Item;
		
        }	
    }
}
