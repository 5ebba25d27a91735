/*
 * Relays fade animation events for the fading frame. SetFadeInCallback stores an action,
 * OnFadingIn invokes it if one is set, and OnFadingOut deactivates the frame. Awake copies only
 * the enabled flag from a sibling XData component.
 */
using LittleEmpire2.GameLogic.UI.FrameAssistantScript;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using System;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;

public class FadingFrameWrapper : MonoBehaviour
{
    private System.Action fadeInCallback;

    void Start () 
	{
	}

	#region 界面迁移修改
    XDataFadingFrameWrapper baseType;
    private void Awake()
    {
        baseType = this.GetComponent<XDataFadingFrameWrapper>();
        if (baseType != null)
        {
            this.enabled = baseType.enabled;
        }
    }
    #endregion

    public void SetFadeInCallback(System.Action fadeInCallback)
    {
        // Replaces any earlier callback. The stored action stays in place and is invoked again on
        // every later fade-in.
        this.fadeInCallback = fadeInCallback;
    }

    public void OnFadingIn()
    {
        if (fadeInCallback != null)
            fadeInCallback();
    }

    public void OnFadingOut()
    {
        // Deactivates the frame once the fade-out finishes.
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.FadingFrame, true);
    }
}
