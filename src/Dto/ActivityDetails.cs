/*
 * Holds one activity's deal details as read from JSON, each property bound to its camelCase key by
 * a JsonPropertyName attribute, and turns itself back into JSON for display through ToString with
 * the shared CapitalUtils options.
 */
using System.Text.Json.Serialization;
using SharedLibrary.Utils;

namespace SharedLibrary.Dto;

    public class ActivityDetails 
    {
        [JsonPropertyName("dealReference")]
        public string DealReference { get; set; }
        [JsonPropertyName("marketName")]
        public string MarketName { get; set; }
        [JsonPropertyName("currency")]
        public string Currency { get; set; }
        [JsonPropertyName("size")]
        public double Size { get; set; }
        [JsonPropertyName("direction")]
        public string Direction { get; set; }
        [JsonPropertyName("level")]
        public double Level { get; set; }
        [JsonPropertyName("stopLevel")]
        public double StopLevel { get; set; }
        [JsonPropertyName("guaranteedStop")]
        public bool GuaranteedStop { get; set; }
        [JsonPropertyName("stopDistance")]
        public double StopDistance { get; set; }
        [JsonPropertyName("openPrice")]
        public double OpenPrice { get; set; }

    public override string ToString()
    {
        // The numeric fields are non-nullable doubles, so a key missing from the input leaves 0
        // here, and GuaranteedStop stays false.
        return System.Text.Json.JsonSerializer.Serialize<ActivityDetails>(this, CapitalUtils.jsonSerializerOptions);
    }
}
