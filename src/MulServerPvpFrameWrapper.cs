/*
 * Button handlers for the frame registered as MulServerPvpFrame. OnTalkBtn and OnHeroBtn set a
 * static flag on the target frame before activating it, so the flag is in place when that frame
 * opens. Awake copies the enabled state from an XData component.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using view;

public class MulServerPvpFrameWrapper : MonoBehaviour
{
    void Start()
    {
    
    }

    void Update()
    {
    
    }

    void OnDetail()
    {
         
    }

	void GoBackToCity()
    {
        // The return to the city runs as the callback of the fade.
        FadingFrame.Instance.Show(() =>
	    {
	        // Only a BuildingState leaves the cross-arena field; the frame switch and flag reset
	        // still happen for any other state.
	        BuildingState state = App.Game.GameStateMgr.ActiveState as BuildingState;
	        if (state != null)
	        {
	            state.PopFromCrossArenaField();		        
	        }
	        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.MulServerPvpFrame);
	        App.Game.GUIFrameMgr.Active((int)GameFrameID.MainUIFrame);
	        FightHeroPrepareFrame.viewMulServerPvpHeros = false;
	    });
    }

    void OnTalkBtn()
    {
        TalkFrame.IsCrossArena = true;
        App.Game.GUIFrameMgr.Active((int)GameFrameID.TalkFrame);
    }

    void OnHeroBtn()
    {
        HeroListFrame.viewMulServerPvpHeros = true;
        App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroListFrame);
    }

    void Awake()
    {
        XDataMulServerPvpFrameWrapper NewWrapper = GetComponent<XDataMulServerPvpFrameWrapper>();
        if (NewWrapper != null)
        {
            enabled = NewWrapper.enabled;
        }

    }
}
