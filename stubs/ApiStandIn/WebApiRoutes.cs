// Stand-in for the trading system's web API: the calendar, market, strategy and simulated-trade
// routes that TradeUtils calls.
using Data.Entities;
using SharedLibrary.Constants;

namespace ApiStandIn;

public static class WebApiRoutes
{
    public static void Map(WebApplication app, StandInData data)
    {
        app.MapGet("/api/calendar", (string countryCode, int sYear) =>
            data.Holidays.GetValueOrDefault(countryCode, []).Where(c => c.Date.Year == sYear));

        app.MapGet("/api/market/get-market", (string day, string symbol, string freq) =>
            data.Markets.Where(m => m.Day == day && m.Symbol == symbol && m.Freq == freq).OrderBy(m => m.Timestamp));

        app.MapGet("/api/strategy/get-strategy", (string day, string symbol, int type) =>
            FindStrategy(data, day, symbol, type) is { } strategy ? Results.Ok(strategy) : Results.NotFound());

        // simId is no filter: the library asks under "Sim" for trades that it created under its
        // own simulation id.
        app.MapGet("/api/trade/get-trade-for-simulation", (string symbol, int type, string? status) =>
        {
            lock (data.Trades)
            {
                var trade = data.Trades
                    .Where(t => t.Symbol == symbol && t.StrategyType == type)
                    .Where(t => status == null ? t.Status != TradeStatus.Close : t.Status == status)
                    .MaxBy(t => t.Id);
                return trade is null ? Results.NotFound() : Results.Ok(trade);
            }
        });

        app.MapPost("/api/trade/create-sim-trade", (TradeSimulation trade) =>
        {
            lock (data.Trades)
            {
                trade.Id = data.Trades.Count == 0 ? 1 : data.Trades.Max(t => t.Id) + 1;
                trade.Status = TradeStatus.Submitted;
                trade.StrategyName = FindStrategy(data, trade.Day, trade.Symbol, trade.StrategyType)?.StrategyName!;
                data.Trades.Add(trade);
                return trade;
            }
        });

        app.MapPut("/api/trade/update-sim-trade", (TradeSimulation trade) =>
        {
            lock (data.Trades)
            {
                int index = data.Trades.FindIndex(t => t.Id == trade.Id);
                if (index < 0)
                {
                    return Results.NotFound();
                }
                data.Trades[index] = trade;
                return Results.Ok();
            }
        });
    }

    /// <summary>
    /// The newest strategy of the symbol and type that is in force on day.
    /// </summary>
    private static DayStrategy? FindStrategy(StandInData data, string day, string symbol, int type) =>
        data.Strategies
            .Where(s => s.Symbol == symbol && s.Type == type)
            .Where(s => string.CompareOrdinal(s.Day, day) <= 0 && string.CompareOrdinal(day, s.ValidUntil) <= 0)
            .MaxBy(s => s.Day);
}
