/*
 * Holds account and session details mapped from camel-case JSON keys, including the current
 * Balance and the account list, plus two token strings. ToString serializes the whole object with
 * the shared options.
 */
using System.Text.Json.Serialization;
using static SharedLibrary.Utils.CapitalUtils;

namespace SharedLibrary.Dto;

public class Session : ISession
{
    [JsonPropertyName("accountType")] public string AccountType {get; set;}
    [JsonPropertyName("accountInfo")] public Balance AccountInfo {get; set;}
    [JsonPropertyName("currencyIsoCode")] public string CurrencyIsoCode {get; set;}
    [JsonPropertyName("currencySymbol")]public string CurrencySymbol {get; set;}
    [JsonPropertyName("currentAccountId")] public string CurrentAccountId {get; set;}
    [JsonPropertyName("streamingHost")] public string StreamingHost {get; set;}
    [JsonPropertyName("accounts")] public List<Account> Accounts {get; set;}
    [JsonPropertyName("clientId")] public string ClientId {get; set;}
    [JsonPropertyName("timezoneOffset")] public int TimezoneOffset {get; set;}
    [JsonPropertyName("hasActiveDemoAccounts")] public bool HasActiveDemoAccounts {get; set;}
    [JsonPropertyName("hasActiveLiveAccounts")] public bool HasActiveLiveAccounts {get; set;}
    [JsonPropertyName("trailingStopsEnabled")] public bool TrailingStopsEnabled {get; set;}
    /// <summary>
    /// Cst and XSecurityToken carry no JsonPropertyName, so their JSON names come from the C# names
    /// as shaped by any naming policy in jsonSerializerOptions.
    /// </summary>
    public string Cst {get;set;}
    public string XSecurityToken {get;set;}

    public override string ToString()
    {
        return System.Text.Json.JsonSerializer.Serialize(this, jsonSerializerOptions);
    }
}
