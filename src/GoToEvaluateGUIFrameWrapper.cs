/*
 * Handles the buttons of an evaluation prompt. OnNow reports to the server and, when the reply is
 * non-null, closes the frame and opens GoToEvaluateGUIFrame.Instance.commentUrl; OnLater and
 * OnRefuse only close the frame.
 */
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using UnityEngine;
using LittleEmpire2.GameLogic.HttpMsgSender;
using rpc;
using LittleEmpire2;
using LittleEmpire2.GameLogic;


public class GoToEvaluateGUIFrameWrapper : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Awake () {
		XDataGoToEvaluateGUIFrameWrapper data = GetComponent<XDataGoToEvaluateGUIFrameWrapper>();
		if (data != null) {
			enabled = data.enabled;
		}
	}

    public void OnNow()
    {
        Debug.Log(GoToEvaluateGUIFrame.Instance.commentUrl);
        // On a null reply the frame stays open and no page is opened.
        Http_Login_Sender.SendGotoEvaluateMessage(delegate(PBBaseMessage req, PBBaseMessage msg)
        {
            if( null != msg )
            {
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.GoToEvaluateGUIFrame, false);
                Application.OpenURL(GoToEvaluateGUIFrame.Instance.commentUrl);
            }
        });
    }

    public void OnLater()
    {
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.GoToEvaluateGUIFrame, false);
    }

    public void OnRefuse()
    {
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.GoToEvaluateGUIFrame, false);
    }
}
