/*
 * One entry in the server picker. Refresh shows the server name and at most one state badge chosen
 * by hotType. A click sends a "SelectServer" QuickParamMsg carrying the server's id through the
 * GUI message manager. Refresh must run before any click, since the id comes from the stored
 * ServerItem. Awake takes its label references from an XDataServerListItem, when present.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2;

public class ServerListItem : MonoBehaviour
{
    public UILabel serName;
    public UILabel state_1;
    public UILabel state0;
    public UILabel state1;

    private ServerItem myItem;

	public void Refresh(ServerItem item)
    {
        myItem = item;

        serName.text = item.serverName;
        // Badges are shown by toggling the labels' GameObjects: HOT uses state0, NEW uses state1
        // and DEV uses state_1, and any other value hides all three.
        switch (item.hotType)
        {
            case (int)ServerState.HOT:
                state0.text = MultilanguageMgr.GetMutiText("text_995");
                state_1.gameObject.SetActive(false);
                state0.gameObject.SetActive(true);
                state1.gameObject.SetActive(false);
                break;
            case (int)ServerState.NEW:
                state1.text = MultilanguageMgr.GetMutiText("text_994");
                state_1.gameObject.SetActive(false);
                state0.gameObject.SetActive(false);
                state1.gameObject.SetActive(true);
                break;
            case (int)ServerState.DEV:
                state_1.text = MultilanguageMgr.GetMutiText("text_996");
                state_1.gameObject.SetActive(true);
                state0.gameObject.SetActive(false);
                state1.gameObject.SetActive(false);
                break;
            default:
                state_1.gameObject.SetActive(false);
                state0.gameObject.SetActive(false);
                state1.gameObject.SetActive(false);
                break;
        }
    }

    void OnClick()
    {
        QuickParamMsg msg = new QuickParamMsg("SelectServer");
        // Only the integer slot of the message is filled, with the server id.
        msg._int = myItem.serverId;
        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(msg);
    }

    void Awake()
    {
        XDataServerListItem _dataBase = this.GetComponent<XDataServerListItem>();
        if (_dataBase != null)
        {
            this.enabled = _dataBase.enabled;
            this.serName = _dataBase.serName;
            this.state_1 = _dataBase.state_1;
            this.state0 = _dataBase.state0;
            this.state1 = _dataBase.state1;
        }
    }
}
