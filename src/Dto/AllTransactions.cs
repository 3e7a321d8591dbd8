/*
 * Wraps the JSON "transactions" array as a list of Transaction items; ToString serializes the
 * wrapper back to JSON with the shared CapitalUtils options.
 */
using SharedLibrary.Utils;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SharedLibrary.Dto
{
    public class AllTransactions
    {
        [JsonPropertyName("transactions")]
        public List<Transaction> Transactions { get; set; }

        public override string ToString()
        {
            return System.Text.Json.JsonSerializer.Serialize<AllTransactions>(this, CapitalUtils.jsonSerializerOptions);
        }
    }
}
