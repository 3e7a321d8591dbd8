/*
 * Carries one trade from entry to close, with its prices, profit and loss, broker deal references
 * and timestamps.
 */
namespace Data.Entities;

/// <summary>
/// A stored trade, as TradeDto and TradeRecapDto read it.
/// </summary>
public class Trade
{
    public int Id { get; set; }
    public string User { get; set; }
    public string Symbol { get; set; }
    public string StrategyName { get; set; }
    public double MarketOpen { get; set; }
    public double MarketClose { get; set; }
    public double StopLoss { get; set; }
    /// <summary>
    /// Fractional; the recap mapping truncates it, so 2.5 becomes a quantity of 2.
    /// </summary>
    public double Volume { get; set; }
    public double PL { get; set; }
    /// <summary>
    /// A StrategyType value; in the tests TradeRecapDto names 1 "Week".
    /// </summary>
    public int StrategyType { get; set; }
    public double PLPerc { get; set; }
    public double MarginPLPerc { get; set; }
    public double CTV { get; set; }
    public double AinP { get; set; }
    public double AoutP { get; set; }
    public string Status { get; set; }
    public string DealReference { get; set; }
    public string DealId { get; set; }
    /// <summary>
    /// The tests expect TradeDto to give this and DateTimeClose passed through ToLocalTime.
    /// </summary>
    public DateTime DateTimeSent { get; set; }
    public DateTime DateTimeClose { get; set; }
    public DateTime DateTimeConfirmation { get; set; }
    /// <summary>
    /// Day and CloseDay are yyyyMMdd strings, as in the tests.
    /// </summary>
    public string Day { get; set; }
    public string CloseDay { get; set; }
    public string BrokerName { get; set; }
    public string BrokerAccountId { get; set; }
    public string Currency { get; set; }
    public int Leverage { get; set; }
    public DateTime ValidUntil { get; set; }
    public double StopLossTrailing { get; set; }
    public double MaxDrawdown { get; set; }
    public double MarginRequired { get; set; }
}
