using System;
using System.Text.Json.Serialization;
using SharedLibrary.Utils;

namespace SharedLibrary.Dto;

/// <summary>
/// One open position as read from the broker API; property names map one to one onto the camelCase
/// JSON keys.
/// </summary>
public class CapitalPosition
{
    [JsonPropertyName("contractSize")]
    public int ContractSize { get; set; }
    [JsonPropertyName("createdDate")]
    public DateTime CreatedDate { get; set; }
    [JsonPropertyName("createdDateUTC")]
    public DateTime CreatedDateUTC { get; set; }
    [JsonPropertyName("dealId")]
    public string DealId { get; set; }
    [JsonPropertyName("dealReference")]
    public string DealReference { get; set; }
    [JsonPropertyName("workingOrderId")]
    public string WorkingOrderId { get; set; }
    /// <summary>
    /// Size is a double because deal sizes can be fractional, unlike ContractSize and Leverage,
    /// which are ints.
    /// </summary>
    [JsonPropertyName("size")]
    public double Size { get; set; }
    [JsonPropertyName("leverage")]
    public int Leverage { get; set; }
    [JsonPropertyName("upl")]
    public double Upl { get; set; }
    [JsonPropertyName("direction")]
    public string Direction { get; set; }
    [JsonPropertyName("level")]
    public double Level { get; set; }
    [JsonPropertyName("currency")]
    public string Currency { get; set; }
    [JsonPropertyName("guaranteedStop")]
    public bool GuaranteedStop { get; set; }
    /// <summary>
    /// StopLevel is a non-nullable double, so a position without a stop reads as 0 rather than
    /// null.
    /// </summary>
    [JsonPropertyName("stopLevel")]
    public double StopLevel { get; set; }

    /// <summary>
    /// The distance between the current level and the trailing stop level, provided in points, 
    /// when opening a position with a trailing stop.  
    /// </summary>
    [JsonPropertyName("trailingStopDistance")]
    public double TrailingStopDistance { get; set; }

    /// <summary>
    /// true if the position is open with a trailing stop
    /// </summary>
    [JsonPropertyName("trailingStop")]
    public bool TrailingStop { get; set; }

    /// <summary>
    /// The JSON text is also what ToString returns, so changing the shared options changes log
    /// output everywhere.
    /// </summary>
    public override string ToString()
    {
        return System.Text.Json.JsonSerializer.Serialize<CapitalPosition>(this, CapitalUtils.jsonSerializerOptions);
    }


}
