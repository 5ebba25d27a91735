using System.Collections.Generic;
using PlatformServices;

/// <summary>
/// The store's prices of the diamond products, as the store shows them to the buyer, and the
/// currency they are in. Until the store has told a product's price, its configured price shows.
/// </summary>
public class ProductInfoManager
{
    private static ProductInfoManager instance;

    private Dictionary<string, string> prices = new Dictionary<string, string>();

    public static ProductInfoManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ProductInfoManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// The store's currency code, sent with a receipt; empty until the store has told a price.
    /// </summary>
    public string PriceLocale = string.Empty;

    public void SetProducts(Store.Product[] products)
    {
        foreach (Store.Product product in products)
        {
            prices[product.id] = product.price;
            PriceLocale = product.currencyCode;
        }
    }

    public string getProductPrice(userconfigs.PBMojoPriceConf conf)
    {
        string price;
        if (prices.TryGetValue(conf.itemId, out price))
        {
            return price;
        }
        return conf.rmbPrice.ToString();
    }
}
