/*
 * Tests for the trade simulator, built on synthetic bars. Each case builds a TradeSimulation in
 * "Submitted" state and runs it through one or more daily TradeUtils.TradeTheDay calls, passing
 * the day index, the total day count, the trailing fraction and the slippage fraction. It then
 * checks the entry, exit, stop and profit fields. The last case calls TradeUtils.CloseTrade
 * directly to check profit and duration formatting.
 */
using Data.Entities;
using SharedLibrary.Utils;

namespace SharedLibrary.Tests;

public class TradeUtilsTests
{
    /// <summary>
    /// Builds bars from (open, high, low, close) tuples, stamped 30 minutes apart from 09:30 on the
    /// same day.
    /// </summary>
    private static List<Market> Bars(params (double Open, double High, double Low, double Close)[] bars) =>
        bars.Select((b, i) => new Market
        {
            Timestamp = new DateTime(2025, 1, 6, 9, 30, 0).AddMinutes(30 * i),
            Open = b.Open,
            High = b.High,
            Low = b.Low,
            Close = b.Close
        }).ToList();

    private static TradeSimulation NewTrade(string strategyName) =>
        new() { Status = "Submitted", StrategyName = strategyName, Volume = 1 };

    [Fact]
    public void LongOpensWithSlippageAndClosesOnTrailingStop()
    {
        var trade = NewTrade("Long");
        var bars = Bars((100, 102, 98, 100), (100, 110, 100, 108), (108, 108, 104, 105), (105, 106, 104, 105));

        // Entry is 100 × 1.001 = 100.1. The high of 110 sets a trailing stop of 110 × 0.98 =
        // 107.8. Bar 2's low of 104 crosses it, so the trade exits at 107.8 with PL 107.8 − 100.1
        // = 7.7.
        TradeUtils.TradeTheDay("20250106", trade, bars, 0, 2, 0.02, 0.001);

        Assert.Equal(100.1, trade.AinP, 6);
        Assert.Equal(100.1, trade.BuyPrice, 6);
        Assert.Equal(bars[0].Timestamp, trade.AinT);
        Assert.Equal("Close", trade.Status);
        Assert.Equal(2, trade.CloseIndex);
        Assert.Equal(107.8, trade.AoutP, 6);
        Assert.Equal(107.8, trade.StopLoss, 6);
        Assert.Equal(7.7, trade.PL, 6);
        Assert.Equal(110, trade.MaxMarket);
    }

    [Fact]
    public void ShortOpensWithSlippageAndIsForcedClosedOnLastBarOfLastDay()
    {
        var trade = NewTrade("Short");
        var bars = Bars((100, 101, 99, 100), (100, 100, 97, 98), (98, 99, 96, 97));

        // Day index 1 of 2 is the last day. The short fills at 100 × 0.999 = 99.9 and is
        // force-closed on the final bar, so StopLoss stays 0.
        TradeUtils.TradeTheDay("20250106", trade, bars, 1, 2, 0.02, 0.001);

        Assert.Equal(99.9, trade.AinP, 6);
        Assert.Equal(99.9, trade.SellPrice, 6);
        Assert.Equal("Close", trade.Status);
        Assert.Equal(2, trade.CloseIndex);
        Assert.Equal(97.5, trade.AoutP, 6);
        Assert.Equal(0, trade.StopLoss);
        Assert.Equal(2.4, trade.PL, 6);
        Assert.Equal("20250106", trade.CloseDay);
    }

    [Fact]
    public void TradeStaysOpenWhileAboveStopAndBeforeLastDay()
    {
        var trade = NewTrade("Long");
        var bars = Bars((100, 102, 98, 100), (100, 104, 100, 103));

        // With zero slippage the entry is 100. The last close of 103 gives PL 3 and PLPerc 3 / 100
        // = 0.03.
        TradeUtils.TradeTheDay("20250106", trade, bars, 0, 2, 0.02, 0);

        Assert.Equal("Open", trade.Status);
        Assert.Equal(3, trade.PL, 6);
        Assert.Equal(0.03, trade.PLPerc, 6);
    }

    [Fact]
    public void TradeCarriedToNextDayKeepsItsOwnSidesStop()
    {
        var longTrade = NewTrade("Long");
        longTrade.Volume = 2;
        TradeUtils.TradeTheDay("20250106", longTrade, Bars((100, 100, 99, 99.5), (99.5, 101, 99.2, 100.8), (100.8, 100.9, 98.9, 99.6)), 0, 3, 0.02, 0.001);
        TradeUtils.TradeTheDay("20250107", longTrade, Bars((100, 100.6, 99.8, 100.5), (100.5, 100.7, 100.1, 100.4)), 1, 3, 0.02, 0.001);

        Assert.Equal(("Open", 0.0), (longTrade.Status, longTrade.StopLoss));
        // The long's highest high is 101, so its trailing stop is 101 × 0.98 = 98.98.
        Assert.Equal(98.98, longTrade.StopLossTrailing, 6);
        Assert.Equal(1.35075, longTrade.PL, 6);

        var shortTrade = NewTrade("Short");
        TradeUtils.TradeTheDay("20250106", shortTrade, Bars((100, 100.5, 99.5, 100), (100, 101, 99, 99.2), (99.2, 101.2, 99.1, 100.2)), 0, 3, 0.02, 0.001);
        TradeUtils.TradeTheDay("20250107", shortTrade, Bars((100, 100.3, 99.6, 100)), 1, 3, 0.02, 0.001);

        Assert.Equal(("Open", 0.0), (shortTrade.Status, shortTrade.StopLoss));
        // The short's stop trails the lowest low instead: 99 × 1.02 = 100.98.
        Assert.Equal(100.98, shortTrade.StopLossTrailing, 6);
    }

    [Fact]
    public void CloseTradeSetsProfitAndDurations()
    {
        var trade = new TradeSimulation
        {
            Status = "Open",
            StrategyName = "Long",
            Volume = 2,
            AinP = 100,
            CTV = 200,
            AinT = new DateTime(2025, 1, 6, 10, 0, 0)
        };

        // PL is (110 − 100) × 2 = 20, and PLPerc is 20 / CTV 200 = 0.1. From 10:00 to 12:30 the
        // next day is 1 day 2 h 30 min, which is 86400 + 9000 = 95400 seconds.
        TradeUtils.CloseTrade(trade, 110, new DateTime(2025, 1, 7, 12, 30, 0), "20250107", 5);

        Assert.Equal(20, trade.PL, 6);
        Assert.Equal(0.1, trade.PLPerc, 6);
        Assert.Equal(110, trade.SellPrice);
        Assert.Equal("1 days, 2 hours, 30 minutes", trade.Duration);
        Assert.Equal(95400, trade.SecDuration);
    }
}
