using PlatformServices;

/// <summary>
/// The game's bridge to the publishing channel and its store: the channel name sent with every
/// request, the channel's user centre and share, and the purchase of diamond items.
/// </summary>
public class ChannelDockingManager
{
    /// <summary>
    /// Buys the item in CurrentItemConf for the server order CurrentOrderId through the store.
    /// </summary>
    public class PurchaseManager
    {
        public userconfigs.PBMojoPriceConf CurrentItemConf;

        public string CurrentOrderId;

        public void Purchase()
        {
            GooglePlatform.pay(CurrentOrderId, CurrentItemConf.itemId);
        }
    }

    private static ChannelDockingManager instance;

    /// <summary>
    /// True where the channel keeps the accounts itself, so the game hides its switch-account
    /// button.
    /// </summary>
    public static bool SwitchAccountBtnHidden;

    private PurchaseManager purchaseManager = new PurchaseManager();

    public static ChannelDockingManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ChannelDockingManager();
            }
            return instance;
        }
    }

    public PurchaseManager GetPurchaseManager()
    {
        return purchaseManager;
    }

    public string GetCurrentChannel()
    {
        return ChannelPlatform.Channel;
    }

    /// <summary>
    /// Asks the store about the products of the comma-joined ids, for their prices.
    /// </summary>
    public void GetProductId(string productIds)
    {
        ProductInfoManager.Instance.SetProducts(Store.RequestProducts(productIds.Split(',')));
    }

    public void ShowChannelCenterView()
    {
        ChannelPlatform.ShowUserCenter();
    }

    public void LaunchWeiXin(string text)
    {
        if (!ChannelPlatform.ShareToWeiXin(text))
        {
            Logger.Log("WeiXin share not made: " + text);
        }
    }

    /// <summary>
    /// Adds the channel's register details to a new account's request. No channel platform
    /// runs here (ChannelPlatform has no channel user), so there are none to add.
    /// </summary>
    public void SetChannelRegisterInfo(rpc.PBGetServerListMessage.PBRequest request)
    {
    }
}
