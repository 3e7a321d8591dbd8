/*
 * Carries the id of the account to switch to under the "accountId" key; ToString serializes it
 * with the shared options.
 */
using System.Text.Json.Serialization;
using static SharedLibrary.Utils.CapitalUtils;

namespace SharedLibrary.Dto;

public class SwitchAccountRequest
{
    [JsonPropertyName("accountId")]
    public string AccountId { get; set; }

    public override string ToString()
    {
        return System.Text.Json.JsonSerializer.Serialize(this, jsonSerializerOptions);
    }
}
