/*
 * Awake takes the enabled state and Desc from an XDataMessageBoxFrameWrapper when one is present;
 * SetMessageBoxDesc writes the given text into Desc's UILabel.
 */
using LittleEmpire2;
using UnityEngine;

public class MessageBoxFrameWrapper : MonoBehaviour
{
    public GameObject Desc;

	void Start()
	{
	
	}

	void SetMessageBoxDesc(string Text)
	{
		UILabel DescString = Desc.GetComponent<UILabel>();
		DescString.text = Text;
	}

	void Update () {
	
	}

	void Awake()
	{
		XDataMessageBoxFrameWrapper NewWrapper = GetComponent<XDataMessageBoxFrameWrapper>();
		if (NewWrapper != null)
		{
			enabled = NewWrapper.enabled;
			Desc = NewWrapper.Desc;
		}
		
	}
}
