/*
 * Notice row whose title and description are set by SetText. GetHeight reports the description
 * label's height plus a fixed 100, so a 250-high description yields 350. Awake takes the label
 * references from an XDataNoticeItem, when present.
 */
using UnityEngine;

using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using rpc;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using view;
using System;

public class NoticeItem : MonoBehaviour {
    public UILabel Title;
    public UILabel Desc;
    public UILabel Desc2;

	
	public  void SetText(string title, string desc) {
		Title.text = title;
        Desc.text = desc;
	}

    public int GetHeight()
    {
        return Desc.height + 100;
    }

    public void InitiateByData(System.Object obj)
    {

    }

    void Awake()
    {
        XDataNoticeItem _dataBase = this.GetComponent<XDataNoticeItem>();
        if (_dataBase != null)
        {
            this.enabled = _dataBase.enabled;
            this.Title = _dataBase.Title;
            this.Desc = _dataBase.Desc;
            this.Desc2 = _dataBase.Desc2;
        }
    }
}
