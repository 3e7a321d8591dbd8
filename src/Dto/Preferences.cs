/*
 * Holds the hedging flag and the per-asset-class leverages, and GetLeverage picks the current
 * leverage for a named asset class.
 */
using System.Text.Json.Serialization;
using static SharedLibrary.Utils.CapitalUtils;

namespace SharedLibrary.Dto;

public class Preferences
{
    [JsonPropertyName("hedgingMode")]
    public bool HedgingMode { get; set; }

    [JsonPropertyName("leverages")]
    public Leverages Leverages { get; set; }

    public override string ToString()
    {
        return System.Text.Json.JsonSerializer.Serialize(this, jsonSerializerOptions);
    }

    /// <summary>
    /// The name must match a case label exactly, so "shares" or "SHARES" fall to the default and
    /// return 0. A null Leverages or a null entry throws a NullReferenceException.
    /// </summary>
    public int GetLeverage(string market)
    {
        switch (market)
        {
            case "Shares":
                return Leverages.Shares.Current;
            case "Currencies":
                return Leverages.Currencies.Current;
            case "Indices":
                return Leverages.Indices.Current;
            case "Cryptocurrencies":
                return Leverages.Cryptocurrencies.Current;
            case "Commodities":
                return Leverages.Commodities.Current;
            default:
                return 0;
        }
    }
}
