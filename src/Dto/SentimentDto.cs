/*
 * Carries one symbol's sentiment figures for a day, with one-day and seven-day overall, negative
 * and positive scores, and renders itself as JSON through the shared serializer options.
 */
using System.Text.Json;

using SharedLibrary.Utils;

namespace SharedLibrary.Dto
{
    public class SentimentDto
    {
        public string Symbol { get; set; }
        public string Day { get; set; }
        public decimal Sentiment1d { get;set; }
        public decimal Negative1d {get;set;}
        public decimal Positive1d {get;set;}
        public decimal Sentiment7d {get;set;}
        public decimal Negative7d {get;set;}
        public decimal Positive7d {get;set;}
        public override string ToString()
        {
            return JsonSerializer.Serialize(this, CapitalUtils.jsonSerializerOptions);
        }

    }
}
