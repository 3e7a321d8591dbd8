/*
 * Pairs one CapitalPosition with its CapitalMarket, as each entry of a positions list arrives, and
 * serializes both nested objects in ToString.
 */
using System.Text.Json.Serialization;
using SharedLibrary.Utils;

namespace SharedLibrary.Dto;

public class CapitalPositionInfo 
{
    [JsonPropertyName("position")]
    public CapitalPosition Position { get; set; }
    [JsonPropertyName("market")]
    public CapitalMarket Market { get; set; }

    public override string ToString()
    {
        return System.Text.Json.JsonSerializer.Serialize<CapitalPositionInfo>(this, CapitalUtils.jsonSerializerOptions);
    }
}
