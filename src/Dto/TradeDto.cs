/*
 * Maps a stored Trade entity into a flat transfer object for one trade, copying identifiers,
 * prices, volumes, profit figures, broker details and timestamps, and serializes it as JSON
 * through the shared serializer options. A separate small type holds aggregated trade counts and
 * percentages.
 */
using System.Text.Json;

using Data.Entities;

using SharedLibrary.Utils;

namespace SharedLibrary.Dto
{
    public class TradeDto
    {
        public int Id { get; set; }
        public string User { get; set; }
        public string Symbol { get; set; }
        public string StrategyName { get; set; }
        public double MarketOpen { get; set; }
        public double MarketClose { get; set; }
        public double StopLoss { get; set; }
        public double Volume { get; set; }
        public double PL { get; set; }
        public int StrategyType { get; set; }
        public double PLPerc { get; set; }
        public double MarginPLPerc { get; set; }
        public double CTV { get; set; }
        public double AinP { get; set; }
        public double AoutP { get; set; }
        public string Status { get; set; }
        public string DealReference { get; set; }
        public string DealId { get; set; }
        public DateTime DateTimeSent { get; set; }
        public DateTime DateTimeClose { get; set; }
        public DateTime DateTimeConfirmation { get; set; }
        /// <summary>
        /// Day and CloseDay stay strings exactly as the entity holds them; no parsing happens here.
        /// </summary>
        public string Day { get; set; }
        public string CloseDay { get; set; }
        public string BrokerName { get; set; }
        public string BrokerAccountId { get; set; }
        public string Currency { get; set; }
        public int Leverage { get; set; }
        /// <summary>
        /// ValidUntil is already a DateTime on the entity and is copied directly, unlike
        /// StrategyDto, which parses a yyyyMMdd string.
        /// </summary>
        public DateTime ValidUntil { get; set; }
        public double StopLossTrailing { get; set; }
        public double MaxDrawdown { get; set; }
        public double MarginRequired { get; set; }
        public double MarketPrice { get; set; }

        /// <summary>
        /// Copies fields one to one, except the sent, confirmation and close timestamps, which are
        /// converted to local time; ToLocalTime treats a value of unspecified kind as UTC.
        /// MarketPrice is not assigned here and keeps its default of 0.
        /// </summary>
        public static TradeDto FromTrade(Trade t)
        {
            return new TradeDto()
            {
                Symbol = t.Symbol,
                StrategyName = t.StrategyName,
                MarketOpen = t.MarketOpen,
                StopLoss = t.StopLoss,
                Volume = t.Volume,
                DealId = t.DealId,
                DealReference = t.DealReference,
                MarketClose = t.MarketClose,
                Status = t.Status,
                AinP = t.AinP,
                AoutP = t.AoutP,
                PL = t.PL,
                CTV = t.CTV,
                PLPerc = t.PLPerc,
                MarginPLPerc = t.MarginPLPerc,
                StopLossTrailing = t.StopLossTrailing,
                CloseDay = t.CloseDay,
                DateTimeConfirmation = t.DateTimeConfirmation.ToLocalTime(),
                Day = t.Day,
                DateTimeSent = t.DateTimeSent.ToLocalTime(),
                Id = t.Id,
                User = t.User,
                StrategyType = t.StrategyType,
                BrokerName = t.BrokerName,
                ValidUntil = t.ValidUntil,
                Leverage = t.Leverage,
                DateTimeClose = t.DateTimeClose.ToLocalTime(),
                BrokerAccountId = t.BrokerAccountId,
                Currency = t.Currency,
                MaxDrawdown = t.MaxDrawdown,
                MarginRequired = t.MarginRequired,
            };

        }


        /// <summary>
        /// Uses the same options object as SentimentDto, so both render with identical naming and
        /// formatting rules.
        /// </summary>
        public override string ToString()
        {
            return JsonSerializer.Serialize(this, CapitalUtils.jsonSerializerOptions);
        }
    }

    /// <summary>
    /// Aggregate figures for a group of trades: a trade count and two percentage values.
    /// </summary>
    public class TradePerformanceDto
    {
        public int TradeCount { get; set; }
        public double PlPerc { get; set; }
        public double AgPlPerc { get; set; }
    }
}
