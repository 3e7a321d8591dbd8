/*
 * A price bar of one symbol; the nullable indicator fields stay null unless set, as on the bars
 * the tests build.
 */
namespace Data.Entities;

/// <summary>
/// One market bar of a symbol; Day is yyyyMMdd.
/// </summary>
public class Market
{
    public int Id { get; set; }
    public DateTime Timestamp { get; set; }
    public DateTime LoadTimestamp { get; set; }
    public string Symbol { get; set; }
    public string Day { get; set; }
    public double Open { get; set; }
    public double High { get; set; }
    public double Low { get; set; }
    public double Close { get; set; }
    public double Volume { get; set; }
    public double? HalfTrend { get; set; }
    public double? ArrowUp { get; set; }
    public double? ArrowDown { get; set; }
    public int? HTSignal { get; set; }
    /// <summary>
    /// WebApiRoutes matches this exactly against the freq query, such as "30min".
    /// </summary>
    public string? Freq { get; set; }
}
