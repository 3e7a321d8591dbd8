using System.Text.Json.Serialization;
using static SharedLibrary.Utils.CapitalUtils;

namespace SharedLibrary.Dto;

/// <summary>
/// One entry of the activity list.
/// </summary>
public class Activity
{
    [JsonPropertyName("details")]
    public ActivityDetails Details { get; set; }

    public override string ToString()
    {
        return System.Text.Json.JsonSerializer.Serialize(this, jsonSerializerOptions);
    }
}
