/*
 * Pins down small lookups: entry and exit prices by side, a bar's average, strategy and type
 * names, and leverage per market category from preferences JSON.
 */
using Data.Entities;
using SharedLibrary.Dto;
using SharedLibrary.Utils;
using System.Text.Json;

namespace SharedLibrary.Tests;

public class MarketAndStrategyTests
{
    [Fact]
    public void GetPriceDependsOnSideAndPriceType()
    {
        // Entry takes the first price for Long and the second for Short, and exit the reverse; any
        // other price type throws.
        Assert.Equal(101m, MarketUtils.GetPrice("entry", "Long", 101, 99));
        Assert.Equal(99m, MarketUtils.GetPrice("entry", "Short", 101, 99));
        Assert.Equal(99m, MarketUtils.GetPrice("exit", "Long", 101, 99));
        Assert.Equal(101m, MarketUtils.GetPrice("exit", "Short", 101, 99));
        Assert.Throws<InvalidOperationException>(() => MarketUtils.GetPrice("mid", "Long", 101, 99));
        Assert.Equal(9, MarketUtils.GetAgvMarketPrice(new Market { Open = 8, High = 12, Low = 6, Close = 10 }));
    }

    [Fact]
    public void StrategyNamesByValueAndType()
    {
        Assert.Equal("Short", StrategyUtils.GetStrategyName((int)StrategyValues.SHORT));
        Assert.Equal("Week", StrategyUtils.GetStrategyTypeName((int)StrategyType.WEEK));
        Assert.Equal("Three Days", StrategyUtils.GetStrategyTypeName((int)StrategyType.THREE_DAYS));
        // Strategy value 5 has no name, and the lookup throws rather than returning null.
        Assert.Throws<KeyNotFoundException>(() => StrategyUtils.GetStrategyName(5));
    }

    [Fact]
    public void PreferencesGiveLeveragePerMarket()
    {
        var json = """
            {"hedgingMode":false,"leverages":{"SHARES":{"current":5},"CURRENCIES":{"current":30},
            "INDICES":{"current":20},"CRYPTOCURRENCIES":{"current":2},"COMMODITIES":{"current":10}}}
            """;
        // Category keys are upper case in the JSON while GetLeverage takes title case, so the
        // lookup maps between the two.
        var preferences = JsonSerializer.Deserialize<Preferences>(json)!;

        Assert.Equal(5, preferences.GetLeverage("Shares"));
        Assert.Equal(30, preferences.GetLeverage("Currencies"));
        Assert.Equal(20, preferences.GetLeverage("Indices"));
        Assert.Equal(2, preferences.GetLeverage("Cryptocurrencies"));
        Assert.Equal(10, preferences.GetLeverage("Commodities"));
        // A category absent from the JSON gives 0, not an exception.
        Assert.Equal(0, preferences.GetLeverage("Bonds"));
    }
}
