using System.Text.Json.Serialization;
using static SharedLibrary.Utils.CapitalUtils;

namespace SharedLibrary.Dto;

/// <summary>
/// Body of a session request; with EncryptedPassword the password is the output of
/// CapitalUtils.EncryptPassword.
/// </summary>
public class CapitalSessionRequest
{
    [JsonPropertyName("identifier")]
    public string Identifier { get; set; }

    [JsonPropertyName("password")]
    public string Password { get; set; }

    [JsonPropertyName("encryptedPassword")]
    public bool EncryptedPassword { get; set; }

    public override string ToString()
    {
        return System.Text.Json.JsonSerializer.Serialize(this, jsonSerializerOptions);
    }
}
