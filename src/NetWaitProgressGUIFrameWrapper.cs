/*
 * Animates a progress bar while NetWaitProgressGUIFrame reports a positive ReferNumber, filling
 * quickly at first and slowing near the end until ForceSetProgressBarFull sets the full width.
 * After ten seconds the description switches to a localized text.
 */
using UnityEngine;
using LittleEmpire2;

public class NetWaitProgressGUIFrameWrapper : MonoBehaviour {
	public GameObject Progress;
	public UILabel	Desc;
	private	 int totalBarWidth = 0;
    private float speed = 0.0f;
    private float startSpeed = 0.05f;
    private float process = 0.0f;

	// Use this for initialization
	void Start () {
        // totalBarWidth and speed are set only here, from the width of the bar's first child, and
        // only if ReferNumber is already positive.
        if (LittleEmpire2.GameLogic.UI.NetWaitProgressGUIFrame.Instance.ReferNumber > 0)
        {
            Progress.SetActive(true);
            totalBarWidth = Progress.transform.GetChild(0).GetComponent<UISprite>().width;
            speed = startSpeed;
            process = 0;
        }
		
		if(string.IsNullOrEmpty(LittleEmpire2.GameLogic.UI.NetWaitProgressGUIFrame.Instance.addDesc) == false)
		{
			Desc.text = LittleEmpire2.GameLogic.UI.NetWaitProgressGUIFrame.Instance.addDesc;
		}
		
		// Invoke looks the method up by name, so this string must match ChangeNetMaybeTimeoutText.
		this.Invoke("ChangeNetMaybeTimeoutText", 10.0f);
	}
	
	private void ChangeNetMaybeTimeoutText()
	{
		Desc.text = MultilanguageMgr.GetMutiText("text_2010");
	}
	
	// Update is called once per frame
	void Update () {
		if(LittleEmpire2.GameLogic.UI.NetWaitProgressGUIFrame.Instance.ReferNumber > 0)
		{
			// Speed is per frame, not per second. At 0.05 the bar reaches 0.5 in ten frames, after
			// which each threshold cuts the step, down to 0.05/128 ≈ 0.0004 above 0.97.
			if(process > 0.97f) speed = startSpeed / 128.0f;
			else if(process > 0.93f) speed = startSpeed / 64.0f;
			else if(process > 0.9f) speed = startSpeed / 8.0f;
	        else if(process > 0.85f) speed = startSpeed / 6.0f;
			else if(process > 0.8f) speed = startSpeed / 5.0f;
            else if(process > 0.7f) speed = startSpeed / 4.0f;
            else if(process > 0.6f) speed = startSpeed / 3.0f;
            else if(process > 0.5f) speed = startSpeed / 2.0f;
            
            process += speed;
            if (process > 1.0f)
				process = 1.0f;
            int barWid = (int)(totalBarWidth * process);
			
			// The width only ever grows; a smaller computed width is ignored.
			if(barWid > Progress.GetComponent<UISprite>().width) Progress.GetComponent<UISprite>().width = barWid;
		}
	}

	public void ForceSetProgressBarFull()
	{
		Progress.GetComponent<UISprite>().width = totalBarWidth;
	}
	
	private void Awake()
	{
		XDataNetWaitProgressGUIFrameWrapper xData	= this.GetComponent<XDataNetWaitProgressGUIFrameWrapper>();
		if(xData != null)
		{
			enabled 		= xData.enabled;
			Progress		= xData.Progress;
			Desc			= xData.Desc;
		}
	}
}
