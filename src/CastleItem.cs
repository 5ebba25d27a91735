/*
 * Shows an item's localized name once and refreshes its remaining time every frame from the user
 * data system, keyed by ItemId.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.Util;
using view;

public class CastleItem : MonoBehaviour
{
	public int ItemId;
	public GameObject NameLabel;
	public GameObject TimeLabel;
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
		UILabel Label = TimeLabel.GetComponent<UILabel>();
        DataSysUser userDataSys = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        // Looks the item up again each frame. When the user no longer has it, the label keeps its
        // last value.
        PBViewItem item = userDataSys.GetItem(ItemId);
        if (item == null)
            return;


        // leftTime is printed as a raw number, without any time formatting.
        Label.text = item.leftTime.ToString();

	}

	private void InitCastleItem(int Id)
	{
		ItemId = Id;
		UILabel Label = NameLabel.GetComponent<UILabel>();
		config.PBItemConf ItemConf = LittleEmpire2.App.Game.ConfigureMgr.GetItemConf(ItemId);
		Label.text = LittleEmpire2.MultilanguageMgr.GetMutiText(ItemConf.nameId);

	}

	void Awake()
	{
		XDataCastleItem xd = this.GetComponent<XDataCastleItem>();
		if (xd != null) {
			this.enabled = xd.enabled;
			ItemId = xd.ItemId;
			NameLabel = xd.NameLabel;
			TimeLabel = xd.TimeLabel;

		}
	}
}
