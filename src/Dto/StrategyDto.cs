/*
 * Builds a slim strategy view from a stored Strategy entity, turning its text expiry date into a
 * DateTime.
 */
using System;
using System.Globalization;

using Data.Entities;

namespace SharedLibrary.Dto
{
    public class StrategyDto
    {
        public string Symbol { get; set; }
        public string StrategyName { get; set; }
        public DateTime ValudUntil { get; set; }

        /// <summary>
        /// ParseExact throws FormatException unless ValidUntil matches yyyyMMdd exactly, and the
        /// parsed result has unspecified DateTimeKind.
        /// </summary>
        public static StrategyDto FromStrategy(Strategy s)
        {
            return new StrategyDto()
            {
                Symbol = s.Symbol,
                StrategyName = s.StrategyName,
                ValudUntil = DateTime.ParseExact(s.ValidUntil, "yyyyMMdd", CultureInfo.InvariantCulture)
            };
        }
    }
}
