/*
 * When clicked, sends a ViewHerosMsg carrying the Info of the TopItem component on the linked
 * TopItem object to the GUI message manager. Awake copies enabled state and that link from an
 * XDataTopItemClk when present.
 */
using UnityEngine;

public class TopItemClk : MonoBehaviour {

	public GameObject TopItem;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		LittleEmpire2.GameLogic.UI.ViewHerosMsg Msg = new LittleEmpire2.GameLogic.UI.ViewHerosMsg("ViewHerosMsg");
		Msg.Item = TopItem.GetComponent<TopItem>().Info;
		LittleEmpire2.App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(Msg);
	}

    void Awake()
    {
        XDataTopItemClk data = GetComponent<XDataTopItemClk>();
        if (data != null)
        {
            this.enabled = data.enabled;
            this.TopItem = data.TopItem;
        }
    }
}
