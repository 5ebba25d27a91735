/*
 * Shows a fight-round banner in which every label carries the same text, and deactivates its own
 * frame two seconds after it starts; Awake can take its settings from a sibling data component.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;

public class FightRoundFrameWrapper : MonoBehaviour
{
	public UILabel[] RoundText = null;
	
	// Use this for initialization
	void Start () 
	{
		Invoke("CloseUI",2.0f);
	}
	
	void CloseUI()
	{
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.FightRoundFrame, false);
	}
	
	void SetRoundText(string text)
	{
		foreach(UILabel tLabel in RoundText)
		{
			tLabel.text = text;
		}
	}
	
	void Awake() 
	{
		XDataFightRoundFrameWrapper tXData = GetComponent<XDataFightRoundFrameWrapper>();
		if (tXData != null)
		{
			this.enabled = tXData.enabled;
			RoundText = tXData.RoundText;
		}
	}
}
