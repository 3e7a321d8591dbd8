using System;
using System.Text.Json.Serialization;


namespace SharedLibrary.Dto;


/*
 [
    {
    "id": 332,
    "day": "2024-12-27T00:00:00+02:00",
    "symbol": "ET",
    "HTSignal": 2,
    "halfTrend": 16.2401
    },
    {
    "id": 848,
    "day": "2024-12-30T00:00:00+02:00",
    "symbol": "BABE",
    "HTSignal": 0,
    "halfTrend": null
    }
    ]
 */
public class MarketTrendDto
{
    /// <summary>
    /// Day is kept as a string, so the offset shown in the sample survives without conversion.
    /// </summary>
    public Int32 Id { get; set; }
    public string Day { get; set; }
    public string Symbol { get; set; }
    /// <summary>
    /// HTSignal and HalfTrend are nullable, matching the sample entry with a null halfTrend.
    /// </summary>
    public Int32? HTSignal { get; set; }
    public double? HalfTrend { get; set; }
}
