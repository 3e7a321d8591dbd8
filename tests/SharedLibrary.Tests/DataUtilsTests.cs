/*
 * Feeds the same four hand-built bars, three on 6 January and one on 7 January, to DataUtils and
 * checks the grouped table, the copied list and the forecasts against values worked by hand.
 */
using Data.Entities;
using SharedLibrary.Utils;

namespace SharedLibrary.Tests;

public class DataUtilsTests
{
    /// <summary>
    /// Day and time are parsed together with "yyyyMMddHH:mm", so times need the colon, as in
    /// "09:30".
    /// </summary>
    private static Market Bar(string day, string time, double open, double high, double low, double close) => new()
    {
        Symbol = "SPX",
        Day = day,
        Timestamp = DateTime.ParseExact(day + time, "yyyyMMddHH:mm", null),
        Open = open,
        High = high,
        Low = low,
        Close = close,
        Volume = 100
    };

    private static List<Market> TwoDays() =>
    [
        Bar("20250106", "09:30", 10, 12, 9, 11),
        Bar("20250106", "09:45", 11, 14, 10, 13),
        Bar("20250106", "10:00", 13, 13, 8, 9),
        Bar("20250107", "09:30", 20, 21, 19, 20),
    ];

    private static void AssertOhlc(Market m, double open, double high, double low, double close)
    {
        Assert.Equal((open, high, low, close), (m.Open, m.High, m.Low, m.Close));
    }

    [Fact]
    public void BuildMarketTableGivesDayBarThenHalfHours()
    {
        var table = DataUtils.BuildMarketTable(TwoDays());

        Assert.Equal(["20250106", "20250107"], table.Keys);
        var day1 = table["20250106"];
        Assert.Equal(3, day1.Count);
        Assert.Equal(new DateTime(2025, 1, 6), day1[0].Timestamp);
        // Day bar: open 10 of the first bar, high 14 and low 8 over all three, close 9 of the
        // last, stamped at midnight.
        AssertOhlc(day1[0], 10, 14, 8, 9);
        // The 09:30 and 09:45 bars merge into one half hour: open 10, high max(12,14), low
        // min(9,10), close 13, volume 100+100.
        AssertOhlc(day1[1], 10, 14, 9, 13);
        Assert.Equal(200, day1[1].Volume);
        AssertOhlc(day1[2], 13, 13, 8, 9);
        Assert.Equal(2, table["20250107"].Count);
        AssertOhlc(table["20250107"][0], 20, 21, 19, 20);
    }

    [Fact]
    public void DuplicateMerketListGivesCopies()
    {
        var source = TwoDays();
        var copy = DataUtils.DuplicateMerketList(source);

        Assert.Equal(source.Count, copy.Count);
        AssertOhlc(copy[1], 11, 14, 10, 13);
        Assert.Equal(source[1].Timestamp, copy[1].Timestamp);
        // Changing the copy leaves the source High at 14, so each bar is a new object, not a
        // shared reference.
        copy[1].High = 99;
        Assert.Equal(14, source[1].High);
    }

    [Fact]
    public void GenerateForcastsPutsDayForecastsFirstAndKeepsOpenCloseInRange()
    {
        var forecasts = DataUtils.GenerateForcasts(TwoDays(), 0.5, 10);

        // Two day forecasts with Timeslot 0 come first, newest day first, then three half-hour
        // ones, matching the three half hours BuildMarketTable finds in these bars.
        Assert.Equal(5, forecasts.Count);
        Assert.Equal([0, 0], forecasts.Take(2).Select(f => f.Timeslot));
        Assert.Equal(["20250107", "20250106"], forecasts.Take(2).Select(f => f.Day));
        var halfHours = forecasts.Skip(2).ToList();
        Assert.All(halfHours, f => Assert.True(f.Timeslot > 0 && f.Low <= f.Open && f.Open <= f.High && f.Low <= f.Close && f.Close <= f.High));
        Assert.Equal(halfHours.Where(f => f.Day == "20250106").Max(f => f.High), forecasts[1].High);
    }
}
