using System.Text.Json.Serialization;
using static SharedLibrary.Utils.CapitalUtils;

namespace SharedLibrary.Dto;

/// <summary>
/// The leverage of one market category.
/// </summary>
public class LeveragesInfo
{
    [JsonPropertyName("current")]
    public int Current { get; set; }

    public override string ToString()
    {
        return System.Text.Json.JsonSerializer.Serialize(this, jsonSerializerOptions);
    }
}
