/*
 * Fills one compose-effect row from a warrior item config: icon and quality frame sprites first,
 * then localized name and description labels. Awake first copies the enabled flag and the four
 * widget references from an XDataArtifactComposeEffectItem on the same object when one is
 * attached, so SetData should run after Awake.
 */
using UnityEngine;
using LittleEmpire2;
using 	LittleEmpire2.GameLogic.UI.Utils;
 

public class ArtifactComposeEffectItem : MonoBehaviour {
    public  UISprite		AvatarSprite;
    public  UISprite        FrameSprite;
    public  UILabel			NameLabel;
	public 	UILabel			EffectLabel;
	
	public void SetData(config.PBWarriorItemConf conf)
    {
		if(conf != null)
        {
            AvatarSprite.spriteName = conf.icon;
            FrameSprite.spriteName = UIUtils.GetSpriteNameByQuality(conf.quality);
             
        }
        else 
        {
            Logger.LogWarning("[ArtifactComposeEffectItem] Failed to get artifact compose hero icon.");
            // Returning here leaves both labels showing whatever they held before.
            return;
        }

        string sName = conf.nameId;
        string sDesc = conf.descId;
        if (string.IsNullOrEmpty(sName)) {
            // A missing name key is built from the last four digits of gid: gid 123456 gives 3456
            // + 10000, so "hero_013456"; the description below adds 20000 instead and gives
            // "hero_023456".
            sName = "hero_0" + (conf.gid % 10000 + 10000);
        }

        if (string.IsNullOrEmpty(sDesc)) {
            sDesc = "hero_0" + (conf.gid % 10000 + 20000);
        }
        NameLabel.text = MultilanguageMgr.GetMutiText(sName);	
		EffectLabel.text = MultilanguageMgr.GetMutiText(sDesc);
		
	}    
    
    /***************Old Class From Here********************/
    void Awake()
    {
        XDataArtifactComposeEffectItem xdata = GetComponent<XDataArtifactComposeEffectItem>();
        if(xdata != null)
        {
            this.enabled = xdata.enabled;
            this.AvatarSprite = xdata.AvatarSprite;
            this.FrameSprite = xdata.FrameSprite;
            this.NameLabel = xdata.NameLabel;
            this.EffectLabel = xdata.EffectLabel;
        }
    }    
}
