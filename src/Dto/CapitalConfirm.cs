/*
 * Holds the result of a deal confirmation read from JSON: its date, two status strings, epic,
 * reference and id, price level, size and direction, stop settings, and the CapitalAffectedDeal
 * entries it touched. ToString serializes the whole object, nested deals included, with the shared
 * CapitalUtils options.
 */
using System;
using System.Text.Json.Serialization;
using System.Collections.Generic;
using SharedLibrary.Utils;

namespace SharedLibrary.Dto;

public class CapitalConfirm
{
    [JsonPropertyName("date")]
    public DateTime Date { get; set; }
    [JsonPropertyName("status")]
    public string Status { get; set; }
    [JsonPropertyName("dealStatus")]
    public string DealStatus { get; set; }
    [JsonPropertyName("epic")]
    public string Epic { get; set; }
    [JsonPropertyName("dealReference")]
    public string DealReference { get; set; }
    [JsonPropertyName("dealId")]
    public string DealId { get; set; }
    /// <summary>
    /// Stays null when the JSON has no affectedDeals key, so callers must check it before
    /// iterating.
    /// </summary>
    [JsonPropertyName("affectedDeals")]
    public List<CapitalAffectedDeal> AffectedDeals { get; set; }
    [JsonPropertyName("level")]
    public double Level { get; set; }
    [JsonPropertyName("size")]
    public double Size { get; set; }
    [JsonPropertyName("direction")]
    public string Direction { get; set; }
    [JsonPropertyName("stopDistance")]
    public double StopDistance { get; set; }
    [JsonPropertyName("guaranteedStop")]
    public bool GuaranteedStop { get; set; }
    [JsonPropertyName("trailingStop")]
    public bool TrailingStop { get; set; }

    public override string ToString()
    {
        return System.Text.Json.JsonSerializer.Serialize<CapitalConfirm>(this, CapitalUtils.jsonSerializerOptions);
    }

}
