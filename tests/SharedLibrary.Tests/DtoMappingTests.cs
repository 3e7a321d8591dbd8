/*
 * Maps one stored Trade, a Strategy and a Market to their DTOs and checks which fields are copied,
 * converted or derived.
 */
using Data.Entities;
using SharedLibrary.Dto;

namespace SharedLibrary.Tests;

public class DtoMappingTests
{
    /// <summary>
    /// DateTimeSent is marked Utc while DateTimeClose is Unspecified, which ToLocalTime treats as
    /// UTC, so the checks cover both kinds.
    /// </summary>
    private static readonly Trade StoredTrade = new()
    {
        Id = 7,
        User = "u1",
        Symbol = "SPX",
        StrategyName = "Long",
        StrategyType = 1,
        Volume = 2.5,
        AinP = 10.5,
        AoutP = 12,
        PL = 3.75,
        PLPerc = 0.14,
        CTV = 26.25,
        Status = "Close",
        MarketOpen = 10,
        MarketClose = 12.5,
        DealId = "d1",
        Day = "20250106",
        CloseDay = "20250110",
        Leverage = 20,
        DateTimeSent = new DateTime(2025, 1, 6, 9, 30, 0, DateTimeKind.Utc),
        DateTimeClose = new DateTime(2025, 1, 10, 16, 0, 0)
    };

    [Fact]
    public void TradeDtoFromTradeCopiesTheTrade()
    {
        var dto = TradeDto.FromTrade(StoredTrade);

        Assert.Equal((7, "u1", "SPX", "Long", 1), (dto.Id, dto.User, dto.Symbol, dto.StrategyName, dto.StrategyType));
        Assert.Equal((2.5, 10.5, 12.0, 3.75, 26.25), (dto.Volume, dto.AinP, dto.AoutP, dto.PL, dto.CTV));
        Assert.Equal(("Close", "d1", "20250110", 20), (dto.Status, dto.DealId, dto.CloseDay, dto.Leverage));
        // Both sides go through ToLocalTime, so the check holds in any machine time zone.
        Assert.Equal(StoredTrade.DateTimeSent.ToLocalTime(), dto.DateTimeSent);
        Assert.Equal(StoredTrade.DateTimeClose.ToLocalTime(), dto.DateTimeClose);
    }

    [Fact]
    public void TradeRecapDtoFromTradeNamesTypeAndTruncatesQuantity()
    {
        var recap = TradeRecapDto.FromTrade(StoredTrade);

        Assert.Equal("Week", recap.TradeType);
        // Quantity drops the fraction of Volume 2.5, giving 2, while Amount keeps CTV 26.25, which
        // is 2.5 times AinP 10.5, as a decimal.
        Assert.Equal(2, recap.Quantity);
        Assert.Equal(26.25m, recap.Amount);
        // Only the recap's prices and profit are compared as decimals, hence the m suffixes on
        // these three alone.
        Assert.Equal((10.5m, 12m, 3.75m), (recap.EntryPrice, recap.ExitPrice, recap.StrategyProfitLoss));
        Assert.Equal((10, 12.5), (recap.MarketOpen, recap.MarketClose));
        Assert.Equal(0m, recap.Delta);
    }

    [Fact]
    public void StrategyAndMarketMapToDtos()
    {
        // ValidUntil "20250110" is expected back as midnight on 10 January, in the property
        // spelled ValudUntil.
        var strategy = StrategyDto.FromStrategy(new Strategy { Symbol = "SPX", StrategyName = "Short", ValidUntil = "20250110" });
        Assert.Equal(("SPX", "Short", new DateTime(2025, 1, 10)), (strategy.Symbol, strategy.StrategyName, strategy.ValudUntil));

        var market = new Market { Timestamp = new DateTime(2025, 1, 6, 9, 30, 0), Symbol = "SPX", Open = 1, High = 3, Low = 0.5, Close = 2, Volume = 9, HalfTrend = 1.5, ArrowDown = 2.5, HTSignal = 1, Freq = "30min" };
        var dto = MarketDto.MapFrom(market);
        Assert.Equal((market.Timestamp, "SPX", 1.0, 3.0, 0.5, 2.0, 9.0), (dto.Timestamp, dto.Symbol, dto.Open, dto.High, dto.Low, dto.Close, dto.Volume));
        // ArrowUp was never set, so its null passes through; the other nullable indicator values
        // are copied as they are.
        Assert.Equal((1.5, null, 2.5, 1, "30min"), (dto.HalfTrend, dto.ArrowUp, dto.ArrowDown, dto.HTSignal, dto.Freq));
    }
}
