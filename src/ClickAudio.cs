/*
 * Plays a click sound when the object is clicked, but only while the user data system's Sound
 * setting is on; Awake can copy the clip and enabled state from a sibling XDataClickAudio.
 */
using UnityEngine;

public class ClickAudio : MonoBehaviour
{
    public AudioClip audioClip;

	void OnClick()
	{
        // A clip loaded from Resources is kept in the field, so later clicks skip the load.
        if (audioClip == null)
			audioClip = Resources.Load("Audio/clickbutton") as AudioClip;
        if (audioClip != null)
        {
        LittleEmpire2.GameLogic.DataSystem.DataSysUser user = (LittleEmpire2.GameLogic.DataSystem.DataSysUser)LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER);
        if (user.Sound)
        {
					NGUITools.PlaySound(audioClip);
				}
		}
    }

	void Awake()
	{
		XDataClickAudio xData = GetComponent<XDataClickAudio>();
		if (null != xData)
		{
			this.enabled = xData.enabled;
            this.audioClip = xData.audioClip;
		}
	}
}
