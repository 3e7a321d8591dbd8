namespace Data.Entities;

/// <summary>
/// A forecast bar; Timeslot 0 is the whole day, 1 and up the half hours.
/// </summary>
public class Forecast
{
    public int Timeslot { get; set; }
    public DateTime Timestamp { get; set; }
    public DateTime LoadTimestamp { get; set; }
    public string Symbol { get; set; }
    public string Day { get; set; }
    public double Open { get; set; }
    public double High { get; set; }
    public double Low { get; set; }
    public double Close { get; set; }
    public double Volume { get; set; }
    public bool Valid { get; set; }
    public string Reason { get; set; }
}
