/*
 * Wraps the JSON "positions" array as a list of CapitalPositionInfo entries, each pairing a
 * position with its market, and renders itself as JSON.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SharedLibrary.Utils;

namespace SharedLibrary.Dto;

public class AllCapitalPositions 
{

   [JsonPropertyName("positions")]
   public List<CapitalPositionInfo> Positions { get; set; }

    public override string ToString()
    {
        return System.Text.Json.JsonSerializer.Serialize<AllCapitalPositions>(this, CapitalUtils.jsonSerializerOptions);
    }

}
