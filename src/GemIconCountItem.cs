/*
 * Displays a gem icon with a count. Setting GemType looks up the gem config to set the icon sprite
 * and updates the optional background. Setting Count writes the label. Awake copies widgets from a
 * sibling XDataGemIconCountItem, adding an ItemBackground where the referenced object lacks one.
 */
using LittleEmpire2;

public class GemIconCountItem : UnityEngine.MonoBehaviour {

	public UISprite IconSprite = null;
	public ItemBackground OptionalIconBg = null;
	public UILabel CountLabel = null;

    GlobalType gemType;
    public GlobalType GemType
    {
        get
        {
            return gemType;
        }
        set
        {
            // The type is stored even when no config is found, which leaves the previous sprite in
            // place.
            this.gemType = value;
            config.PBGemConf gemConf = App.Game.ConfigureMgr.GetGemConf((int)gemType);
            if (gemConf != null)
			{
				IconSprite.spriteName = gemConf.icon;
            }
            else
            {
                Logger.LogWarning("Failed to find configuration of gem type: " + value);
            }

			// OptionalIconBg may be absent and is skipped when null.
			if (OptionalIconBg != null)
			{
				OptionalIconBg.SetItemType(this.gemType);
			}
        }
    }

    int count;
    public int Count
    {
        get
        {
            return count;
        }
        set
        {
            this.count = value;
            CountLabel.text = count.ToString();
        }
    }

	#region implement interface   当快速方式时初始化行为

	void Awake()
	{
		XDataGemIconCountItem xdata = GetComponent<XDataGemIconCountItem>();

		if (null != xdata)
		{	
			this.enabled = xdata.enabled;
		
			this.IconSprite = xdata.IconSprite;
			if (null != xdata.OptionalIconBg)
			{	
				this.OptionalIconBg = xdata.OptionalIconBg.gameObject.GetComponent<ItemBackground>();
				if (this.OptionalIconBg == null)
				{
					this.OptionalIconBg = xdata.OptionalIconBg.gameObject.AddComponent<ItemBackground>();	
				}
			}
			this.CountLabel = xdata.CountLabel;
		}
	}
	#endregion
}
