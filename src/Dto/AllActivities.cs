/*
 * Wraps a JSON object whose "activities" array is read into a list of Activity items, and prints
 * itself back as JSON via ToString.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SharedLibrary.Utils;

namespace SharedLibrary.Dto
{
    public class AllActivities
    {
        [JsonPropertyName("activities")]
        public List<Activity> Activities { get; set; }

        public override string ToString()
        {
            return System.Text.Json.JsonSerializer.Serialize<AllActivities>(this, CapitalUtils.jsonSerializerOptions);   
        }
    }
}
