/*
 * Carries one deal id and its status string, as listed under a confirmation's affectedDeals array,
 * and prints itself as JSON.
 */
using System.Text.Json.Serialization;
using SharedLibrary.Utils;

namespace SharedLibrary.Dto;

public class CapitalAffectedDeal
{
    [JsonPropertyName("dealId")]
    public string DealId { get; set; }
    [JsonPropertyName("status")]
    public string Status { get; set; }

    public override string ToString()
    {
        return System.Text.Json.JsonSerializer.Serialize<CapitalAffectedDeal>(this, CapitalUtils.jsonSerializerOptions);
    }
}
