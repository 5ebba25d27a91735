/*
 * Fills a row of two FriendItem slots from a list of FriendInfo, and hides the second slot when
 * only one friend is given. Awake rebuilds Items from a sibling XDataFriendItemGroup, adding a
 * FriendItem to any referenced object that lacks one.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;

public class FriendItemGroup : MonoBehaviour
{
    public FriendItem[] Items = null;

    // Use this for initialization
    void Start()
    {
    }
    void Update()
    {
        
    }

    void InitiateByData(object data)
    {
        System.Collections.Generic.List<FriendInfo> list = (System.Collections.Generic.List<FriendInfo>)data;

        // Both slots are shown first, so a slot hidden by an earlier one-friend call comes back.
        Items[0].gameObject.SetActive(true);
        Items[1].gameObject.SetActive(true);

        // Counts other than 1 and 2 leave both slots active with their earlier contents.
        if (list.Count == 2)
        {
            Items[0].InitFriendItem(list[0]);
            Items[1].InitFriendItem(list[1]);
        }
        else if (list.Count == 1)
        {
            Items[0].InitFriendItem(list[0]);

            Items[1].gameObject.SetActive(false);
        }

    }
    #region implement interface   当快速方式时初始化行为

    void Awake()
    {
        XDataFriendItemGroup xdata = GetComponent<XDataFriendItemGroup>();

        if (null != xdata)
        {
            this.enabled = xdata.enabled;

            this.Items = new FriendItem[xdata.Items.Length];
            // Null entries in the XData array leave the matching slot null.
            for (int i = 0; i < xdata.Items.Length; ++i)
            {
                if (null != xdata.Items[i])
                {
                    Items[i] = xdata.Items[i].gameObject.GetComponent<FriendItem>();
                    if(null == Items[i])
                    {
                        Items[i] = xdata.Items[i].gameObject.AddComponent<FriendItem>();
                    }
                }
            }
        }
        
    }
    #endregion
}
