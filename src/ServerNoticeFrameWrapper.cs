/*
 * Lists server notices as a column of copies of a template item under Grid, one copy per entry in
 * ServerNoticeFrame.Instance.notis, with each placed below the earlier ones by their measured
 * heights.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;

public class ServerNoticeFrameWrapper : MonoBehaviour
{
	public GameObject TempItem;

	public GameObject Grid;

	private void InitUI()
	{
		int height = 0;
		foreach (global::view.PBViewNotification noti in ServerNoticeFrame.Instance.notis)
		{
			// The template is cloned and activated, and its scale is reset to one after
			// reparenting.
			GameObject obj = Object.Instantiate(TempItem);
			obj.SetActive(true);
			obj.transform.parent = Grid.transform;
			obj.transform.localScale = Vector3.one;
			// height is the total height of the previous items. For example, heights of 40 and 60 put
			// the third item at y = -100.
			obj.transform.localPosition = Vector3.down * height;
			obj.GetComponent<NoticeItem>().SetText(noti.title, noti.content);
			// The item's height is read after SetText, so it reflects the text just set.
			height += obj.GetComponent<NoticeItem>().GetHeight();
		}
	}

	public void CloseUI()
	{
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ServerNoticeFrame, false);
	}

	protected void Awake()
	{
		XDataServerNoticeFrameWrapper data = GetComponent<XDataServerNoticeFrameWrapper>();
		if (!(data != null))
		{
			return;
		}
		base.enabled = data.enabled;
		TempItem = data.TempItem;
		Grid = data.Grid;
	}
}
