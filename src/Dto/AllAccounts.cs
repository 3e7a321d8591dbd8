/*
 * Wraps the account list found under the JSON "accounts" key; ToString serializes it with the
 * shared jsonSerializerOptions.
 */
using System.Text.Json.Serialization;
using static SharedLibrary.Utils.CapitalUtils;

namespace SharedLibrary.Dto;

public class AllAccounts
{
    [JsonPropertyName("accounts")]
    public List<Account> Accounts { get; set; }

    public override string ToString()
    {
        return System.Text.Json.JsonSerializer.Serialize(this, jsonSerializerOptions);
    }
}
