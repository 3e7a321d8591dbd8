/*
 * Maps a quote JSON object onto typed fields: price and change, daily and yearly ranges, two
 * moving averages, volume, open, previous close and a numeric timestamp. Unlike the
 * CapitalUtils-based types, it has no ToString override.
 */
using System.Text.Json.Serialization;

namespace SharedLibrary.Dto;

public class FinModQuoteDto
{
    [JsonPropertyName("symbol")]
    public string Symbol { get; set; }

    [JsonPropertyName("name")]
    public string Name { get; set; }

    [JsonPropertyName("price")]
    public double Price { get; set; }

    [JsonPropertyName("changesPercentage")]
    public double ChangesPercentage { get; set; }

    [JsonPropertyName("change")]
    public double Change { get; set; }

    [JsonPropertyName("dayLow")]
    public double DayLow { get; set; }

    [JsonPropertyName("dayHigh")]
    public double DayHigh { get; set; }

    [JsonPropertyName("yearHigh")]
    public double YearHigh { get; set; }

    [JsonPropertyName("yearLow")]
    public double YearLow { get; set; }

    [JsonPropertyName("priceAvg50")]
    public double PriceAvg50 { get; set; }

    [JsonPropertyName("priceAvg200")]
    public double PriceAvg200 { get; set; }

    [JsonPropertyName("exchange")]
    public string Exchange { get; set; }

    [JsonPropertyName("volume")]
    public double Volume { get; set; }

    /// <summary>
    /// Only AvgVolume is nullable, so a JSON null here deserializes, while a null in any double
    /// field throws a JsonException.
    /// </summary>
    [JsonPropertyName("avgVolume")]
    public double? AvgVolume { get; set; }

    [JsonPropertyName("open")]
    public double Open { get; set; }

    [JsonPropertyName("previousClose")]
    public double PreviousClose { get; set; }

    /// <summary>
    /// Kept as the raw long; nothing here converts it to a DateTime.
    /// </summary>
    [JsonPropertyName("timestamp")]
    public long Timestamp { get; set; }
}
