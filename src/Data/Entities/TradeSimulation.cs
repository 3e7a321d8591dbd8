/*
 * Holds a simulated trade as the web API routes handle it: created with a new Id, replaced by Id
 * on update, then read back by symbol, type and status. ToString writes it as JSON with
 * CapitalUtils' shared serializer options.
 */
using SharedLibrary.Utils;

namespace Data.Entities;

/// <summary>
/// A simulated trade as TradeUtils replays it; Id is the web API's key of the stored trade.
/// </summary>
public class TradeSimulation
{
    public int Id { get; set; }
    public string Status { get; set; }
    public string StrategyName { get; set; }
    public int StrategyType { get; set; }
    public string Symbol { get; set; }
    public string Day { get; set; }
    /// <summary>
    /// Set by the caller; the tests read back the id given to SimulateTrading, such as "sim-1".
    /// </summary>
    public string SimId { get; set; }
    /// <summary>
    /// The tests expect 4 on a trade held from Monday to Friday.
    /// </summary>
    public int Sequence { get; set; }
    public double Volume { get; set; }
    public DateTime DateTimeSent { get; set; }
    public double AinP { get; set; }
    public DateTime AinT { get; set; }
    public double AoutP { get; set; }
    public DateTime AoutT { get; set; }
    public double BuyPrice { get; set; }
    public double SellPrice { get; set; }
    public double CTV { get; set; }
    public double PL { get; set; }
    public double PLPerc { get; set; }
    public double StopLoss { get; set; }
    public double StopLossTrailing { get; set; }
    public double MaxMarket { get; set; }
    public double MinMarket { get; set; }
    public int OpenIndex { get; set; }
    /// <summary>
    /// A trade closed at the first bar's Open of a day has CloseIndex 0 in the tests.
    /// </summary>
    public int CloseIndex { get; set; }
    public string CloseDay { get; set; }
    public string Duration { get; set; }
    public int SecDuration { get; set; }

    public override string ToString()
    {
        return System.Text.Json.JsonSerializer.Serialize(this, CapitalUtils.jsonSerializerOptions);
    }
}
