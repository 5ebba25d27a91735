/*
 * Shows a newly unlocked feature's icon, localized name and description from a guide config; Awake
 * can take the sprite and label references from an XDataNewFeatureFrameWrapper.
 */
using UnityEngine;
using LittleEmpire2;

public class NewFeatureFrameWrapper : MonoBehaviour
{
	public UISprite	Icon;
	public UILabel	Name;
	public UILabel	Desc;
	
	// Use this for initialization
	void Start ()
	{
		// Lets the description label parse NGUI encoding such as colour tags.
		Desc.supportEncoding				= true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void ShowNewFeature(config.PBGuideConf Conf)
	{
		if(Conf == null) return;
		
		Icon.spriteName			= Conf.icon;
		Name.text				= MultilanguageMgr.GetMutiText(Conf.iconName);
		Desc.text				= MultilanguageMgr.GetMutiText(Conf.popText).DecodeSlashChar();
	}

	private void Awake()
	{
		XDataNewFeatureFrameWrapper xData		= this.GetComponent<XDataNewFeatureFrameWrapper>();
		if(xData != null)
		{
			enabled 			= xData.enabled;
			Icon				= xData.Icon;
			Name				= xData.Name;
			Desc				= xData.Desc;
		}
	}
}
