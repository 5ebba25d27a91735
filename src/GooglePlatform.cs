using LittleEmpire2.GameLogic.HttpMsgSender;
using PlatformServices;

/// <summary>
/// The game's bridge to the Google Play services: the store it pays through, and the source the
/// game was installed from.
/// </summary>
public static class GooglePlatform
{
    /// <summary>
    /// The install source, sent once to the server when an account is known and then cleared.
    /// </summary>
    public static string ReferSource;

    /// <summary>
    /// Pays for a product on a server order; a paid purchase's receipt goes to the server to be
    /// checked, and the server then grants the item.
    /// </summary>
    public static void pay(string orderId, string productId)
    {
        Store.Buy(productId, orderId,
            delegate (string receipt)
            {
                HttpShopSender.VerifyPurchaseReceipt("google", receipt);
            },
            delegate (string reason)
            {
                Logger.Log("Purchase of order " + orderId + " not completed: " + reason);
            });
    }
}
