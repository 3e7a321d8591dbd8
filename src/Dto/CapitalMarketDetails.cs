/*
 * Models a market-details JSON response as a small tree: CapitalMarketDetails holds an Instrument,
 * a DealingRules block and a Snapshot of current prices. DealingRules groups its limits as
 * UnitValue pairs of a unit string and a number, OpeningHours lists per-weekday entries with a
 * zone, and OvernightFee holds long and short rates with swap charge timing. Every class here
 * overrides ToString to serialize itself with the shared CapitalUtils options, so printing a
 * parent also writes out its nested objects.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using System;
using SharedLibrary.Utils;

namespace SharedLibrary.Dto;

 /// <summary>
 /// Pairs a unit string with a numeric value so each limit keeps its unit beside it; Value reads as
 /// 0 when the key is missing.
 /// </summary>
 public class UnitValue
    {
        [JsonPropertyName("unit")]
        public string Unit { get; set; }
        [JsonPropertyName("value")]
        public double Value { get; set; }

        public override string ToString()
        {
            return System.Text.Json.JsonSerializer.Serialize<UnitValue>(this, CapitalUtils.jsonSerializerOptions);
        }
    }

   /// <summary>
   /// Trading limits for a market; each distance or size limit is a nested UnitValue, so reading
   /// one needs a null check on that object before touching its Value.
   /// </summary>
   public class DealingRules
    {
        [JsonPropertyName("minStepDistance")]
        public UnitValue MinStepDistance { get; set; }
        [JsonPropertyName("minDealSize")]
        public UnitValue MinDealSize { get; set; }
        [JsonPropertyName("maxDealSize")]
        public UnitValue MaxDealSize { get; set; }
        [JsonPropertyName("minSizeIncrement")]
        public UnitValue MinSizeIncrement { get; set; }
        [JsonPropertyName("minGuaranteedStopDistance")]
        public UnitValue MinGuaranteedStopDistance { get; set; }
        [JsonPropertyName("minStopOrProfitDistance")]
        public UnitValue MinStopOrProfitDistance { get; set; }
        [JsonPropertyName("maxStopOrProfitDistance")]
        public UnitValue MaxStopOrProfitDistance { get; set; }
        [JsonPropertyName("marketOrderPreference")]
        public string MarketOrderPreference { get; set; }
        [JsonPropertyName("trailingStopsPreference")]
        public string TrailingStopsPreference { get; set; }
        public override string ToString()
        {
            return System.Text.Json.JsonSerializer.Serialize<DealingRules>(this, CapitalUtils.jsonSerializerOptions);
        }
    }

    /// <summary>
    /// Per-day lists plus a zone name; Sat is typed List&lt;object&gt;, so its items come back as
    /// JsonElement values rather than strings, unlike the other days.
    /// </summary>
    public class OpeningHours
    {
        [JsonPropertyName("mon")]
        public List<string> Mon { get; set; }
        [JsonPropertyName("tue")]
        public List<string> Tue { get; set; }
        [JsonPropertyName("wed")]
        public List<string> Wed { get; set; }
        [JsonPropertyName("thu")]
        public List<string> Thu { get; set; }
        [JsonPropertyName("fri")]
        public List<string> Fri { get; set; }
        [JsonPropertyName("sat")]
        public List<object> Sat { get; set; }
        [JsonPropertyName("sun")]
        public List<string> Sun { get; set; }
        [JsonPropertyName("zone")]
        public string Zone { get; set; }
        public override string ToString()
        {
            return System.Text.Json.JsonSerializer.Serialize<OpeningHours>(this, CapitalUtils.jsonSerializerOptions);
        }
    }

   /// <summary>
   /// Binding goes by each JsonPropertyName key rather than the C# name, so shortRate reads the
   /// "shortRate" key, and SwapChargeTimestamp is read as a 64-bit integer.
   /// </summary>
   public class OvernightFee
    {
        [JsonPropertyName("longRate")]
        public double LongRate { get; set; }
        [JsonPropertyName("shortRate")]
        public double shortRate { get; set; }
        [JsonPropertyName("swapChargeTimestamp")]
        public Int64 SwapChargeTimestamp { get; set; }
        [JsonPropertyName("swapChargeInterval")]
        public int SwapChargeInterval { get; set; }
        public override string ToString()
        {
            return System.Text.Json.JsonSerializer.Serialize<OvernightFee>(this, CapitalUtils.jsonSerializerOptions);
        }
    }
    /// <summary>
    /// Top-level object tying the three sections together; a section absent from the JSON stays
    /// null.
    /// </summary>
    public class CapitalMarketDetails
    {
        [JsonPropertyName("instrument")]
        public Instrument Instrument { get; set; }
        [JsonPropertyName("dealingRules")]
        public DealingRules DealingRules { get; set; }
        [JsonPropertyName("snapshot")]
        public Snapshot Snapshot { get; set; }
        public override string ToString()
        {
            return System.Text.Json.JsonSerializer.Serialize<CapitalMarketDetails>(this, CapitalUtils.jsonSerializerOptions);
        }
    }

    /// <summary>
    /// UpdateTime is parsed straight into DateTime from the updateTime string, so the input must
    /// use a format System.Text.Json accepts, otherwise deserialization throws.
    /// </summary>
    public class Snapshot
    {
        [JsonPropertyName("marketStatus")]
        public string MarketStatus { get; set; }
        [JsonPropertyName("netChange")]
        public double NetChange { get; set; }
        [JsonPropertyName("percentageChange")]
        public double PercentageChange { get; set; }
        [JsonPropertyName("updateTime")]
        public DateTime UpdateTime { get; set; }
        [JsonPropertyName("delayTime")]
        public int DelayTime { get; set; }
        [JsonPropertyName("bid")]
        public double Bid { get; set; }
        [JsonPropertyName("offer")]
        public double Offer { get; set; }
        [JsonPropertyName("high")]
        public double High { get; set; }
        [JsonPropertyName("low")]
        public double Low { get; set; }
        [JsonPropertyName("decimalPlacesFactor")]
        public int DecimalPlacesFactor { get; set; }
        [JsonPropertyName("scalingFactor")]
        public int ScalingFactor { get; set; }
        [JsonPropertyName("marketModes")]
        public List<string> MarketModes { get; set; }
        public override string ToString()
        {
            return System.Text.Json.JsonSerializer.Serialize<Snapshot>(this, CapitalUtils.jsonSerializerOptions);
        }
    }
