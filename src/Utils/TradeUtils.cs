/*
 * Runs a day-by-day backtest of one symbol's trades against a web API, using HttpUtils for every
 * read and write. SimulateTrading drives the flow: it loads the holiday calendar, then resumes or
 * starts a TradeSimulation. For each trading day it fetches the bars and the strategy and calls
 * TradeTheDay. TradeTheDay opens a Submitted trade, trails a percentage stop from the running
 * extremes, and closes on that stop or on the last bar of the last day. OpenTrade, SetPL and
 * CloseTrade change the trade in place, and SimulateTrading PUTs it back after each processed day.
 */
using Data.Entities;
using Serilog;
using System.Globalization;
using Calendar = Data.Entities.Calendar;

namespace SharedLibrary.Utils;

public class TradeUtils
{
    public static readonly ILogger Logger = Log.ForContext(typeof(TradeUtils));

    /// <summary>
    /// Fetches the country's calendar entries for one year and keys them by date as yyyyMMdd, the
    /// format SimulateTrading uses for day strings. Two entries on the same date leave only the
    /// later one.
    /// </summary>
    public static async Task<Dictionary<string, Calendar>> GetCalendarTable(string baseAddress, string year, string countryCode)
    {
        List<Calendar>? calendarList = await HttpUtils.Get<List<Calendar>>($"{baseAddress}/api/calendar?countryCode={countryCode}&sYear={year}");

        Dictionary<string, Calendar> calendarTable = [];
        foreach (Calendar calendar in calendarList)
        {
            calendarTable[calendar.Date.ToString("yyyyMMdd")] = calendar;
        }

        return calendarTable;
    }

    /// <summary>
    /// Walks one day's bars in order and changes trade in place: it tracks the running high and
    /// low, recomputes the trailing stop, acts on Status, and marks an open trade to market on each
    /// close. dayCount and maxDayCount show whether this is the period's final day, whose last bar
    /// forces a close. marketList must be non-empty; SimulateTrading returns before calling here
    /// when it is empty.
    /// </summary>
    public static void TradeTheDay(string day, TradeSimulation trade, List<Market> marketList, int dayCount, int maxDayCount, double stopLossPrec, double slippage)
    {
        Logger.Debug($"TradeTheDay|> day:{day} ({(dayCount + 1)}/{maxDayCount})");
        Logger.Debug("=>trade:");
        Logger.Debug(trade.ToString());

        int marketIndex = 0;

        double marketPrice;
        // A trade carried over from an earlier day starts each side's stop from that side's own
        // extreme: a Long's from its highest high, a Short's from its lowest low.
        double highThreshold = trade.MaxMarket - (trade.MaxMarket * stopLossPrec);
        double lowThreshold = trade.MinMarket + (trade.MinMarket * stopLossPrec);
        Market maxMarket = new() { High = trade.MaxMarket };
        Market minMarket = new() { Low = trade.MinMarket };

        // Set market min and max at first iteration if needed
        if (maxMarket.High == 0)
        {
            // A stored extreme of exactly 0 counts as unset and is seeded from the first bar. The
            // double.MinValue and double.MaxValue that CreateTradeSimulation sets are replaced by
            // the first bar inside the loop instead. Long example: a first high of 100 with
            // stopLossPrec 0.02 gives a stop of 98.
            trade.MaxMarket = maxMarket.High = marketList[0].High;
            highThreshold = maxMarket.High - (maxMarket.High * stopLossPrec);
        }

        if (minMarket.Low == 0)
        {
            // Short example: a first low of 100 with stopLossPrec 0.02 gives a stop of 100 + 2 =
            // 102.
            trade.MinMarket = minMarket.Low = marketList[0].Low;
            lowThreshold = minMarket.Low + (minMarket.Low * stopLossPrec);
        }

        // Take trading decision
        foreach (var market in marketList)
        {
            Logger.Verbose($"Timestamp:{market.Timestamp:yyyy-MM-dd HH:mm:ss} O: {market.Open} C: {market.Close} L: {market.Low} H: {market.High} ");

            // Trades open at this averaged price, and forced last-bar closes also use it; stop
            // closes book the threshold instead.
            marketPrice = MarketUtils.GetAgvMarketPrice(market);

            // Min-Max management
            if (market.High > maxMarket.High)
            {
                // Thresholds move only when a new extreme appears, so a Long stop can only rise
                // and a Short stop can only fall. Example with 0.02: a new high of 110 lifts the
                // Long stop from 98 to 107.8. This bar's own extreme already moves the stop it is
                // tested against below.
                maxMarket = market;
                Logger.Verbose($"New market high:{maxMarket.High}");
                highThreshold = maxMarket.High - (maxMarket.High * stopLossPrec);
                Logger.Verbose($"{day} At:{market.Timestamp:HH:mm} setting highThreshold to:{highThreshold}");

                trade.MaxMarket = maxMarket.High;
            }

            if (market.Low < minMarket.Low)
            {
                minMarket = market;
                Logger.Verbose($"New market low:{minMarket.Low}");
                lowThreshold = minMarket.Low + (minMarket.Low * stopLossPrec);
                Logger.Verbose($"{day} At:{market.Timestamp:HH:mm} setting lowThreshold to:{lowThreshold}");

                trade.MinMarket = minMarket.Low;
            }

            // The stored trailing stop is the one of the trade's own side.
            trade.StopLossTrailing = trade.StrategyName == "Short" ? lowThreshold : highThreshold;

            // Only one status branch runs per bar, so a trade opened on this bar meets the stop
            // check only from the next bar on. The P&L update below already applies to it.
            switch (trade.Status)
            {
                case "Submitted":
                    switch (trade.StrategyName)
                    {
                        case "Long":
                            // Entry happens only on the bar whose position equals
                            // MarketUtils.MARKET_INDEX_1. If the day has fewer bars, the trade
                            // stays Submitted for the next call.
                            if (marketIndex == MarketUtils.MARKET_INDEX_1)
                            {
                                OpenTrade(trade, marketPrice, market.Timestamp, marketIndex, slippage);
                                Logger.Debug($"{day} At:{market.Timestamp:HH:mm} opening trade (buy), AinP:{marketPrice}");
                            }
                            break;
                        case "Short":
                            if (marketIndex == MarketUtils.MARKET_INDEX_1)
                            {
                                OpenTrade(trade, marketPrice, market.Timestamp, marketIndex, slippage);
                                Logger.Debug($"{day} At:{market.Timestamp.ToString("HH:mm")} opening trade (sell), AinP:{marketPrice}");
                            }
                            break;
                    }
                    break;
                case "Open":
                    switch (trade.StrategyName)
                    {
                        case "Long":
                            // Forces the exit on the final bar of the final day, for example the
                            // fifth day's last bar when dayCount is 4 and maxDayCount is 5. The
                            // exit is at the averaged price, and StopLoss stays 0.
                            if (marketIndex == (marketList.Count - 1) && dayCount == (maxDayCount - 1))
                            {
                                Logger.Debug($"{day} At:{market.Timestamp.ToString("HH:mm")} closing trade (sell), AoutP:{marketPrice}");
                                CloseTrade(trade, marketPrice, market.Timestamp, day, marketIndex);
                            }
                            else
                            {
                                // Only the bar's close triggers the stop, but the exit is booked
                                // at the threshold. Example: with a stop of 107.8 and a close of
                                // 107, the Long exits at 107.8.
                                if (market.Close < highThreshold)
                                {
                                    Logger.Debug($"{day} At:{market.Timestamp.ToString("HH:mm")} closing trade (sell), AoutP:{highThreshold}");
                                    Logger.Debug($"StopLoss:{highThreshold}");
                                    CloseTrade(trade, highThreshold, market.Timestamp, day, marketIndex, highThreshold);
                                }
                                else
                                {
                                    Logger.Debug($"Market Close:{market.Close} is still over threshold:{highThreshold}");
                                }
                            }
                            break;
                        case "Short":
                            if (marketIndex == (marketList.Count - 1) && dayCount == (maxDayCount - 1))
                            {
                                Logger.Debug($"{day} At:{market.Timestamp.ToString("HH:mm")} closing trade (buy), AoutP:{marketPrice}");
                                CloseTrade(trade, marketPrice, market.Timestamp, day, marketIndex);
                            }
                            else
                            {
                                // Mirrors the Long rule: a close of 102.5 against a stop of 102
                                // exits the Short at 102.
                                if (market.Close > lowThreshold)
                                {
                                    Logger.Debug($"{day} At:{market.Timestamp.ToString("HH:mm")} closing trade (buy), AoutP:{lowThreshold}");
                                    Logger.Debug($"StopLoss:{lowThreshold}");
                                    CloseTrade(trade, lowThreshold, market.Timestamp, day, marketIndex, lowThreshold);
                                }
                                else
                                {
                                    Logger.Debug($"Market Close:{market.Close} is still under threshold:{lowThreshold}");
                                }
                            }
                            break;
                    }
                    break;
                // A closed trade is left alone, but the loop still updates the extremes and
                // StopLossTrailing to the day's end.
                case "Close":
                    break;
                default:
                    break;
            }

            // Marks an open trade to market at this bar's close. A trade that CloseTrade closed on
            // this bar keeps the final P&L set there.
            if (trade.Status == "Open")
            {
                SetPL(trade, marketList[marketIndex].Close);
            }

            Logger.Debug($"trade=>:");
            Logger.Debug(trade.ToString());

            marketIndex++;
        }
        Logger.Debug("TradeTheDay<|");
    }

    /// <summary>
    /// Computes unrealised P&amp;L from the entry price AinP and Volume, with the sign flipped for
    /// Short, and PLPerc as a share of CTV. Example: a Long with AinP 100, volume 1 and price 103
    /// gets PL 3 and PLPerc 0.03. A zero CTV gives an infinite or NaN ratio, not an exception.
    /// </summary>
    private static void SetPL(TradeSimulation trade, double price)
    {
        switch (trade.StrategyName)
        {
            case "Long":
                trade.PL = (price - trade.AinP) * trade.Volume;
                break;
            case "Short":
                trade.PL = (trade.AinP - price) * trade.Volume;
                break;
            default:
                break;
        }
        trade.PLPerc = trade.PL / trade.CTV;
    }

    /// <summary>
    /// Sets the trade Open at the given bar and applies slippage against the trader. Example: a
    /// price of 100 with slippage 0.001 gives a Long entry of 100.1 and a Short entry of 99.9. CTV,
    /// the base of every PLPerc, comes from the adjusted price.
    /// </summary>
    private static void OpenTrade(TradeSimulation trade, double price, DateTime dt, int index, double slippage)
    {
        trade.Status = "Open";
        trade.OpenIndex = index;
        trade.AinT = dt;
        switch (trade.StrategyName)
        {
            case "Long":
                price += (price * slippage);
                trade.BuyPrice = price;
                trade.AinP = price;
                trade.CTV = trade.AinP * trade.Volume;
                break;
            case "Short":
                price -= (price * slippage);
                trade.SellPrice = price;
                trade.AinP = price;
                trade.CTV = trade.AinP * trade.Volume;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Books the exit and the duration since AinT in text and in seconds. stopLoss stays 0 unless a
    /// stop closed the trade. The exit price goes to SellPrice for a Long and to BuyPrice for a
    /// Short, mirroring OpenTrade. SimulateTrading also calls this when the strategy changes.
    /// </summary>
    public static void CloseTrade(TradeSimulation trade, double price, DateTime dt, string closeDay, int index, double stopLoss = 0)
    {
        Logger.Debug($"CLoseTrade|> price:{price} dt:{dt:yyyyMMdd HH:mm} closeDay:{closeDay} index:{index} stopLoss:{stopLoss}");
        Logger.Debug("=>trade:");
        Logger.Debug(trade.ToString());
        trade.Status = "Close";
        trade.AoutP = price;
        trade.CloseDay = closeDay;
        trade.CloseIndex = index;
        trade.StopLoss = stopLoss;
        trade.AoutT = dt;

        TimeSpan span = trade.AoutT - trade.AinT;
        trade.Duration = $"{span.Days} days, {span.Hours} hours, {span.Minutes} minutes";
        // Example: 1 day and 2 hours gives 86400 + 7200 = 93600 seconds. Seconds themselves are
        // ignored.
        trade.SecDuration = (span.Minutes * 60) + (span.Hours * 60 * 60) + (span.Days * 24 * 60 * 60);

        switch (trade.StrategyName)
        {
            case "Long":
                trade.SellPrice = price;
                trade.PL = (trade.AoutP - trade.AinP) * trade.Volume;
                trade.PLPerc = trade.PL / trade.CTV;
                break;
            case "Short":
                trade.BuyPrice = price;
                // Short example: an entry of 99.9 and an exit of 102 give PL = -(102 - 99.9) times
                // 1 = -2.1.
                trade.PL = -(trade.AoutP - trade.AinP) * trade.Volume;
                trade.PLPerc = trade.PL / trade.CTV;
                break;
            default:
                break;
        }
        Logger.Debug("trade=>:");
        Logger.Debug(trade.ToString());
        Logger.Debug("CloseTrade<|");
    }

    /// <summary>
    /// Builds a trade for the day with the given volume and sequence, POSTs it, and returns
    /// whatever object the API sends back. Status and StrategyName are not set here. day must be
    /// yyyyMMdd, or ParseExact throws a FormatException.
    /// </summary>
    public static async Task<TradeSimulation?> CreateTradeSimulation(string baseAddress, string day, string simulationId, string symbol, int type, int sequence, int quantity = 1)
    {
        Logger.Debug("CreateTrade|> day:" + day);
        TradeSimulation trade = new()
        {
            Day = day,
            Symbol = symbol,
            StrategyType = type,
            Volume = quantity,
            SimId = simulationId,
            DateTimeSent = DateTime.ParseExact(day, "yyyyMMdd", CultureInfo.InvariantCulture),
            MaxMarket = double.MinValue,
            MinMarket = double.MaxValue,
            Sequence = sequence
        };

        trade = await HttpUtils.Post<TradeSimulation, TradeSimulation>(baseAddress + "/api/trade/create-sim-trade", trade);

        Logger.Debug("CreateTrade<|");

        return trade;
    }

    /// <summary>
    /// Runs one holding period for a symbol, starting from day, and returns where the caller
    /// continues. The result is the next trading day after the period, the next trading day after a
    /// day with no strategy, or an empty string. strategyType sets the period length;
    /// shouldContinue chooses between looping over the whole period and processing a single day.
    /// </summary>
    public static async Task<string> SimulateTrading(string baseAddress, string symbol, string day, string simulationId, double stopLossPerc, bool shouldContinue, string countryCode, string freq, int strategyType, double slippage)
    {
        Logger.Debug($"SimulateTrading|> symbol:{symbol} day:{day} StopLossPerc:{stopLossPerc} Continue:{shouldContinue}");

        DateTime currentDay = CalendarUtils.GetDate(day);

        Dictionary<string, Dictionary<string, Calendar>> calendarTable = []; //to cache holydayTable

        Dictionary<string, Calendar> holydaysTable;
        if (calendarTable.ContainsKey($"{currentDay.Year}-{countryCode}"))
        {
            holydaysTable = calendarTable[$"{currentDay.Year}-{countryCode}"];
        }
        else
        {
            holydaysTable = await GetCalendarTable(baseAddress, currentDay.Year.ToString(), countryCode);
            calendarTable.Add($"{currentDay.Year}-{countryCode}", holydaysTable);
        }

        Logger.Verbose($"--- holidays ---");
        foreach (string key in holydaysTable.Keys)
        {
            Calendar calendar = holydaysTable[key];
            Logger.Verbose(key + ":" + calendar.Name);
        }

        Logger.Verbose($"---");

        // With shouldContinue false, a non-business day returns an empty string. That empty string
        // is also the result for missing market data; a missing strategy gives the next trading
        // day.
        if (!shouldContinue)
        {
            if (!CalendarUtils.IsBusinessDay(day, holydaysTable))
            {
                Logger.Information("Day " + day + " is not a business day.");
                return "";
            }
        }

        TradeSimulation? trade = await HttpUtils.Get<TradeSimulation>($"{baseAddress}/api/trade/get-trade-for-simulation?symbol={symbol}&simId=Sim&type={strategyType}");

        int dayCount = 0;
        int numDay = 0;
        // Period length by type: 0 is one day, 2 is three days and 1 is five days. Any other type
        // leaves 0, and the loop still runs once.
        switch (strategyType)
        {
            case 0:
                numDay = 1;
                break;
            case 2:
                numDay = 3;
                break;
            case 1:
                numDay = 5;
                break;
        }

        // if Week Open, set dayCount to last trade Sequence + 1 to restart at sunday index
        if (trade == null)
        {
            TradeSimulation lastTrade = await HttpUtils.Get<TradeSimulation>($"{baseAddress}/api/trade/get-trade-for-simulation?symbol={symbol}&simId=Sim&type={strategyType}&status=Close");
            if (lastTrade != null)
            {
                Logger.Debug($"lastTrade.Sequence:{lastTrade.Sequence}");
                // Five-day example: a last closed Sequence of 2 resumes at dayCount 3, while a
                // Sequence of 4 gives 5, which wraps to 0.
                dayCount = lastTrade.Sequence + 1;//restart at sunday index

                if (dayCount >= numDay)
                {
                    dayCount = 0;
                }
            }
        }

        // Because & binds tighter than ||, the body runs while both dayCount < numDay and
        // shouldContinue hold, and always at least once through first. With shouldContinue false,
        // exactly one day is processed.
        for (bool first = true; dayCount < numDay & shouldContinue || first; first = false)
        {
            day = CalendarUtils.GetNextTradingDay(day, holydaysTable);
            Logger.Information("Trading day:" + day);

            List<Market>? marketList = await HttpUtils.Get<List<Market>>($"{baseAddress}/api/market/get-market?day={day}&symbol={symbol}&freq={freq}");
            // A null or empty bar list ends the whole run with an empty string, even mid-period,
            // and the trade keeps its last saved state.
            if (marketList == null || marketList.Count == 0)
            {
                Logger.Information($"No market data for symbol:{symbol} for day: {day} freq:{freq}");
                return "";
            }

            //API call to get strategy
            Strategy? strategy = await HttpUtils.Get<Strategy>($"{baseAddress}/api/strategy/get-strategy?day={day}&Symbol={symbol}&type={strategyType}");

            if (strategy == null)
            {
                switch (strategyType)
                {
                    case 0:
                        Logger.Error("No One day Strategy for symbol:" + symbol + " day:" + day);
                        break;
                    case 2:
                        Logger.Error("No Three days Strategy for symbol:" + symbol + " day:" + day);
                        break;
                    case 1:
                        Logger.Error("No Week Strategy for symbol:" + symbol + " day:" + day);
                        break;
                }

                currentDay = DateTime.ParseExact(day, "yyyyMMdd", CultureInfo.InvariantCulture);
                currentDay = currentDay.AddDays(1); //restart to next day
                day = currentDay.ToString("yyyyMMdd");
                day = CalendarUtils.GetNextTradingDay(day, holydaysTable);
                Logger.Information("Next trading day:" + day);
                // The caller restarts from the next trading day computed just above.
                return day;
            }

            Logger.Information("day:" + day + " strategy:" + strategy.StrategyName);

            //First trade
            if (trade == null)
            {
                // Only StrategyValue 1 or 2 opens a position; any other value leaves trade null,
                // so the day passes with no simulation.
                if (strategy.StrategyValue == 1 || strategy.StrategyValue == 2)
                {
                    Logger.Information($"day:{day} symbol:{symbol} will enter the market with {strategy.StrategyName} position");
                    await CreateTradeSimulation(baseAddress, day, simulationId, symbol, strategyType, dayCount, 1);
                    // The trade is read back by status Submitted rather than taken from
                    // CreateTradeSimulation's return value.
                    trade = await HttpUtils.Get<TradeSimulation>($"{baseAddress}/api/trade/get-trade-for-simulation?symbol={symbol}&type={strategyType}&simId=Sim&status=Submitted");
                    Logger.Debug("New trade:");
                    Logger.Debug(trade.ToString());
                }
                else
                {
                    Logger.Information("Won't enter the market because of " + strategy.StrategyName + " strategy");
                }
            }
            else
            {
                Logger.Debug(trade.ToString());

                Logger.Information("A trade is open with a " + trade.StrategyName + " position");

                // Realigns dayCount to the trade's own day count. A trade created with Sequence 0
                // reaches Sequence 4 on its fifth day, where TradeTheDay forces the close.
                trade.Sequence++;
                dayCount = trade.Sequence;

                // First, if trade is sended, and strategy as changed, cancel trade
                if (!strategy.StrategyName.Equals(trade.StrategyName))
                {
                    // The old trade closes at the first bar's open with no slippage, is saved, and
                    // a new trade is created with the current dayCount as its sequence.
                    trade.Sequence++;
                    Logger.Information("Closing trade position besause of market inversion from:" + trade.StrategyName + " to:" + strategy.StrategyName);
                    CloseTrade(trade, marketList[0].Open, marketList[0].Timestamp, day, 0);
                    await HttpUtils.Put(trade, baseAddress + "/api/trade/update-sim-trade");

                    await CreateTradeSimulation(baseAddress, day, simulationId, symbol, strategyType, dayCount, 1);
                    trade = await HttpUtils.Get<TradeSimulation>($"{baseAddress}/api/trade/get-trade-for-simulation?symbol={symbol}&type={strategyType}&status=Submitted");
                    Logger.Debug("New trade:");
                    Logger.Debug(trade.ToString());
                }
            }

            if (trade != null)
            {
                TradeTheDay(day, trade, marketList, dayCount, numDay, stopLossPerc, slippage);
                //API call to update trade
                await HttpUtils.Put(trade, baseAddress + "/api/trade/update-sim-trade");

                // Dropping a closed trade lets a later day in the same period create a new one.
                if (trade.Status == "Close")
                {
                    trade = null;
                }
            }

            currentDay = DateTime.ParseExact(day, "yyyyMMdd", CultureInfo.InvariantCulture);
            currentDay = currentDay.AddDays(1);
            day = currentDay.ToString("yyyyMMdd");
            dayCount++;
        }

        // day was already advanced past the last processed day, so this returns the trading day
        // that follows it.
        day = CalendarUtils.GetNextTradingDay(day, holydaysTable);
        Logger.Information("Next trading day:" + day);
        Logger.Debug("SimulateWeekTrading<| day:" + day);
        return day;
    }
}
