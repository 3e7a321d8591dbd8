/*
 * Runs TradeUtils.SimulateTrading for the WEEK type over a synthetic Monday-to-Friday of SPX bars
 * served by an in-process StandIn host, then reads back the trades it created and updated.
 */
using ApiStandIn;
using Data.Entities;
using SharedLibrary.Utils;

namespace SharedLibrary.Tests;

public class SimulateTradingTests
{
    private static readonly string[] Week = ["20250106", "20250107", "20250108", "20250109", "20250110"];

    /// <summary>
    /// Two rising bars a day, Monday to Friday: bar k of day d has Open 100 + 2d + k, High one
    /// above, Low half below, Close half above.
    /// </summary>
    private static StandInData WeekData(string[] holidays, params (string From, string Until, string Name, int Value)[] strategies) => new()
    {
        Holidays = new() { ["US"] = holidays.Select(h => new Calendar { Date = CalendarUtils.GetDate(h), Name = "holiday" }).ToList() },
        Markets = Week.SelectMany((day, d) => Enumerable.Range(0, 2).Select(k => new Market
        {
            Symbol = "SPX",
            Day = day,
            Freq = "30min",
            Timestamp = CalendarUtils.GetDate(day).AddHours(9.5 + k / 2.0),
            Open = 100 + 2 * d + k,
            High = 101 + 2 * d + k,
            Low = 99.5 + 2 * d + k,
            Close = 100.5 + 2 * d + k
        })).ToList(),
        Strategies = strategies.Select(s => new DayStrategy
        {
            Symbol = "SPX",
            Type = (int)StrategyType.WEEK,
            Day = s.From,
            ValidUntil = s.Until,
            StrategyName = s.Name,
            StrategyValue = s.Value
        }).ToList()
    };

    /// <summary>
    /// Fixes all but the start day and shouldContinue: symbol SPX, id "sim-1", the "US" calendar
    /// whose holidays WeekData sets, and 30-minute bars matching the bars' Freq.
    /// </summary>
    private static Task<string> Simulate(string url, string day, bool shouldContinue = true) =>
        TradeUtils.SimulateTrading(url, "SPX", day, "sim-1", 0.02, shouldContinue, "US", "30min", (int)StrategyType.WEEK, 0);

    [Fact]
    public async Task WeekOpensCarriesAndClosesTheTrade()
    {
        var (app, url) = await StandInHost.StartAsync(WeekData([], ("20250106", "20250110", "Long", 1)));
        await using var _ = app;

        // One Long strategy over the whole week yields one trade closed on Friday, and the call
        // hands back Monday 13 January.
        Assert.Equal("20250113", await Simulate(url, "20250106"));

        var trade = await HttpUtils.Get<TradeSimulation>(url + "/api/trade/get-trade-for-simulation?symbol=SPX&type=1&status=Close");
        Assert.NotNull(trade);
        Assert.Equal(("Long", "sim-1", "20250106", "20250110", 4), (trade.StrategyName, trade.SimId, trade.Day, trade.CloseDay, trade.Sequence));
        // Entry and exit each sit halfway through a bar's range: Monday's first bar, 99.5 to 101,
        // gives 100.25, and Friday's last, 108.5 to 110, gives 109.25; PL 9 is their difference.
        Assert.Equal(100.25, trade.AinP, 6);
        Assert.Equal(109.25, trade.AoutP, 6);
        Assert.Equal(9, trade.PL, 6);
    }

    [Fact]
    public async Task DirectionChangeClosesAtFirstOpenAndOpensTheOtherSide()
    {
        var data = WeekData([], ("20250106", "20250106", "Long", 1), ("20250107", "20250110", "Short", 2));
        var (app, url) = await StandInHost.StartAsync(data);
        await using var _ = app;

        await Simulate(url, "20250106");

        // data is the same object the host serves, so the trades stored by the routes can be read
        // straight from it.
        Assert.Equal(["Long", "Short"], data.Trades.Take(2).Select(t => t.StrategyName));
        var (closed, opened) = (data.Trades[0], data.Trades[1]);
        // The Long closes at Tuesday's first bar Open, 100 + 2·1 + 0 = 102, so its PL is 102 −
        // 100.25 = 1.75.
        Assert.Equal(("Close", "20250107", 0, 102.0), (closed.Status, closed.CloseDay, closed.CloseIndex, closed.AoutP));
        Assert.Equal(102 - 100.25, closed.PL, 6);
        // The Short's entry, 102.25, is halfway through Tuesday's first bar, 101.5 to 103.
        Assert.Equal(("20250107", 102.25, "20250108", 103.53), (opened.Day, opened.AinP, opened.CloseDay, opened.AoutP));
    }

    [Fact]
    public async Task DayWithoutStrategyOrHolidayEndsTheCall()
    {
        var (app, url) = await StandInHost.StartAsync(WeekData(["20250107"]));
        await using var _ = app;

        // With no strategy at all, the call from Monday stops and hands back Wednesday 8, past
        // Tuesday's holiday.
        Assert.Equal("20250108", await Simulate(url, "20250106"));
        // Starting on the holiday without continuing gives the empty string that ends the example
        // program's loop.
        Assert.Equal("", await Simulate(url, "20250107", shouldContinue: false));
    }
}
