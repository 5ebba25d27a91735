using LittleEmpire2.GameLogic.HttpMsgSender;
using PlatformServices;

/// <summary>
/// The game's bridge to the publishing channel and its store: the channel name sent with every
/// request, the channel's user centre and share, and the purchase of diamond items.
/// </summary>
public class ChannelDockingManager
{
    /// <summary>
    /// Buys the item in CurrentItemConf for the server order CurrentOrderId. A paid purchase's
    /// receipt goes to the server to be checked; the server then grants the item.
    /// </summary>
    public class PurchaseManager
    {
        public userconfigs.PBMojoPriceConf CurrentItemConf;

        public string CurrentOrderId;

        public void Purchase()
        {
            Store.Buy(CurrentItemConf.itemId, CurrentOrderId, OnPaid, OnNotPaid);
        }

        private void OnPaid(string receipt)
        {
            HttpShopSender.VerifyPurchaseReceipt(Store.Source, receipt);
        }

        private void OnNotPaid(string reason)
        {
            Logger.Log("Purchase of order " + CurrentOrderId + " not completed: " + reason);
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
    /// Asks the store about the products of the comma-joined ids.
    /// </summary>
    public void GetProductId(string productIds)
    {
        string[] products = Store.RequestProducts(productIds.Split(','));
        Logger.Log("Store products: " + products.Length + " of " + productIds);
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
