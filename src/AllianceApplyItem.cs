/*
 * Shows one alliance applicant. InitAllianceApplyItem stores the user and writes name, level and
 * address into UILabel components on the child objects. Clicking passes the stored user to
 * AllianceMemberInfoFrame and opens that frame. Awake copies references and ID from
 * XDataAllianceApplyItem when present.
 */
using UnityEngine;
using rpc;
using view;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;

public class AllianceApplyItem : MonoBehaviour {
	public GameObject Pic;
	public GameObject Name;
	public GameObject Location;
	public GameObject State;
	public GameObject Level;
	private PBViewUserSimple user;
	public int ID;
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void InitAllianceApplyItem(PBViewUserSimple us)
	{
		user=us;
		Name.GetComponent<UILabel>().text=user.name;
		// The level is shown as received, with no +1 added.
		Level.GetComponent<UILabel>().text=user.level.ToString();
		Location.GetComponent<UILabel>().text=user.address;
	}
	void OnClick()
	{
		// The user and the ShowPanel flag are handed over through static fields, and they are set
		// before the frame is activated.
		AllianceMemberInfoFrame.User = user;
		AllianceMemberInfoFrame.ShowPanel = false;
		App.Game.GUIFrameMgr.Active((int)GameFrameID.AllianceMemberInfoFrame);
	}
	public void DenyApply()
	{
	
	}
	void Awake () 
	{
		XDataAllianceApplyItem xCom = this.GetComponent< XDataAllianceApplyItem >();
		if( null != xCom )
		{
			this.enabled = xCom.enabled;
			this.Pic = xCom.Pic;
			this.Name = xCom.Name;
			this.Location = xCom.Location;
			this.State = xCom.State;
			this.Level = xCom.Level;
			this.ID = xCom.ID;
		}
	}
}
