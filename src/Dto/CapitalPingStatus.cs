/*
 * Reads the single status string from a ping response and can print itself back as JSON through
 * the shared CapitalUtils options.
 */
using System.Text.Json.Serialization;
using SharedLibrary.Utils;

namespace SharedLibrary.Dto;

public class CapitalPingStatus
{
    [JsonPropertyName("status")]
    public string Status { get; set; }

    public override string ToString()
    {
        return System.Text.Json.JsonSerializer.Serialize<CapitalPingStatus>(this, CapitalUtils.jsonSerializerOptions);
    }
}
