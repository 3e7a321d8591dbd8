namespace Data.Entities;

/// <summary>
/// The strategy of a symbol; ValidUntil is yyyyMMdd and StrategyValue one of StrategyValues.
/// </summary>
public class Strategy
{
    public string Symbol { get; set; }
    public string StrategyName { get; set; }
    public string ValidUntil { get; set; }
    public int StrategyValue { get; set; }
}
