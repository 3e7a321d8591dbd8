/*
 * Builds synthetic forecast data from intraday market bars. BuildMarketTable groups bars by day
 * and merges them into half-hour bars plus one whole-day bar. GenerateForcasts turns that table
 * into randomly perturbed Forecast rows using RandomDiff, and every call shares the one static
 * Random. BuildMarketTable keeps the first input bar of each half hour as that bucket's bar and
 * updates it in place, so the caller's Market objects change; DuplicateMerketList produces
 * separate copies.
 */
using Data.Entities;

namespace SharedLibrary.Utils;

public static class DataUtils
{
    public static Random rand = new Random();


    /// <summary>
    /// Returns a value in [−maxDiff, maxDiff] rounded to two decimals: NextDouble in [0,1) is
    /// scaled to [0, 2·maxDiff) and shifted down by maxDiff. With maxDiff 5 and NextDouble 0.75 the
    /// result is 7.5 − 5 = 2.5. Rounding can reach exactly maxDiff, as 0.9999 gives 4.999 → 5.00.
    /// </summary>
    public static double RandomDiff(double maxDiff)
    {
        var n = Math.Round(rand.NextDouble() * (2 * maxDiff) - maxDiff, 2);

        return n;
    }

    /// <summary>
    /// Creates a new Market per source item with the ten listed properties copied, so changing a
    /// copy's fields leaves the source objects as they were.
    /// </summary>
    public static List<Market> DuplicateMerketList(List<Market> sourceList)
    {
        var newList = new List<Market>();

        foreach (var m in sourceList)
        {
            var mrk = new Market
            {
                Close = m.Close,
                Day = m.Day,
                High = m.High,
                Low = m.Low,
                Id = m.Id,
                LoadTimestamp = m.LoadTimestamp,
                Open = m.Open,
                Symbol = m.Symbol,
                Timestamp = m.Timestamp,
                Volume = m.Volume,
            };

            newList.Add(mrk);
        }

        return newList;
    }

    /// <summary>
    /// Returns, per Day key, a list whose first item is a day bar and whose other items are
    /// half-hour bars. Bars must arrive grouped by day and in time order. A day's aggregates are
    /// appended to its list only when a new day key appears or the loop ends, and the day close is
    /// simply the last bar's close. An empty input returns an empty table.
    /// </summary>
    public static Dictionary<string, List<Market>> BuildMarketTable(List<Market> mrkList)
    {
        Console.WriteLine("BuildMarketTable|>");

        var dayMarketTable = new Dictionary<string, List<Market>>();

        List<Market>? marketList = null;

        Market? dayAggMrk = null;

        Dictionary<string, Market>? halfHourMarketTable = null;

        foreach (var mrk in mrkList)
        {
            Console.WriteLine($"{mrk.Timestamp} O-{mrk.Open} C-{mrk.Close} H-{mrk.High} L-{mrk.Low}");

            if (dayMarketTable.ContainsKey(mrk.Day))
            {
                marketList = dayMarketTable[mrk.Day];
            }
            else
            {
                Console.WriteLine("new day:" + mrk.Day);

                // Nothing is pending on the first day, because marketList is still null; on later
                // days this flushes the finished day before the state is reset.
                if (halfHourMarketTable != null && marketList != null)
                {
                    marketList.Add(dayAggMrk!);

                    foreach (var mrk2 in halfHourMarketTable.Values)
                    {
                        marketList.Add(mrk2);
                    }
                }

                halfHourMarketTable = new Dictionary<string, Market>();

                marketList = new List<Market>();

                // The day bar is stamped at midnight and seeded from the first bar's open, high
                // and low; its Volume is neither set here nor accumulated below.
                dayAggMrk = new Market
                {
                    Timestamp = new DateTime(mrk.Timestamp.Year, mrk.Timestamp.Month, mrk.Timestamp.Day),
                    Symbol = mrk.Symbol,
                    Day = mrk.Day,
                    Open = mrk.Open,
                    Close = 0,
                    High = mrk.High,
                    Low = mrk.Low
                };

                dayMarketTable.Add(mrk.Day, marketList);
            }

            var hour = mrk.Timestamp.ToString("HH");

            // Buckets by half hour: 09:47 gives hour 09 and minute 30, key 0930, while 09:12 gives
            // 0900.
            var minute = int.Parse(mrk.Timestamp.ToString("mm")) >= 30 ? "30" : "00";

            var halfHour = hour + minute;

            if (halfHourMarketTable!.ContainsKey(halfHour))
            {
                var mrkov = halfHourMarketTable[halfHour];

                if (mrk.High > mrkov.High)
                {
                    mrkov.High = mrk.High;
                    Console.WriteLine($"hour agg({halfHour}) high => {mrkov.High}");
                }

                if (mrk.Low < mrkov.Low)
                {
                    mrkov.Low = mrk.Low;
                    Console.WriteLine($"hour agg({halfHour}) low => {mrkov.Low}");
                }

                mrkov.Close = mrk.Close;
                Console.WriteLine($"hour agg({halfHour}) close => {mrkov.Close}");

                mrkov.Volume += mrk.Volume;

                Console.WriteLine($"-hour agg({halfHour}) {mrkov.Timestamp} O-{mrkov.Open} C-{mrkov.Close} H-{mrkov.High} L-{mrkov.Low}");
            }
            else
            {
                Console.WriteLine($"new half hour:" + halfHour);

                // The input bar object itself becomes the bucket bar, so the merges above change
                // the caller's Market (High, Low, Close, Volume), while Open stays that of the
                // first bar.
                halfHourMarketTable.Add(halfHour, mrk);

                Console.WriteLine($"hour agg({halfHour}) open => {mrk.Open}");
            }

            // day agg
            if (mrk.High > dayAggMrk!.High)
            {
                dayAggMrk!.High = mrk.High;
                Console.WriteLine($"day agg high:{dayAggMrk.High}");
            }

            if (mrk.Low < dayAggMrk.Low)
            {
                dayAggMrk.Low = mrk.Low;
                Console.WriteLine($"day agg low:{dayAggMrk.Low}");
            }

            dayAggMrk.Close = mrk.Close;

            Console.WriteLine($"day agg close:{dayAggMrk.Close}");

            Console.WriteLine($"-day agg {mrk.Timestamp} O-{mrk.Open} C-{mrk.Close} H-{mrk.High} L-{mrk.Low}");

        }

        // Flushes the last day, since no new day key follows it.
        if (halfHourMarketTable != null && marketList != null)
        {
            marketList.Add(dayAggMrk!);

            foreach (var mrk2 in halfHourMarketTable.Values)
            {
                marketList.Add(mrk2);
            }
        }

        return dayMarketTable;
    }

    /// <summary>
    /// Skips each day's first list item, the day bar, taking only its symbol and timestamp, and
    /// numbers the half-hour bars from timeslot 1. Each slot gets its own random offsets for high,
    /// low, volume, open and close. Open and close are then clamped into that slot's perturbed
    /// [low, high].
    /// </summary>
    public static List<Forecast> GenerateForcasts(List<Market> marketList, double maxPriceDiff, double maxVolDiff)
    {
        var forecastList = new List<Forecast>();

        Console.WriteLine($"data count:{marketList.Count}");

        var dayMarketTable = BuildMarketTable(marketList);

        Forecast? dayForecast = null;


        // generate random forecasts
        foreach (var day in dayMarketTable.Keys)
        {
            var dayMarketList = dayMarketTable[day];

            var timeslot = 0;

            var dayHigh = double.MinValue;

            var dayLow = double.MaxValue;

            var dayVol = 0.0;

            var dayDatetime = DateTime.MinValue;

            var symbol = string.Empty;

            foreach (var mrk in dayMarketList)
            {
                if (timeslot == 0)
                {
                    symbol = mrk.Symbol;
                    dayDatetime = mrk.Timestamp;
                    timeslot++;
                    continue;
                }

                var deltaHigh = DataUtils.RandomDiff(maxPriceDiff);
                var deltaLow = DataUtils.RandomDiff(maxPriceDiff);
                var deltaVol = DataUtils.RandomDiff(maxVolDiff);

                var high = mrk.High + deltaHigh;
                if (high > dayHigh)
                {
                    dayHigh = high;
                }

                var low = mrk.Low + deltaLow;
                if (low < dayLow)
                {
                    dayLow = low;
                }

                var vol = mrk.Volume + deltaVol;
                dayVol += vol;

                Console.WriteLine($"tslot:{timeslot} mrk.High:{mrk.High} deltaHigh:{deltaHigh} high:{high}");
                Console.WriteLine($"tslot:{timeslot} mrk.Low:{mrk.Low} deltaLow:{deltaLow} low:{low}");

                var forecast = new Forecast
                {
                    Timeslot = timeslot,
                    High = high,
                    Low = low,
                    Volume = vol,
                    Valid = true,
                    LoadTimestamp = DateTime.Now,
                    Symbol = mrk.Symbol,
                    Timestamp = mrk.Timestamp,
                    Day = day,
                    Reason = "auto generated"
                };

                // For example, high 101, low 99 and a perturbed open of 101.4 clamp the open to
                // 101.
                forecast.Open = mrk.Open + RandomDiff(maxPriceDiff);
                if (forecast.Open > forecast.High)
                {
                    forecast.Open = forecast.High;
                }
                else if (forecast.Open < forecast.Low)
                {
                    forecast.Open = forecast.Low;
                }

                forecast.Close = mrk.Close + RandomDiff(maxPriceDiff);
                if (forecast.Close > forecast.High)
                {
                    forecast.Close = forecast.High;
                }
                else if (forecast.Close < forecast.Low)
                {
                    forecast.Close = forecast.Low;
                }

                forecastList.Add(forecast);

                timeslot++;
            }

            // The day forecast takes the largest perturbed high, the smallest perturbed low and
            // the summed perturbed volume of its slots.
            dayForecast = new Forecast
            {
                Timeslot = 0,
                High = dayHigh,
                Low = dayLow,
                Volume = dayVol,
                Valid = true,
                LoadTimestamp = DateTime.Now,
                Symbol = symbol,
                Timestamp = dayDatetime,
                Day = day,
                Reason = "auto generated"
            };

            // Insert(0) puts each day's summary at the front of the whole list, so for days A then
            // B the order is B summary, A summary, A slots, B slots.
            forecastList.Insert(0, dayForecast);
        }

        return forecastList;
    }
}
