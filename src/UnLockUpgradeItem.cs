/*
 * Shows one unlock entry. The icon comes from the warrior config for Info.Type, and the label
 * shows two above the stored level, so Level 3 reads "Lv 5". Awake copies Lv and Icon from
 * XDataUnLockUpgradeItem when present.
 */
using UnityEngine;
using LittleEmpire2;
using config;



public class UnLockUpgradeItem : MonoBehaviour {

	
	public UILabel Lv;
	
	public UISprite Icon;

    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void InitUnLockUpgradeItem(UpgardeInfo Info)
	{
		PBWarriorItemConf PBItem = App.Game.ConfigureMgr.GetWarriorConf(Info.Type);
		Icon.spriteName = PBItem.icon;
		Lv.text = "Lv " + (Info.Level + 2);
	}

    void Awake()
    {
        XDataUnLockUpgradeItem data = GetComponent<XDataUnLockUpgradeItem>();
        if (data != null)
        {
            this.enabled = data.enabled;
            this.Lv = data.Lv;
            this.Icon = data.Icon;
        }
    }
}
