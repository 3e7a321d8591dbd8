using Data.Entities;
using System;

namespace SharedLibrary.Dto;

/*
[
  {
    "timestamp": "2024-11-09T16:00:00+02:00",
    "symbol": "BABE",
    "close": 48.709999,
    "high": 48.919498,
    "low": 47.712502,
    "open": 47.938999,
    "volume": 7487901,
    "halfTrend": 48.711201,
    "arrowUp": null,
    "arrowDown": null,
    "HTSignal": 0,
    "freq": "hour"
  },
  {
    "timestamp": "2024-11-09T17:00:00+02:00",
    "symbol": "BABE",
    "close": 48.81,
    "high": 48.925899,
    "low": 48.691101,
    "open": 48.679699,
    "volume": 5108021,
    "halfTrend": 48.597801,
    "arrowUp": 48.5117,
    "arrowDown": null,
    "HTSignal": 1,
    "freq": "hour"
  }
]

 */
public class MarketDto
{
    /// <summary>
    /// The sample above shows an offset in the timestamp, but DateTime keeps no offset. Values are
    /// compared as they are stored.
    /// </summary>
    public DateTime Timestamp { get; set; }
    public string Symbol { get; set; }
    public double Open { get; set; }
    public double Close { get; set; }
    public double High { get; set; }
    public double Low { get; set; }
    public double Volume { get; set; }
    /// <summary>
    /// Trend fields stay null when a bar has no signal, as in the sample where both arrows are
    /// null.
    /// </summary>
    public double? HalfTrend { get; set; }
    public double? ArrowUp { get; set; }
    public double? ArrowDown { get; set; }
    public int? HTSignal { get; set; }
    public string? Freq { get; set; }

    /// <summary>
    /// Copies every field from the stored Market entity one to one; Freq may be null.
    /// </summary>
    public static MarketDto MapFrom(Market m) =>
    new()
    {
        Timestamp = m.Timestamp,
        Symbol = m.Symbol,
        Open = m.Open,
        Close = m.Close,
        High = m.High,
        Low = m.Low,
        Volume = m.Volume,
        HalfTrend = m.HalfTrend,
        ArrowUp = m.ArrowUp,
        ArrowDown = m.ArrowDown,
        HTSignal = m.HTSignal,
        Freq = m.Freq,
    };
}
