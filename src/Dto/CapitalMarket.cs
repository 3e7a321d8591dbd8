/*
 * Describes one instrument's quote and trading details as mapped from lower-case JSON keys. Prices
 * are doubles, lot size, delay and scaling are ints, and market modes are a string list. ToString
 * serializes the whole object with the shared jsonSerializerOptions.
 */
using System.Text.Json.Serialization;
using static SharedLibrary.Utils.CapitalUtils;

namespace SharedLibrary.Dto;

public class CapitalMarket
{
    [JsonPropertyName("instrumentName")]
    public string InstrumentName { get; set; }

    [JsonPropertyName("expiry")]
    public string Expiry { get; set; }

    [JsonPropertyName("marketStatus")]
    public string MarketStatus { get; set; }

    [JsonPropertyName("epic")]
    public string Epic { get; set; }

    [JsonPropertyName("symbol")]
    public string Symbol { get; set; }

    [JsonPropertyName("instrumentType")]
    public string InstrumentType { get; set; }

    /// <summary>
    /// A JSON number with a fractional part cannot be read into an int property such as this one,
    /// and deserialization fails.
    /// </summary>
    [JsonPropertyName("lotSize")]
    public int LotSize { get; set; }

    [JsonPropertyName("high")]
    public double High { get; set; }

    [JsonPropertyName("low")]
    public double Low { get; set; }

    [JsonPropertyName("percentageChange")]
    public double PercentageChange { get; set; }

    [JsonPropertyName("netChange")]
    public double NetChange { get; set; }

    [JsonPropertyName("bid")]
    public double Bid { get; set; }

    [JsonPropertyName("offer")]
    public double Offer { get; set; }

    /// <summary>
    /// System.Text.Json reads a DateTime only from an ISO 8601 string, so any other date text makes
    /// reading the whole object throw a JsonException.
    /// </summary>
    [JsonPropertyName("updateTime")]
    public DateTime UpdateTime { get; set; }

    [JsonPropertyName("updateTimeUTC")]
    public DateTime UpdateTimeUTC { get; set; }

    [JsonPropertyName("delayTime")]
    public int DelayTime { get; set; }

    [JsonPropertyName("streamingPricesAvailable")]
    public bool StreamingPricesAvailable { get; set; }

    [JsonPropertyName("scalingFactor")]
    public int ScalingFactor { get; set; }

    [JsonPropertyName("marketModes")]
    public List<string> MarketModes { get; set; }

    public override string ToString()
    {
        return System.Text.Json.JsonSerializer.Serialize(this, jsonSerializerOptions);
    }
}
