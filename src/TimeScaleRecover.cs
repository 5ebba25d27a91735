/*
 * Clicking resumes paused time: at time scale zero it sets the scale to one and calls
 * ResetSkillGuide on ancestors, unless an assigned Indictor is inactive.
 */
using UnityEngine;

public class TimeScaleRecover : MonoBehaviour 
{
	public GameObject Indictor;

	void OnClick()
	{
		if(null != Indictor && !Indictor.activeSelf)
		{
			return;
		}
		if (Time.timeScale == 0)
		{
	        Time.timeScale = 1;
			SendMessageUpwards("ResetSkillGuide");
		}
	}

    void Awake()
    {
        XDataTimeScaleRecover data = GetComponent<XDataTimeScaleRecover>();
        if (data != null)
        {
            this.enabled = data.enabled;
            this.Indictor = data.Indictor;
        }
    }
}
