/*
 * Validates a formation name typed into an input field. Only Latin letters and characters in the
 * Unicode range U+4E00 to U+9FA5 are accepted, and each counts as width 1 or 2. On confirm, the
 * total width must lie between 3 and 14 before the name is passed on.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;

public class FormationSetNameFrameWrapper : MonoBehaviour 
{
	private const int MAXLENGTH = 14;
	private const int MINLENGTH = 3;
	
	public UIInput InputName = null;
	private string currentName = string.Empty;
	
	private Regex regex = new Regex("[\u4e00-\u9fa5]");

	void Start ()
	{
	}
	
	void Update ()
	{		
	}
	
	bool CheckValidChar(char addChar)
	{
		if ((addChar >= 'A' && addChar <= 'Z')
		    || (addChar >= 'a' && addChar <= 'z'))
		{
			return true;
		}
		
		return regex.IsMatch(new string(addChar, 1));
	}
	
	int CalculateLength(char ch)
	{
		// Any character above 'z' counts as 2, so "ab" plus one ideograph has width 4. Seven
		// ideographs reach the limit of 14, and "abc" just meets the minimum of 3.
		return ch > 'z' ? 2 : 1;
	}
	
	int CalculateTotalLength(string str)
	{
		char[] chArray = str.ToCharArray();
		int totalLength = 0;		
		foreach (char ch in chArray)
		{
			totalLength += CalculateLength(ch);
		}
		return totalLength;
	}
	
	char OnTextValidate(string text, int charIdx, char addChar)
	{
		if (CheckValidChar(addChar))
		{
			// The width is measured on currentName, which OnTextChange keeps updated, not on the
			// text argument. Returning '\0' makes the input drop the typed character.
			if(CalculateTotalLength(currentName) + CalculateLength(addChar) <= MAXLENGTH)
				return addChar;
			else
			{
				UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_745"), 0f);
				return '\0';
			}
		}
		
		UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_741"), 0f);
		return '\0';
	}
	
	void InitUI()
	{
		InputName.value = FormationSetNameFrame.CurrentFormationName;
	}

	void OnTextChange()
	{
		currentName = InputName.label.text;
		// A '|' found after the first character is cut from the stored name, along with everything
		// after it.
		if(currentName.IndexOf('|') > 0)
		{
			currentName = currentName.Remove(currentName.IndexOf('|', 1));
		}
	}
	
	void OnConfirmCreate()
	{
		string name = InputName.label.text;
		
		if(string.IsNullOrEmpty(name))
		{
			UICommon.ShowToast(MultilanguageMgr.GetMutiText("Please_input_information_name"), 0f);
			return;
		}
		
		//限制过短名字
		if(CalculateTotalLength(name) < MINLENGTH)
		{
			UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_743"), 0f);
			return;
		}
		
		if(CalculateTotalLength(name) > MAXLENGTH)
		{
			UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_745"), 0f);
			return;
		}
		
		FormationSetNameFrame.Instance.FormationSetName(name);
	}

	void Awake()
	{
		XDataFormationSetNameFrameWrapper tXData = GetComponent<XDataFormationSetNameFrameWrapper>();
		if (tXData != null)
		{
			this.enabled = tXData.enabled;
			InputName = tXData.InputName;
		}
	}
}
