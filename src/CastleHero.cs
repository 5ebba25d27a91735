/*
 * Shows a hero's localized name, level and icon. Awake copies widget references from an
 * XDataCastleHero, and InitCastleHero fills them from a PBViewHero.
 */
using UnityEngine;
using view;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.Util;

public class CastleHero : MonoBehaviour
{
	public PBViewHero Info;
	public GameObject NameLabel;
	public GameObject LevelLabel;
	public GameObject Icon;

	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
		
	}

	private void InitCastleHero(PBViewHero In)
	{
		config.PBWarriorItemConf heroConf = LittleEmpire2.App.Game.ConfigureMgr.GetHeroConf(In);

		string name = LittleEmpire2.MultilanguageMgr.GetMutiText(heroConf.nameId);
		UILabel Label = NameLabel.GetComponent<UILabel>();
		Label.text = name;

		Label = LevelLabel.GetComponent<UILabel>();
		// Displays the stored level plus one, so level 0 shows "Lv1".
		Label.text = "Lv" + ((In.level) + 1);

		UISprite Sprite = Icon.GetComponent<UISprite>();

		// The icon comes from the warrior config keyed by gid, while the name comes from the hero
		// config.
		config.PBWarriorItemConf ItemConf = LittleEmpire2.App.Game.ConfigureMgr.GetWarriorConf(In.gid);

		Sprite.spriteName = ItemConf.icon;
	}

	void Awake()
	{
		XDataCastleHero xd = this.GetComponent<XDataCastleHero>();
		if (xd != null) {
			this.enabled = xd.enabled;
			NameLabel = xd.NameLabel;
			LevelLabel = xd.LevelLabel;
			Icon = xd.Icon;

		}
	}
}
