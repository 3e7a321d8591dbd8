/*
 * Holds the balance, deposit, profit/loss and available amounts as doubles under lower-case JSON
 * keys. Session.AccountInfo uses this type, and ToString serializes it with the shared options.
 */
using System.Text.Json.Serialization;
using static SharedLibrary.Utils.CapitalUtils;

namespace SharedLibrary.Dto;

public class Balance
{
    [JsonPropertyName("balance")]
    public  double BalanceValue { get; set; }

    [JsonPropertyName("deposit")]
    public  double Deposit { get; set; }

    [JsonPropertyName("profitLoss")]
    public  double ProfitLoss { get; set; }

    [JsonPropertyName("available")]
    public  double Available { get; set; }

    public override string ToString()
    {
        return System.Text.Json.JsonSerializer.Serialize(this, jsonSerializerOptions);
    }
}
