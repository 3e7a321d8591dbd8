/*
 * Maps the upper-case asset-class keys of a leverage object to one LeveragesInfo each. A key
 * missing from the JSON leaves its property null, and Preferences.GetLeverage then dereferences
 * that null.
 */
using System.Text.Json.Serialization;
using static SharedLibrary.Utils.CapitalUtils;

namespace SharedLibrary.Dto;

public class Leverages
{
    [JsonPropertyName("SHARES")]
    public LeveragesInfo Shares { get; set; }

    [JsonPropertyName("CURRENCIES")]
    public LeveragesInfo Currencies { get; set; }

    [JsonPropertyName("INDICES")]
    public LeveragesInfo Indices { get; set; }

    [JsonPropertyName("CRYPTOCURRENCIES")]
    public LeveragesInfo Cryptocurrencies { get; set; }

    [JsonPropertyName("COMMODITIES")]
    public LeveragesInfo Commodities { get; set; }

    public override string ToString()
    {
        return System.Text.Json.JsonSerializer.Serialize(this, jsonSerializerOptions);
    }
}
