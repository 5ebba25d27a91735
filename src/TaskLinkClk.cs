/*
 * When clicked, builds a TaskLinkClkMsg holding the Info of the TaskItem component on the linked
 * TaskItem object and sends it through the GUI message manager. Awake first copies enabled state
 * and that link from an attached XDataTaskLinkClk.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;

public class TaskLinkClk : MonoBehaviour {
	public GameObject TaskItem;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		LittleEmpire2.GameLogic.UI.TaskLinkClkMsg Msg = new LittleEmpire2.GameLogic.UI.TaskLinkClkMsg("TaskLinkClkMsg");
        Msg.Info = TaskItem.GetComponent<TaskItem>().Info;
        LittleEmpire2.App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(Msg);
		
	}

    void Awake()
    {
        XDataTaskLinkClk data = GetComponent<XDataTaskLinkClk>();
        if (data != null)
        {
            this.enabled = data.enabled;
            this.TaskItem = data.TaskItem;
        }
    }
}
