/*
 * Checks CalendarUtils' trading-day stepping against one holiday dictionary keyed by yyyyMMdd,
 * plus the symbol-to-country lookup.
 */
using Data.Entities;
using SharedLibrary.Utils;

namespace SharedLibrary.Tests;

public class CalendarUtilsTests
{
    // 2025-01-17 is a Friday, 18 and 19 the weekend, 20 a holiday.
    private static readonly Dictionary<string, Calendar> Holidays = new()
    {
        ["20250120"] = new Calendar { Date = new DateTime(2025, 1, 20), Name = "MLK Day" }
    };

    [Fact]
    public void TradingDaysSkipWeekendsAndHolidays()
    {
        // Saturday 18 skips Sunday and the Monday holiday to land on Tuesday 21.
        Assert.Equal("20250121", CalendarUtils.GetNextTradingDay("20250118", Holidays));
        // A dashed date that is already a trading day comes back unchanged, as yyyyMMdd.
        Assert.Equal("20250117", CalendarUtils.GetNextTradingDay("2025-01-17", Holidays));
        Assert.Equal("20250122", CalendarUtils.GetNextXTradingDay("20250117", Holidays, 2));
        // From the Monday holiday it steps back over the weekend to Friday 17.
        Assert.Equal("20250117", CalendarUtils.GetPrevTradingDay("20250120", Holidays));
        Assert.Equal("20250117", CalendarUtils.GetPrevTradingDay(CalendarUtils.GetPrevTradingDay("2025-01-19", Holidays), Holidays));
        // The dictionary lacks 2026-01-01, a Thursday, yet Friday the 2nd is expected.
        Assert.Equal("20260102", CalendarUtils.GetNextTradingDay("20260101", Holidays));
    }

    [Fact]
    public void BusinessDayAndCalendarBySymbol()
    {
        Assert.True(CalendarUtils.IsBusinessDay("2025-01-21", Holidays));
        Assert.False(CalendarUtils.IsBusinessDay("20250120", Holidays));
        Assert.False(CalendarUtils.IsBusinessDay("20250118", Holidays));
        Assert.Equal("DE", CalendarUtils.GetCalendar("DAX"));
        Assert.Equal("US", CalendarUtils.GetCalendar("NDQ"));
    }
}
