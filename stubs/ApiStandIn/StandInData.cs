// Data of the web API stand-in: holidays, bars and strategies from the data file, and the
// simulated trades, which live in memory.
using Data.Entities;

namespace ApiStandIn;

public class StandInData
{
    /// <summary>
    /// Holidays by country code.
    /// </summary>
    public Dictionary<string, List<Calendar>> Holidays { get; set; } = [];
    public List<Market> Markets { get; set; } = [];
    public List<DayStrategy> Strategies { get; set; } = [];
    public List<TradeSimulation> Trades { get; set; } = [];
}

/// <summary>
/// A strategy of one type, in force from Day up to ValidUntil (both yyyyMMdd).
/// </summary>
public class DayStrategy : Strategy
{
    public string Day { get; set; }
    public int Type { get; set; }
}
