/*
 * Builds a flat trade recap record from a Trade entity for display. It converts the entity's
 * numeric fields to decimal and int, and gets a readable strategy name from StrategyUtils.
 */
using System;
using Data.Entities;
using SharedLibrary.Utils;

namespace SharedLibrary.Dto
{
    public record TradeRecapDto
    {
        public int Id {  get; set; }
        public string Symbol { get; set; }
        public string TradeType { get; set; }
        public DateTime Date { get; set; }
        public DateTime DateTimeClose {  get; set; }
        public decimal Amount { get; set; }
        public int Quantity { get; set; }
        public string Strategy { get; set; }
        public decimal EntryPrice { get; set; }
        public decimal ExitPrice { get; set; }
        public decimal StrategyProfitLoss { get; set; }
        public double StrategyVarPercent { get; set; }
        public decimal CloseMinusOpen { get; set; }
        public double MarketVarPercent { get; set; }

        public double MarketOpen { get; set; }
        public double MarketClose { get; set; }
        public decimal Delta { get; set; }
        public double PerformancePercent { get; set; }

        /// <summary>
        /// Quantity truncates Volume toward zero through the int cast, so 2.7 becomes 2. Amount
        /// uses the full Volume, so AinP 10.5 times Volume 2.7 gives about 28.35. A decimal cast
        /// throws OverflowException if its double is NaN, infinite or out of decimal range.
        /// </summary>
        public static TradeRecapDto FromTrade(Trade t)
        {
            return new TradeRecapDto
            {
                Id = t.Id,
                Symbol = t.Symbol,
                TradeType = StrategyUtils.GetStrategyTypeName(t.StrategyType),
                Date = t.DateTimeSent,
                DateTimeClose = t.DateTimeClose,
                Quantity = (int)t.Volume,
                Strategy = t.StrategyName,
                EntryPrice = (decimal)t.AinP,
                ExitPrice = (decimal)t.AoutP,
                StrategyProfitLoss = (decimal)t.PL,
                StrategyVarPercent = t.PLPerc,
                Amount = (decimal)(t.AinP * t.Volume),

                MarketOpen = t.MarketOpen,
                MarketClose = t.MarketClose,

                // Calcolati lato client
                CloseMinusOpen = 0m,
                Delta = 0m,
                MarketVarPercent = 0.0,
                PerformancePercent = 0.0
            };
        }
    }
}
