/*
 * Handles the name-entry frame. It reads the typed name from the input label and, on confirm,
 * sends it through Http_Login_Sender, choosing the plain or the mojo set-name request by
 * CreateNameFrame.Instance.UserMojo. Helper methods check whether a character is valid and compute
 * a weighted length.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using rpc;
using config;
using view;

using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI.Utils;
using System.Text.RegularExpressions;

public class CreateNameFrameWrapper : MonoBehaviour
{
	private const int MAXLENGTH = 12;
	private const int MINLENGTH = 4;

	public UIInput	InputName;
	private string currentName = string.Empty;

	/// <summary>
	/// Matches a single character in the Unicode range U+4E00 to U+9FA5 (CJK unified ideographs).
	/// </summary>
	Regex regex = new Regex("[\u4e00-\u9fa5]");

	bool CheckValidChar(char addChar)
	{
		// ASCII letters and single CJK ideographs pass; digits, spaces and punctuation fail.
		if(addChar >= 'A' && addChar <= 'Z')
		{
			return true;
		}
		else if(addChar >= 'a' && addChar <= 'z')
		{
			return true;
		}

        return regex.IsMatch(addChar.ToString());
	}

	int CalculateLength(char ch)
	{
		// Characters up to 'z' count as 1 and all others as 2. For example, "ab" followed by one
		// ideograph totals 4.
		return ch <= 'z' ? 1 : 2;
	}

	int CalculateTotalLength(string str)
	{
		char[] ch = str.ToCharArray();
		int total = 0;
		foreach(char c in ch)
		{
			total += CalculateLength(c);
		}
		return total;
	}

	void OnTextChange()
	{
		currentName =InputName.label.text;
		if(string.IsNullOrEmpty(currentName))
		{
			return;
		}
		// Only a '|' after the first character triggers trimming, and the name is cut at that '|',
		// so "ab|c" becomes "ab". The result stays in currentName; the label is not changed.
		if(currentName.IndexOf('|') > 0)
		{
			currentName = currentName.Remove(currentName.IndexOf('|',1));
		}

	}

	void OnConfirmCreate()
	{
		string Name = InputName.label.text;
		if(string.IsNullOrEmpty(Name))
		{
			return;
		}
		if (!CreateNameFrame.Instance.UserMojo)
        {
            LittleEmpire2.GameLogic.HttpMsgSender.Http_Login_Sender.SendSetNameRequest(Name);
        }
        else
        {
            LittleEmpire2.GameLogic.HttpMsgSender.Http_Login_Sender.SendMojoSetNameRequest(Name);
        }

	}

	void RandomNewName(string newName)
	{
		currentName = newName;
		InputName.label.text = newName;
	}

	void HideRandom()
	{
		// The random button is found by name as a sibling under the input's parent.
		InputName.gameObject.transform.parent.FindChild("RandomButton").gameObject.SetActive(false);
	}

	void SetSuggestName(string name)
	{
		InputName.label.text = name;
	}


    void Awake()
    {
        var xData = this.GetComponent<XDataCreateNameFrameWrapper>();

        if (null != xData)
        {
            enabled = xData.enabled;
            InputName = xData.InputName;
        }
    }
}
