/*
 * Receives four boolean flags from the account-switch reply. It has no ToString override, so
 * printing it gives only its type name.
 */
using System.Text.Json.Serialization;

namespace SharedLibrary.Dto;

public class SwitchAccountResponse
{
    [JsonPropertyName("trailingStopsEnabled")]
    public bool TrailingStopsEnabled { get; set; }

    [JsonPropertyName("dealingEnabled")]
    public bool DealingEnabled { get; set; }

    [JsonPropertyName("hasActiveDemoAccounts")]
    public bool HasActiveDemoAccounts { get; set; }

    [JsonPropertyName("hasActiveLiveAccounts")]
    public bool HasActiveLiveAccounts { get; set; }
}
