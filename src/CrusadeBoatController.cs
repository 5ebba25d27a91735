using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;

/// <summary>
/// The crusade boat under the city's "CrusadeBoatController" object. NormalCamAI adds it and calls
/// DoEnter once the camera reaches the crusade start spot; while it is in play the crusade screens
/// leave through DoExit instead of closing the crusade frame themselves.
/// </summary>
public class CrusadeBoatController : MonoBehaviour
{
    /// <summary>
    /// The boat in play, null when none.
    /// </summary>
    public static CrusadeBoatController ActiveController { get; private set; }

    public void DoEnter()
    {
        ActiveController = this;
    }

    /// <summary>
    /// Takes the boat out of play and closes the crusade frame; playAnimation is handed on to the
    /// frame's DeActive.
    /// </summary>
    public void DoExit(bool playAnimation)
    {
        if (ActiveController == this)
            ActiveController = null;
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CrusadeFrame, playAnimation);
    }

    void OnDestroy()
    {
        if (ActiveController == this)
            ActiveController = null;
    }
}
