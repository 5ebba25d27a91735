/*
 * Turns one alliance transfer mail into a line of event text and a timestamp. InitEvent shifts
 * transferType right four bits to get the event type, indexes the mail's key/value pairs by key,
 * and formats a message for types 401 to 409. It writes the text and the converted send time into
 * UILabels on the Content and DateTime objects.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using rpc;
using System.Collections.Generic;
using System.Linq;
using LittleEmpire2.Base.Util;
using System;
public class AllinceEventItem : MonoBehaviour {
	public GameObject Content;
	public GameObject DateTime;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void  InitEvent(view.PBViewMailTransferContent mail)
	{
		// The low four bits are discarded, e.g. 6417 (401*16+1) >> 4 gives 401.
		int  type = mail.transferType >> 4;
		// ToDictionary throws on duplicate keys, and indexing a key that is absent throws
		// KeyNotFoundException.
		Dictionary<int,view.PBViewMailTransferContent.Pair> dic = mail.data.ToDictionary(e => e.key);
		string str =string.Empty;
		if( 401 == type)
		{
			str = string.Format("new member {0} has joined our alliance.", new string[] { dic[2].valueString });
		}
		else if( 402 == type)
		{
			str = string.Format("{0} quit our alliance", new string[] { dic[2].valueString });
		}
		else if( 403 == type)
		{
			str = string.Format("{0} was kicked out by our chief", new string[] { dic[2].valueString });
		}
		else if( 404 == type)
		{
			str = string.Format("{0} is promoted", new string[] { dic[2].valueString});
		}
		else if( 406 == type)
		{
			str = string.Format("{0} let {1} become our cheif", new string[] { dic[2].valueString, dic[3].valueString});
		}
		else if( 405 == type)
		{
			str = string.Format("{0} demotion", new string[] { dic[2].valueString});
		}
		else if( 407 == type)
		{
			// Format only fills {0} and {1}, so the extra array items are ignored.
			str = string.Format("{0} let {1} become our cheif", new string[] { dic[2].valueString, dic[4].valueInt.ToString(), dic[5].valueInt.ToString(), dic[6].valueInt.ToString()});
		}
		else if( 408 == type)
		{
			// This type reads the integer values of keys 7 and 8, not a string.
			str = string.Format("{0} let {1} become our cheif", new string[] { dic[7].valueInt.ToString(), dic[8].valueInt.ToString()});
		}
		else if( 409 == type)
		{
			str = string.Format("{0} deny", new string[] { dic[2].valueString});
		}
		// An unlisted type leaves str empty, which blanks the label.
		this.SetContent(str);
		// The field named DateTime shares the type's name; here C# resolves DateTime as the System
		// type. sendtime is divided by 1000 before conversion.
		DateTime d = SysUtil.ServerLongToDateTime(mail.sendtime/1000);
		this.SetTime(d.ToString());
	}
	public void SetContent(string content){
		Content.GetComponent<UILabel>().text=content;
	}
	public void SetTime(string time){
		DateTime.GetComponent<UILabel>().text=time.ToString();
	}
}
