/*
 * Shows the version update prompt from the static VersionUpdateFrame settings and handles its two
 * buttons. A forced upgrade hides the close button and, when the link is followed, leaves the
 * frame up and returns to login unless a bundle download state is active; an optional upgrade just
 * closes the frame.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.GameState;

public class VersionUpdateFrameWrapper : MonoBehaviour {

    public GameObject CloseButton;
    public UILabel Desc; 

    void Init()
    {
        CloseButton.SetActive(!VersionUpdateFrame.mustUpgrade);

        // Server text, when present, replaces both built-in messages.
        if (string.IsNullOrEmpty(VersionUpdateFrame.serverText))
        {
            if (VersionUpdateFrame.mustUpgrade)
            {
                Desc.text = MultilanguageMgr.GetMutiText("text_1004"); 
            }
            else
            {
                Desc.text = MultilanguageMgr.GetMutiText("text_1003");
            }
        }
        else
            Desc.text = VersionUpdateFrame.serverText;
    }

    public void GoIntoGame()
    {
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.VersionUpdateFrame);
        // If the active state is a bundle download, its download is started after the frame
        // closes.
        if (App.Game.GameStateMgr.ActiveState is BundleDownLoadState)
        {
            ((BundleDownLoadState)App.Game.GameStateMgr.ActiveState).StartDownload();
        }
    }

    public void GoToUrl()
    {
        if (VersionUpdateFrame.mustUpgrade)
        {
            if (!(App.Game.GameStateMgr.ActiveState is BundleDownLoadState))
            {
                App.Game.OnBackToLogin();
                App.Game.GameStateMgr.SwitchTo(GameStateID.ST_LOGIN, new LoginStateParam(), true);
            }
        }
        else
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.VersionUpdateFrame);
        }
        // The link opens in both cases.
        Application.OpenURL(VersionUpdateFrame.url);
    }

    void Awake()
    {
        XDataVersionUpdateFrameWrapper data = GetComponent<XDataVersionUpdateFrameWrapper>();
        if (data != null)
        {
            enabled = data.enabled;
            CloseButton = data.CloseButton;
            Desc = data.Desc;
        }
    }
}
