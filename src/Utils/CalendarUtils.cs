/*
 * Answers trading-calendar questions for days written as yyyyMMdd, or yyyy-MM-dd on input, against
 * a holiday dictionary keyed by yyyyMMdd strings. GetDate parses every input. The weekend and
 * holiday tests recur in IsBusinessDay and in the next and previous searches. GetNextXTradingDay
 * steps forward by calling GetNextTradingDay repeatedly. Day results are formatted back to
 * yyyyMMdd, so holiday keys in any other form never match. GetCalendar separately maps an index
 * symbol to a calendar code.
 */
using Data.Entities;
using System.Globalization;
using Calendar = Data.Entities.Calendar;

namespace SharedLibrary.Utils;

public class CalendarUtils
{
    public static readonly Serilog.ILogger Logger = Serilog.Log.ForContext<CalendarUtils>();

    /// <summary>
    /// Counts numDay trading days strictly after day. Each pass asks GetNextTradingDay for the
    /// first trading day on or after the cursor, then moves the cursor one day past it. With no
    /// holidays, a Friday and numDay 2 give Saturday→Monday, then Tuesday→Tuesday, so Tuesday is
    /// returned. With numDay 0 or less the loop never runs, and day itself comes back reformatted
    /// even if it is not a trading day.
    /// </summary>
    public static string GetNextXTradingDay(string day, Dictionary<string, Calendar> holydaysTable, int numDay)
    {
        Logger.Debug("GetNextXTradingDay|> day:" + day + " numDay:" + numDay);

        var date = GetDate(day);
        string nextDay = date.ToString("yyyyMMdd");

        date = date.AddDays(1);

        for (int i = 0; i < numDay; i++)
        {
            nextDay = GetNextTradingDay(date.ToString("yyyyMMdd"), holydaysTable);
            Logger.Debug("date:" + nextDay);
            date = DateTime.ParseExact(nextDay, "yyyyMMdd", CultureInfo.InvariantCulture);

            date = date.AddDays(1);
        }

        Logger.Debug("GetNextXTradingDay<| date:" + nextDay);

        return nextDay;
    }

    /// <summary>
    /// Weekends and days in the holiday table are not business days; unlike GetNextTradingDay,
    /// January 1 counts as a business day unless the table lists it.
    /// </summary>
    public static bool IsBusinessDay(string day, Dictionary<string, Calendar> holydaysTable)
    {
        var date = GetDate(day);

        if (date.DayOfWeek == DayOfWeek.Saturday)
        {
            return false;
        }
        if (date.DayOfWeek == DayOfWeek.Sunday)
        {
            return false;
        }

        // Reformatting first lets a yyyy-MM-dd input match the yyyyMMdd keys.
        day = date.ToString("yyyyMMdd");
        if (holydaysTable.ContainsKey(day))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns day itself if it is a trading day, otherwise the first one after it. A weekend first
    /// jumps to Monday (Saturday +2, Sunday +1). The date must then be absent from holydaysTable
    /// and must not be January 1, which is rejected even when the table omits it.
    /// </summary>
    public static string GetNextTradingDay(string day, Dictionary<string, Calendar> holydaysTable)
    {
        var solutionfound = false;

        var date = GetDate(day);

        if (date.DayOfWeek == DayOfWeek.Saturday)
        {
            date = date.AddDays(2);
        }
        else if (date.DayOfWeek == DayOfWeek.Sunday)
        {
            date = date.AddDays(1);
        }

        day = date.ToString("yyyyMMdd");

        if (!holydaysTable.ContainsKey(day))
        {
            solutionfound = true;
        }

        if (date.Day == 1 && date.Month == 1)
        {
            solutionfound = false;
        }

        // Each pass moves one day, and a weekend goes straight to Monday, so one weekend check per
        // pass is enough before the holiday and January 1 tests.
        while (!solutionfound)
        {
            date = date.AddDays(1);

            if (date.DayOfWeek == DayOfWeek.Saturday)
            {
                date = date.AddDays(2);
            }
            else if (date.DayOfWeek == DayOfWeek.Sunday)
            {
                date = date.AddDays(1);
            }

            day = date.ToString("yyyyMMdd");

            if (!holydaysTable.ContainsKey(day))
            {
                solutionfound = true;
            }

            if (date.Day == 1 && date.Month == 1)
            {
                solutionfound = false;
            }
        }

        return day;
    }

    /// <summary>
    /// Returns day itself when it is a trading day, otherwise the previous one; the result is
    /// yyyyMMdd.
    /// </summary>
    public static string GetPrevTradingDay(string day, Dictionary<string, Calendar> holydaysTable)
    {
        var solutionfound = false;


        var date = GetDate(day);

        // Saturday −1 and Sunday −2 both land on Friday; no January 1 rule applies when searching
        // backward.
        if (date.DayOfWeek == DayOfWeek.Saturday)
        {
            date = date.AddDays(-1);
        }
        else if (date.DayOfWeek == DayOfWeek.Sunday)
        {
            date = date.AddDays(-2);
        }

        day = date.ToString("yyyyMMdd");

        if (!holydaysTable.ContainsKey(day))
        {
            solutionfound = true;
        }

        while (!solutionfound)
        {
            date = date.AddDays(-1);

            if (date.DayOfWeek == DayOfWeek.Saturday)
            {
                date = date.AddDays(-1);
            }
            else if (date.DayOfWeek == DayOfWeek.Sunday)
            {
                date = date.AddDays(-2);
            }

            day = date.ToString("yyyyMMdd");

            if (!holydaysTable.ContainsKey(day))
            {
                solutionfound = true;
            }
        }

        return day;
    }

    /// <summary>
    /// Only DAX gives DE; every other symbol, listed or not, gives US.
    /// </summary>
    public static string GetCalendar(string symbol)
    {
        switch (symbol)
        {
            case "SPX":
            case "NDQ":
                return "US";
            case "DAX":
                return "DE";
            default:
                return "US";
        }
    }

    /// <summary>
    /// Tries yyyyMMdd first and falls back to yyyy-MM-dd; a string in neither format makes the
    /// second ParseExact throw, and that exception reaches the caller.
    /// </summary>
    public static DateTime GetDate(string day)
    {
        try
        {
            return DateTime.ParseExact(day, "yyyyMMdd", CultureInfo.InvariantCulture);
        }
        catch
        {
            return DateTime.ParseExact(day, "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
    }
}
