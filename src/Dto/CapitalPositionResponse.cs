/*
 * Holds the "dealReference" string returned for a position request; ToString serializes it with
 * the shared options.
 */
using System.Text.Json.Serialization;
using static SharedLibrary.Utils.CapitalUtils;

namespace SharedLibrary.Dto;

public class CapitalPositionResponse
{
    [JsonPropertyName("dealReference")]
    public string DealReference { get; set; }

    public override string ToString()
    {
        return System.Text.Json.JsonSerializer.Serialize(this, jsonSerializerOptions);
    }
}
