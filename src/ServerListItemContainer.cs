/*
 * Lays out one row of the server list from a ServerListCombineItem. Type 0 is a row of servers
 * spread over the Items slots. Types 1 and 2 are section headers that show the same text in Text1
 * and Text2 over Background and hide every slot. Other type values leave the children as they
 * were. Awake takes its references from an XDataServerListItemContainer, when present.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using rpc;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI.Utils;
using System;
public class ServerListItemContainer : MonoBehaviour
{
    public UILabel Text1;
    public UILabel Text2;
    public UISprite Background;
    public GameObject[] Items;

    void InitiateByData(System.Object data)
    {
        ServerListCombineItem dataItem = (ServerListCombineItem)data;
        if (dataItem.type == 0)
        {
            // Header labels and the background are toggled only when both labels are assigned; the
            // slot handling below runs either way.
            if (null != Text1 && null != Text2)
            {
                Text1.gameObject.SetActive(false);
                Text2.gameObject.SetActive(false);
                Background.gameObject.SetActive(false);
            }

            // Slots beyond itemList are hidden: with four Items and two servers, slots 0 and 1 are
            // refreshed and shown, and slots 2 and 3 are hidden. Servers beyond Items.Length are
            // not shown.
            for (int i = 0; i < Items.Length; ++i)
            {
                if (i < dataItem.itemList.Count)
                {
                    Items[i].SetActive(true);
                    Items[i].GetComponent<ServerListItem>().Refresh(dataItem.itemList[i]);
                }
                else
                {
                    Items[i].SetActive(false);
                }
            }
        }
        else if (dataItem.type == 1)
        {
            // Types 1 and 2 differ only in the text key used for both labels.
            if (null != Text1 && null != Text2)
            {
                Text1.gameObject.SetActive(true);
                Text2.gameObject.SetActive(true);
                Background.gameObject.SetActive(true);

                Text1.text = MultilanguageMgr.GetMutiText("text_309");
                Text2.text = MultilanguageMgr.GetMutiText("text_309");
            }

            for (int i = 0; i < Items.Length; ++i)
            {
                Items[i].SetActive(false);
            }
        }
        else if (dataItem.type == 2)
        {
            if (null != Text1 && null != Text2)
            {
                Text1.gameObject.SetActive(true);
                Text2.gameObject.SetActive(true);
                Background.gameObject.SetActive(true);

                Text1.text = MultilanguageMgr.GetMutiText("text_310");
                Text2.text = MultilanguageMgr.GetMutiText("text_310");
            }

            for (int i = 0; i < Items.Length; ++i)
            {
                Items[i].SetActive(false);
            }
        }

        // The off-on toggle fires OnDisable and OnEnable on this row's components and leaves it
        // active.
        this.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
    }

    void Awake()
    {
        XDataServerListItemContainer _dataBase = this.GetComponent<XDataServerListItemContainer>();
        if (_dataBase != null)
        {
            this.enabled = _dataBase.enabled;
            this.Text1 = _dataBase.Text1;
            this.Text2 = _dataBase.Text2;
            this.Background = _dataBase.Background;
            this.Items = _dataBase.Items;
        }
    }
}
