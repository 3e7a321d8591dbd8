/*
 * Holds a key string and a long timestamp read from the "encryptionKey" and "timeStamp" JSON keys.
 * ToString writes them back with the shared jsonSerializerOptions.
 */
using System.Text.Json.Serialization;
using static SharedLibrary.Utils.CapitalUtils;

namespace SharedLibrary.Dto;

public class CapitalEncryptionKey
{
    [JsonPropertyName("encryptionKey")]
    public string EncryptionKey { get; set; }

    [JsonPropertyName("timeStamp")]
    public long TimeStamp { get; set; }

    public override string ToString()
    {
        return System.Text.Json.JsonSerializer.Serialize(this, jsonSerializerOptions);
    }
}
