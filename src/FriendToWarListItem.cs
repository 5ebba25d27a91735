/*
 * Lays out up to four FriendToWarItem cards in a row from a list of friend heroes. Awake seeds the
 * slot array with ItemObj as the first slot plus three empty ones. InitiateByData clones ItemObj
 * into each empty slot, spacing clones 216 units apart on x, then shows and fills one slot per
 * friend and hides the rest.
 */
using UnityEngine;

public class FriendToWarListItem : MonoBehaviour
{
    public GameObject ItemObj = null;

    private GameObject[] items;
   
    void InitiateByData(object data)
    {
        System.Collections.Generic.List<rpc.PBCrusadeFriendMessage.FriendHero> friends = (System.Collections.Generic.List<rpc.PBCrusadeFriendMessage.FriendHero>)data;

        for (int i = 0; i < items.Length; ++i)
        {
            if (items[i] == null)
            {
                GameObject go = Instantiate(ItemObj);
                go.transform.parent = transform;
                go.transform.localPosition = new Vector3(ItemObj.transform.localPosition.x + i * 216, 0, 0);
                go.transform.localScale = Vector3.one;
                items[i] = go;
            }

            // Friends beyond the fourth are not shown, and slots without a friend are hidden.
            if (i < friends.Count)
            {
                items[i].SetActive(true);
                items[i].GetComponent<FriendToWarItem>().InitFriendItem(friends[i]);
            }
            else
            {
                items[i].SetActive(false);
            }
        }
        
    }
    #region implement interface   当快速方式时初始化行为

    void Awake()
    {
        XDataFriendToWarListItem xdata = GetComponent<XDataFriendToWarListItem>();

        if (null != xdata)
        {
            this.enabled = xdata.enabled;

            this.ItemObj = xdata.ItemObj;
        }

        items = new GameObject[] { ItemObj, null, null, null };
    }
    #endregion
}
