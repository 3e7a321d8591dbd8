/*
 * Small market helpers: picking the buy or sell quote for a trade leg and averaging a bar's
 * prices.
 */
using Data.Entities;

namespace SharedLibrary.Utils;

public static class MarketUtils
{
    public static int MARKET_INDEX_1 = 0;
    public static int MARKET_INDEX_2 = 48;
    public static int MARKET_INDEX_3 = 77;


    /// <summary>
    /// A Long entry uses buy and exits at sell; any strategyName other than Long takes the opposite
    /// sides. Any priceType other than entry or exit throws.
    /// </summary>
    public static decimal GetPrice(string priceType, string strategyName, double buy, double sell)
    {
        double price;
        switch (priceType)
        {
            case "entry":
                if (strategyName == "Long")
                {
                    price = buy;
                }
                else
                {
                    price = sell;
                }
                break;
            case "exit":
                if (strategyName == "Long")
                {
                    price = sell;
                }
                else
                {
                    price = buy;
                }
                break;
            default:
                throw new InvalidOperationException("unsupported priceType");
        }
        return (decimal)price;
    }

    /// <summary>
    /// Mean of open, high, low and close: 10, 13, 9 and 12 give 44/4 = 11.
    /// </summary>
    public static double GetAgvMarketPrice(Market m)
    {
        return (m.Close + m.Open + m.High + m.Low) / 4.0f;
    }
}
